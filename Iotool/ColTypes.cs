namespace Iotool {
	#region Using


	#endregion

	/// <summary>
	/// Column indexes of the IO grid
	/// </summary>
	enum ColTypes
	{
		/// <summary>
		/// These values are used as cell indexes in every row, so the grid's column order has to
		/// match them.
		/// </summary>
		CheckBoxCol		= 0,
		OverrideValCol	= 1,
		PortNameCol		= 2,
		RealValueCol	= 3,
	};
}
