namespace Iotool {
    #region Using
    
    using Maximatecc.CaldaRex;
    using System;

    #endregion

	/// <summary>
    /// This is a convenient clas for keepinhg track of connected IOs
	/// </summary>
	public class LocalIoInformation
	{
		/// <summary>
		/// Index is the server's entry number, which is also used as the view row. It is reassigned
		/// by NewIndex.
		/// </summary>
		public int Index;
		public IOHandle IOHANDLE;
		public int IoSize;
		public bool IsOverrideEnabled;
		public string Name;
		public int OverrideVal;
		public int Value;
		/// <summary>
		/// ValueS stays empty for numeric IOs and is non-empty only for IOs wider than 4 bytes.
		/// </summary>
		public string ValueS;
	};
}
