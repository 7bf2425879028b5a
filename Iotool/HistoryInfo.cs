namespace Iotool {
	#region Using

	using System;
	using System.Collections.Generic;

	#endregion

	/// <summary>
	/// History of the values of one IO
	/// </summary>
	public class HistoryInfo
	{
		/// <summary>
		/// Time stamps of the value changes
		/// </summary>
		public List<DateTime> m_timeStamp;
		/// <summary>
		/// Values after each change
		/// </summary>
		public List<string>	m_value;


		/// <summary>
		/// Constructor.
		/// </summary>
		public HistoryInfo() {
			// Both lists are kept the same length, one entry per recorded change.
			m_timeStamp	= new List<DateTime>();
			m_value		= new List<string>();
		}
	}
}
