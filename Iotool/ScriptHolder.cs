namespace Iotool {
	#region Using


	#endregion

	/// <summary>
	/// Holds handle, offset, size, time and value of a script entry.
	/// </summary>
	public class ScriptHolder
	{
		/// <summary>
		/// All fields start at zero and are public, for direct use by script code.
		/// </summary>
		public int Handle = 0;
		public int Offset = 0;
		public int Size = 0;
		public int Time = 0;
		public int Value = 0;

		public ScriptHolder() {}
	}
}
