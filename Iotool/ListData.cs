namespace Iotool {
	#region Using

	using System;
	using System.Collections.Generic;
	using System.Text;
	using System.Windows.Forms;
	using System.Drawing;
	using System.Globalization;
	using Maximatecc.CaldaRex;

	#endregion

	/// <summary>
	/// Keeps the local list of IOs and fills the signal grid with their values.
	/// </summary>
	public class ListData
	{
		/// <summary>
		/// The port object is shared by every call in this class, so all reads and overrides go
		/// through one connection.
		/// </summary>
		private			SimIoPort								simIoPort		= new SimIoPort();
		private readonly uint[]									m_intArr		= new uint[64];
		private readonly Color									m_backColor		= Color.LightGray;
		private readonly List<Iotool.LocalIoInformation>		m_localList		= new List<LocalIoInformation>();
		private readonly byte[]									m_signal		= new byte[256];
		private static	 HistoryInfo[]							m_oldVal;
		private			int										m_numOfIo;
		
        /// <summary>
        /// Name based access to the index map.
        /// Very important if you want to clone the IO named IO_XYZ_1, but
        /// the index is generally not available for the clone as it changes
        /// with the update of
        /// IOServer.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, int> m_nameIndexMap =
            new System.Collections.Generic.Dictionary<string, int>(10000);


		/// <summary>
		/// When this is false, History still sizes its buffers but stops before touching the grid.
		/// </summary>
		private bool											m_updateHistory = true;
		/// <summary>
		/// Flag that enables the history monitoring
		/// </summary>
		public bool UpdateHistory {
			get { return m_updateHistory; }
			set { m_updateHistory = value; }
		}

		#region Properties
        
        /// <summary>
        /// Count of all IOs in Signal Explorer grid
        /// </summary>
		public int Count {
			get {
				return m_localList.Count;
			}
		}


		/// <summary>
		/// Read only index property used to apply override values.
		/// The sorting displayed in the grid is not how IO names are ordered,
		/// so at Apply time we need to find the 'index' of an IO.
		/// 
		/// This returns IO index.
		/// </summary>
		public int this[int index] {
			get {
				return m_localList[index].Index;
			}
		}

		#endregion // Properties

		/// <summary>
		/// Given an IO index (from IOServer ascending order) find its sorted
		/// position in dataview
		/// </summary>
		public int FindSortIndex(int index)
		{
			for ( int i = 0; i < m_localList.Count; i++ ) {
				if ( index == m_localList[i].Index ) {
					return i;
				}
			}
			return -1;
		}
        
		/// <summary>
		/// Returns -1 when the name is unknown, so callers must check for it before using the
		/// result as an index.
		/// </summary>
		public int FindIndexByName(string name)
		{
			int index = 0;
			
            if ( m_nameIndexMap.TryGetValue(name, out index))
			{
                return index;
			}
			else
			{
                return -1;
			}
		}

		#region MPII commands

		/// <summary>
		/// In case enry number changes retrieved from IOService, update local
		/// indexes to remap overrides
		/// </summary>
		public void NewIndex( string name, int index ) {
			// The bound is the smaller of m_numOfIo and the list count, so a stale count cannot
			// index past the list.
			int entries	= GetNumOfIO();
			for ( int i = 0; i < entries; i++ ) {
				if ( m_localList[i].Name.Equals( name ) ) {
					m_localList[i].Index = index;
					return;
				}
			}
		}

		/// <summary>
		/// Returns the smaller of m_numOfIo and m_localList.Count, and logs when they differ.
		/// Example: 12 and 10 give 10.
		/// </summary>
		private int GetNumOfIO()
		{
			int entries	= m_numOfIo;
			
            if ( m_numOfIo < m_localList.Count ) {
				entries = m_numOfIo;
				
			} else {
				entries = m_localList.Count;
			}

			if (m_numOfIo != m_localList.Count){
				Console.WriteLine(
					"m_numOfIo {0} != m_localList.Count {1}",
					m_numOfIo,
					m_localList.Count);
			}
			return entries;
		}
        
		public bool FilterListView( ref CustomDataGridView view, 
                                          IList<int> indexList, 
                                          int digit) 
        {
            // An empty list or a null first entry clears the grid and returns false, so callers
            // can tell nothing was shown.
            if ( m_localList.Count == 0 || m_localList[0] == null ) {
                view.RowCount = 0;
                return false;
            }

			int value = 0;
			// Row i of the view takes the IO at indexList[i], so the view rows follow the order of
			// the filter list.
			for ( int i = 0; i < indexList.Count; i++ ) {
				if ( m_localList[indexList[i]].IoSize <= 4 ) {

					// The buffer is built from the IO's last value and then overwritten by IoRead,
					// up to IoSize bytes.
					byte[] bytes = BitConverter.GetBytes( m_localList[indexList[i]].Value );
					simIoPort.IoRead( m_localList[indexList[i]].IOHANDLE,
					                  ref bytes,
					                  m_localList[indexList[i]].IoSize );
					value = BitConverter.ToInt32( bytes, 0 );

					int isOverrideEnabled =
					    simIoPort.IoToolMasterOverrideIsEnabled(m_localList[indexList[i]].IOHANDLE);
					
					Form activeForm = Form.ActiveForm;
					// Override cells are only refreshed when another form is active, so an edit in
					// progress in this view is not overwritten.
					if ( ( activeForm != null ) &&
					     ( activeForm.Handle != view.Parent.Handle ) )
                    {
                        this.UpdateOverrideValues( view, i, isOverrideEnabled,
                                              m_localList[indexList[i]] );
                    }

                    view.Rows[i].Cells[(int)ColTypes.PortNameCol].Value =
                        m_localList[indexList[i]].Name;
					// Digit 0 shows decimal, 1 hex and 2 binary. Any other value leaves the value
					// cell unchanged.
					switch ( digit ) {
						case 0:view.Rows[i].Cells[(int)ColTypes.RealValueCol].Value = value;
							break;
						case 1:
							// Convert.ToString with base 16 gives lowercase hex without a prefix,
							// so 255 is shown as "ff" and -1 as "ffffffff".
							view.Rows[i].Cells[(int)ColTypes.RealValueCol].Value = Convert.ToString(value, 16);
							break;
						case 2:
							view.Rows[i].Cells[(int)ColTypes.RealValueCol].Value = Convert.ToString( value, 2 );
							break;
					}
				}
				else {
					// IOs wider than 4 bytes are shown with their string value instead of a
					// number.
					view.Rows[i].Cells[(int)ColTypes.PortNameCol].Value = m_localList[indexList[i]].Name;
					view.Rows[i].Cells[(int)ColTypes.RealValueCol].Value = m_localList[indexList[i]].ValueS;
				}
			}
			return true;
		}

        public void DisableRow(ref CustomDataGridView view, int row)
        {
            for(int column = 0; column < view.ColumnCount; column++)
            {
                // The name and value columns stay read-only but keep their normal colour, so they
                // remain readable.
                if(column != (int)ColTypes.RealValueCol &&
                   column != (int)ColTypes.PortNameCol)
                {
                    view.Rows[row].Cells[column].Style.BackColor = m_backColor;
                }
                view.Rows[row].Cells[column].ReadOnly = true;
            }
        }

		/// <summary>
		/// Calls IOServer and if Iotool and IOService do not match, update localList
		/// </summary>
		/// <param name="numOfIoRet">Number of IOs added to the local list</param>
		/// <returns>True if the number of IOs went down</returns>
		private bool UpdateLocalList( out  int numOfIoRet )
        {
			bool isDown = false;
			
            // When the server count is unchanged the list is not rebuilt, so indexes and handles
            // stay as they are.
            int numEntries = simIoPort.IoGetNumEntries();
			if ( numEntries == m_numOfIo )
			{
				numOfIoRet = numEntries;
				return isDown;
			}
			
			if ( numEntries < m_numOfIo )
			{
				numOfIoRet		= numEntries;
				isDown			= true;
			}

            // Any change in count rebuilds both the list and the name map from scratch, and
            // numOfIoRet is recounted from zero.
            m_nameIndexMap.Clear();
			m_localList.Clear();
			numOfIoRet = 0;
			for ( int i = 0; i < numEntries; i++ ) {
				int defaultValue = 0;
				uint nameLength = simIoPort.IoGetNameLength( i );
				
                // One extra character is reserved beyond the reported name length.
                StringBuilder ioName = new StringBuilder( ( int )( nameLength + 1 ) );
				int ioSize = 0;
				bool currentVal = false;
				
                simIoPort.IoGetInformation( i, ioName, ( uint )ioName.Capacity,
				                            ref ioSize, ref currentVal );
				string strName = ioName.ToString();


				// Only entries flagged by IoGetInformation are added, each written through the
				// entry just appended.
				if ( currentVal == true ) {
					IOHandle ioHandle = simIoPort.IoConnect( strName, ioSize );
					
                    byte[] bytes = BitConverter.GetBytes( defaultValue );
					// The override value is read into a 4-byte buffer and stored as OverrideVal.
					simIoPort.IoToolMasterOverrideGetValue( ioHandle, bytes, ioSize );
					int overridden = simIoPort.IoToolMasterOverrideIsEnabled( ioHandle );

					LocalIoInformation ioInfo = new LocalIoInformation();
				 	m_localList.Add( ioInfo );
					ioInfo.IOHANDLE			= ioHandle;
					ioInfo.IoSize			= ioSize;
					ioInfo.Name				= strName;
					ioInfo.Index			= i;
					ioInfo.IsOverrideEnabled	= Convert.ToBoolean( overridden );
					ioInfo.OverrideVal		= BitConverter.ToInt32( bytes, 0 );

					numOfIoRet = numOfIoRet + 1;

                    // Dictionary.Add throws on a duplicate name, so the server's names must be
                    // unique.
                    m_nameIndexMap.Add(ioInfo.Name,
                                       ioInfo.Index);
				}
			}
			return isDown;
		}

        /// <summary>
        /// Sort through IOs and check wether they have been overwritten. 
        /// </summary>
        /// <param name="view">The datagridview object to use</param>
        public void UpdateGridStyle( System.Windows.Forms.DataGridView view )
        {
            // Loop through every signal (row)
            for ( int row = 0; row < view.RowCount; row++ ) {
                // Skip the first column (checkbox)
                for ( int column = 1; column < view.ColumnCount; column++ ) {
                    // The checkbox state is read per cell and decides whether the row is shown as
                    // editable.
                    bool isChecked =
                        Convert.ToBoolean( view.Rows[row].
                                          Cells[(int)ColTypes.CheckBoxCol].
                          Value );
                    if ( !isChecked ) {
                        // Set disabled row and column heading colors
                        // Do not color the value the user might have selected or written into it
                        if ( column == ( int )ColTypes.OverrideValCol ) {
                            view.Rows[row].Cells[column].Style.BackColor = m_backColor;
                        }
                        // If cell is a ComboBoxCell and is selected (visible) skip it
                        if ( view.Rows[row].Cells[column] is DataGridViewComboBoxCell &&
                             view.Rows[row].Cells[column].Selected ) {
                            continue;
                        }
                        view.Rows[row].Cells[column].ReadOnly = true;
                    }
                    // Else we should have white rows
                    else {
                        if ( column == ( int )ColTypes.OverrideValCol ) {
                            view.Rows[row].Cells[column].ReadOnly = false;
                            view.Rows[row].Cells[column].Style.BackColor = Color.White;
                        }
                    }
                }
            }
        }

		/// <summary>
		/// Shows a list of all I/Os of server, including size, whether override is used
		/// and the value of the signal. If Iotool and IOService do not match, we basically
		/// reload all I/Os.
		/// </summary>
		/// <param name="view">The datagridview object to use</param>
		public bool Basic( ref Iotool.CustomDataGridView view, bool forceRefresh )
        {
			// Refreshes the local list first, so m_numOfIo matches the server before any rows are
			// touched.
			UpdateLocalList( out m_numOfIo );
			if ( m_localList.Count == 0 || m_localList[0] == null ) {
				view.RowCount = 0;

				return true;
			}

			if ( view.RowCount != m_numOfIo ) {
				view.AllowUserToAddRows = true;
				// The row count comes out as m_numOfIo + 1. Adding rows has to be allowed briefly
				// while it is set.
				view.RowCount =
                    view.RowCount + ( m_numOfIo - view.RowCount ) + 1;

				view.AllowUserToAddRows = false;
			}
			UpdateGridStyle(view);
			if ( view.RowCount == 0 ) {
				return true;
			}

			// Forced view to "its index in the sorted order" and
			// i is a counter through "accending IO name order"
			for ( int i = 0; i < m_numOfIo; i++ ) {
				if ( m_localList[i].IoSize <= 4 ) {
					if ( m_localList.Count <= (i+1) ) {
						Console.WriteLine("m_localList.Count = {0}: i = {1}", 
						                  m_localList.Count,
						                  i);
					}
					// Index is where the IO's row sits in the view, while i walks the local list.
					int viewIdx = m_localList[i].Index;
					byte[] bytes = BitConverter.GetBytes( m_localList[i].Value );
					int isOverridden =
					    simIoPort.IoToolMasterOverrideIsEnabled( m_localList[i].IOHANDLE );
					simIoPort.IoRead( m_localList[i].IOHANDLE,
					                  ref bytes,
					                  m_localList[i].IoSize );
					int value = BitConverter.ToInt32( bytes, 0 );

					m_localList[i].Value	= value;
					m_localList[i].ValueS	= "";


					if ( view.RowCount == 0 ) {
						return true;
					}

					DataGridViewCell checkCell	= view.Rows[viewIdx].Cells[(int)ColTypes.CheckBoxCol ];
					DataGridViewCell ovValCell	= view.Rows[viewIdx].Cells[(int)ColTypes.OverrideValCol ];
					DataGridViewCell nameCell	= view.Rows[viewIdx].Cells[(int)ColTypes.PortNameCol ];
					DataGridViewCell valCell	= view.Rows[viewIdx].Cells[(int)ColTypes.RealValueCol ];
					// The name cell is only written when it differs, which avoids needless
					// repaints.
					if ( Convert.ToString( nameCell.Value ) != m_localList[i].Name )
					{
						// Basically Value is 0 first time around.
						nameCell.Value = m_localList[i].Name;
					}

					Form activeForm = Form.ActiveForm;
					if ( ( activeForm != null ) && 
					     ( activeForm.Handle != view.Parent.Handle ) ) 
                    {
						UpdateOverrideValues( view, viewIdx, 
						                      isOverridden,
						                      m_localList[i] );
					}

					// The value cell is only rewritten when it is empty or holds a different
					// number.
					if ( valCell.Value == null ||
						Convert.ToInt32(valCell.Value)
                         != m_localList[i].Value )
					{
						valCell.Value = m_localList[i].Value;
					}

					// A forced refresh copies the cached override state and value into the
					// checkbox and override cells.
					if ( forceRefresh ) {
						if ( m_localList[i].IsOverrideEnabled ) {
							checkCell.Value = true;
							ovValCell.Value = m_localList[i].OverrideVal;
						}
						else {
							checkCell.Value = false;
							ovValCell.Value = "";
						}
					}

				}
				else {
					// Converting IO Data into string
					int viewIdx = m_localList[i].Index;
					// The buffer is exactly IoSize bytes, and the bytes read are decoded as ASCII
					// text.
					byte[] bytes = new byte[m_localList[i].IoSize];
					simIoPort.IoRead( m_localList[i].IOHANDLE,
					                  ref bytes,
					                  m_localList[i].IoSize );
					m_localList[i].ValueS = ByteArrayToDecimalString( bytes );
					DisableRow( ref view, viewIdx );

                    DataGridViewCell nameCell	= view.Rows[viewIdx].Cells[(int)ColTypes.PortNameCol ];
                    DataGridViewCell valCell	= view.Rows[viewIdx].Cells[(int)ColTypes.RealValueCol ];
					// An empty string is replaced by "0" so Max, Min, Hex and Binary still see a
					// non-empty ValueS and show N/A.
					if (m_localList[i].ValueS == "") {
						// This was the first time called, so it's required to give
						// signal a value. It gets its value as soon as it is written
						m_localList[i].ValueS = "0";
					}
					nameCell.Value = m_localList[i].Name;
					valCell.Value = m_localList[i].ValueS;
				}
			}
			return true;
		}
		
		/// <summary>
		/// Shows the override state and value of an IO in the given row
		/// </summary>
		/// <param name="view">Datagridview to manipulate</param>
		/// <param name="rowIndex">Row index</param>
		/// <param name="isOverridden">Greater than 0 if override is enabled</param>
		/// <param name="ioInfo">The IO shown in the row</param>
		private void UpdateOverrideValues(CustomDataGridView view, 
		                                  int rowIndex, 
		                                  int isOverridden, 
		                                  Iotool.LocalIoInformation ioInfo)
        {
			byte[] newBytes = BitConverter.GetBytes( ioInfo.Value );
			// A positive isOverridden means the override is active. Both the override and value
			// cells then show the override value.
			if ( isOverridden > 0 ) {
				simIoPort.IoToolMasterOverrideGetValue( ioInfo.IOHANDLE, newBytes, ioInfo.IoSize );
				int value = BitConverter.ToInt32( newBytes, 0 );

			
				// Clearing CurrentCell first keeps an open editor from holding on to the old
				// override value.
				view.CurrentCell = null;
				view.Rows[rowIndex].Cells[(int)ColTypes.OverrideValCol].ReadOnly = false;
				view.Rows[rowIndex].Cells[(int)ColTypes.OverrideValCol].Style.BackColor = Color.White;
				view.Rows[rowIndex].Cells[(int)ColTypes.CheckBoxCol].Value = true;
				view.Rows[rowIndex].Cells[(int)ColTypes.OverrideValCol].Value = value;
				view.Rows[rowIndex].Cells[(int)ColTypes.RealValueCol].Value = value;
			}
			else {
					
				view.Rows[rowIndex].Cells[(int)ColTypes.CheckBoxCol].Value = false;
				view.Rows[rowIndex].Cells[(int)ColTypes.OverrideValCol].Value = "";
				view.Rows[rowIndex].Cells[(int)ColTypes.OverrideValCol].ReadOnly = true;
				view.Rows[rowIndex].Cells[(int)ColTypes.OverrideValCol].Style.BackColor = m_backColor;
			}
		}

		/// <summary>
		/// When reading enums from IOServer we need it in this format.
		/// </summary>
		public static string ByteArrayToDecimalString( byte[] ba )
        {
			// Each byte becomes one ASCII character. Bytes above 127 turn into '?'.
			return Encoding.ASCII.GetString( ba );
		}

		/// <summary>
		/// Gets the maximum value(s) and sets it in a datagridview
		/// Always reads the value from index 3 in datagridview (value column)
		/// </summary>
		/// <param name="view">Datagridview to manipulate</param>
		/// <param name="colNr">The colum in datagridview where to show max value</param>
		/// <param name="firstVal">If true the started value is displayed as max.</param>
		public void Max( ref CustomDataGridView view, int colNr, bool firstVal )
        {
			int entries = GetNumOfIO();
			for ( int i = 0; i < entries; i++ ) {
				try {
                    // A non-empty ValueS marks a string IO, and these have no min or max.
                    if (m_localList[i].ValueS != "") {
                        // In case of a string, max, min, hex or bin value does not make sense
                        view.Rows[m_localList[i].Index].Cells[colNr].Value = Properties.Resources.NotAvailable;
                        continue;
                    }
                    // Both cells hold decimal numbers. Parse errors fall into the catch and show the
                    // N/A text.
                    if (view.Rows[m_localList[i].Index].Cells[colNr].Value == null ||
                        firstVal == true ||
                        Int64.Parse(view.Rows[m_localList[i].Index].Cells[colNr].Value.ToString(),
                                    NumberStyles.Integer) <
                        Int64.Parse(view.Rows[m_localList[i].Index].Cells[(int)ColTypes.RealValueCol].Value.ToString(),
                                    NumberStyles.Integer))
                    {
                        view.Rows[m_localList[i].Index].Cells[colNr].Value =
                            view.Rows[m_localList[i].Index].Cells[(int)ColTypes.RealValueCol].Value;
                    }
				}
				catch {
					view.Rows[m_localList[i].Index].Cells[colNr].Value = Properties.Resources.NotAvailable;	 
				}
			}
		}
		
		/// <summary>
		/// Gets the minimum value(s) and sets it in a datagridview
		/// Always reads the value from index 3 in datagridview (value column)
		/// </summary>
		/// <param name="view">Datagridview to manipulate</param>
		/// <param name="colNr">The colum in datagridview where to show min value</param>
		/// <param name="firstVal">If true the started value is displayed as min.</param>
		public void Min( ref CustomDataGridView view, int colNr, bool firstVal )
		{
			int entries = GetNumOfIO();
			for ( int i = 0; i < entries; i++ ) {
				try {
					if (m_localList[i].ValueS != "") {
                        // In case of a string, max, min, hex or bin value does not make sense
						view.Rows[m_localList[i].Index].Cells[colNr].Value = Properties.Resources.NotAvailable;
						continue;
					}
					// Mirrors Max, keeping the smaller value. The firstVal flag or an empty cell
					// resets it to the current value.
					if ( view.Rows[m_localList[i].Index].Cells[colNr].Value == null ||
					     firstVal == true ||
					     Int64.Parse(view.Rows[m_localList[i].Index].Cells[colNr].Value.ToString(),
					                 NumberStyles.Integer)>
					     Int64.Parse(view.Rows[m_localList[i].Index].Cells[(int)ColTypes.RealValueCol].Value.ToString(),
					                 NumberStyles.Integer) )
					{
						view.Rows[m_localList[i].Index].Cells[colNr].Value = view.Rows[m_localList[i].Index].Cells[(int)ColTypes.RealValueCol].Value;
					}

				}
				catch {
					view.Rows[m_localList[i].Index].Cells[colNr].Value = Properties.Resources.NotAvailable;
				}
			}
		}

		/// <summary>
		/// Shows the value of each IO in HEX
		/// </summary>
		/// <param name="view">Datagridview to manipulate</param>
		/// <param name="colNr">The colum in datagridview where to show the 
		///						HEX value</param>
		public void Hex( ref CustomDataGridView view, int colNr )
		{
			int entries = GetNumOfIO();
			for ( int i = 0; i < entries; i++ ) {
				long value = m_localList[i].Value;
				try {
					object cellValue = view.Rows[m_localList[i].Index].Cells[colNr].Value;

					if ( m_localList[i].ValueS != "") {
						view.Rows[m_localList[i].Index].Cells[colNr].Value = Properties.Resources.NotAvailable;
					}
					else if ( cellValue == null ||
                        Convert.ToString(cellValue) != Convert.ToString(value, 16)) 
                    {
						view.Rows[m_localList[i].Index].Cells[colNr].Value =
						    Convert.ToString( value, 16 );
					}

				}
				catch (System.Exception) {
					view.Rows[m_localList[i].Index].Cells[colNr].Value = Properties.Resources.NotAvailable;
				}
			}
		}

		/// <summary>
		/// Shows the value of each IO in BINARY
		/// </summary>
		/// <param name="view">Datagridview to manipulate</param>
		/// <param name="colNr">The colum in datagridview where to show the
		///						BINARY value</param>
		public void Binary(ref CustomDataGridView view, int colNr)
		{
			int entries = GetNumOfIO();
			for ( int i = 0; i < entries; i++ ) {
				long value = m_localList[i].Value;

				try {
					object cellValue = view.Rows[m_localList[i].Index].Cells[colNr].Value;

					if ( m_localList[i].ValueS != "") {
						view.Rows[m_localList[i].Index].Cells[colNr].Value = Properties.Resources.NotAvailable;
					}
					else if ( cellValue == null ||
                        Convert.ToString(cellValue) != Convert.ToString(value, 2)) 
                    {
						view.Rows[m_localList[i].Index].Cells[colNr].Value = Convert.ToString( value, 2 );
					}

				}
				catch(Exception) {
					view.Rows[m_localList[i].Index].Cells[colNr].Value = Properties.Resources.NotAvailable;
				}
			}
		}

		/// <summary>
		/// Adds changed values with a time stamp to the history combo box of each IO
		/// </summary>
		/// <param name="view">Datagridview to manipulate</param>
		/// <param name="colNr">The colum in datagridview where to show the history</param>
		public void History( ref CustomDataGridView view, int colNr )
        {
			int numOfIo = GetNumOfIO();
			// The history buffers are sized before the UpdateHistory check, so they keep matching
			// the IO count.
			UpdateHistoryData( numOfIo );
			if ( !UpdateHistory ) {
				return;
			}
			for ( int i = 0; i < numOfIo; i++ ) {
				string valueStr = m_localList[i].Value.ToString();
				
				try {
					// The loop stops at the first row whose cell is not a combo box, since the
					// history column is not shown then.
					if ( !( view.Rows[i].Cells[colNr] is DataGridViewComboBoxCell ) ) {
						break;
					}
					DataGridViewComboBoxCell cell	= (DataGridViewComboBoxCell)view.Rows[m_localList[i].Index].Cells[colNr];
					cell.ReadOnly					=	false;
					int valCount					= m_oldVal[i].m_value.Count;
					// An entry is only added when the value differs from the last one recorded, so
					// unchanged values leave no record.
					if (valCount == 0 || m_oldVal[i].m_value[valCount - 1] != valueStr) 
					{
						// If there is a change in value, apped to end of list and update GUI
						string newHistoryValue = String.Format( "{0} - [{1}]",
						                            DateTime.Now.ToString( "T", DateTimeFormatInfo.InvariantInfo ),
						                            valueStr
						                          );
						// Newest entries go on top. Once MaxDropDownItems is reached, the oldest
						// drop-down item and the oldest recorded value are removed together.
						if ( cell.Items.Count < cell.MaxDropDownItems ) {
							cell.Items.Insert( 0, newHistoryValue );
						}
						else {
							cell.Items.RemoveAt( cell.Items.Count - 1 );
							cell.Items.Insert( 0, newHistoryValue );
							m_oldVal[i].m_value.RemoveAt( 0 );
							m_oldVal[i].m_timeStamp.RemoveAt( 0 );
						}
						cell.Value = newHistoryValue;
						m_oldVal[i].m_value.Add( valueStr );
						m_oldVal[i].m_timeStamp.Add( DateTime.Now );
					}
				}
				catch {
					view.Rows[i].Cells[colNr].Value = Properties.Resources.NotAvailable;
				}
			}
		}

		/// <summary>
		/// Updates m_val and m_time (history values, initiates history values (first time))
		/// </summary>
		/// <param name="numOfIo">Number of IOs</param>
		private static void UpdateHistoryData(int numOfIo)
		{
			// Any change in IO count drops all history, because the array is rebuilt with new
			// empty entries.
			if ( m_oldVal == null ||
			     ( m_oldVal.Length == 0 ||
			       m_oldVal.Length != numOfIo ) )
            {
				m_oldVal = new HistoryInfo[numOfIo];

				for ( int i = 0; i < numOfIo; i++ ) {
					m_oldVal[i] = new HistoryInfo();
				}
			}
		}


		/// <summary>
		/// Updates the GUI row. Depending on checkbox (enable/disable override of IO)
		/// </summary>
		/// <param name="gridView">CustomDataGridView whose row is to be updated</param>
		/// <param name="row">Row index</param>
		public void UpdateRow(ref CustomDataGridView gridView, int row)
        {
			if(gridView.Rows[row].Cells[(int)ColTypes.CheckBoxCol] is DataGridViewCheckBoxCell)
            {
				DataGridViewCheckBoxCell checkBoxCell = 
                    (DataGridViewCheckBoxCell)gridView.Rows[row].Cells[(int)ColTypes.CheckBoxCol];
				// An unset checkbox, whose value converts to an empty string, leaves the row as it
				// is.
				if(Convert.ToString(checkBoxCell.Value) == "") 
				{
					return;
				}
				if(!Convert.ToBoolean(gridView.Rows[row].Cells[(int)ColTypes.CheckBoxCol].Value))
				{
					for(int column = (int)ColTypes.OverrideValCol; column < gridView.ColumnCount; column++) 
					{
						if (column == (int)ColTypes.OverrideValCol )
						{
							gridView.Rows[row].Cells[column].Style.BackColor = m_backColor;
						}
						gridView.Rows[row].Cells[column].ReadOnly = true;
					}
				}
				else {
					// Set white rows and enable override value
					for(int column = (int)ColTypes.OverrideValCol; column < gridView.ColumnCount; column++) 
					{
						if ( column == ( int )ColTypes.OverrideValCol )
						{
							gridView.Rows[row].Cells[column].ReadOnly = false;
							gridView.Rows[row].Cells[column].Style.BackColor = Color.White;
						}
					}
				}
			}
		}

		/// <summary>
		/// Clear all overrides and set the checkbox column to 0
		/// </summary>
		/// <param name="gridView">Datagridview to manipulate</param>
		public void ClearOverrides( DataGridView gridView )
        {
			// Handles are built from the row number.
			for ( int i = 0; i < gridView.RowCount; i++ ) {
				IOHandle handle = new IOHandle( i );
				simIoPort.IoToolMasterOverrideDisable( handle );
				gridView.Rows[i].Cells[(int)ColTypes.CheckBoxCol].Value = 0;
			}
		}

		/// <summary>
		/// String (use ASCII) to byte[]
		/// </summary>
		public static byte[] StringToByteArray( string str )
        {
			return Encoding.ASCII.GetBytes( str );
		}

		/// <summary>
		/// Enables and sets or disables the override of the IO shown in a row
		/// </summary>
		/// <param name="gridView">DataGridView from which to apply override</param>
		/// <param name="row">The row to apply override from</param>
		/// <param name="idByName">This is Ture when we need row based on the 
		/// IO name as this name is displayed in the IOGrid. This is required
		/// when you add clone.
		/// If it is false, use original implementation
		/// of using row to lookup the m_localList</param>
		public void ApplyOverrides(DataGridView gridView, int row, bool idByName)
		{

            int idx = -1;
			// Looking up by name is needed when row order does not match the server order, for
			// example after a clone.
			if (idByName)
            {
                idx = FindIndexByName(
                        gridView.Rows[row].Cells[(int)ColTypes.PortNameCol].Value.ToString());
            }
			else {
                 idx = FindSortIndex(row);
			}
			
            // Name and size are fetched again from the server, so the override uses the current
            // handle.
            uint nameLength = simIoPort.IoGetNameLength(idx);
            
            StringBuilder ioName = new StringBuilder((int)(nameLength + 1));
            int ioSize = 0;
            bool currentVal = false;

            simIoPort.IoGetInformation(idx, ioName, 
                                       (uint)ioName.Capacity,
                                       ref ioSize,
                                       ref currentVal);
            string name = ioName.ToString();
            IOHandle ioHandle = simIoPort.IoConnect(name, ioSize);
			
            // Only IOs of up to 4 bytes can be overridden. Larger ones are left untouched.
            if ( ioSize <= 4 ) {
			
                // The two first conditions are only checked if the IO is not empty
				if ( Convert.ToBoolean(gridView.Rows[row].Cells[(int)ColTypes.CheckBoxCol].Value) == true &&
                     ( gridView.Rows[row].Cells[(int)ColTypes.OverrideValCol].Value != null &&
                       gridView.Rows[row].Cells[(int)ColTypes.OverrideValCol].Value.ToString() != ""))
                {
				    if ( gridView.Rows[row].Cells[(int)ColTypes.OverrideValCol].Value.ToString() != "" ) {
                        int overrideValue;
                        try {
                            // The value is parsed as decimal first and then as hex. If both fail,
                            // the cell shows the Invalid text and the override state is unchanged.
                            overrideValue = Int32.Parse(
				                                  gridView.Rows[row].Cells[(int)ColTypes.OverrideValCol].Value.
				                                  ToString()
				                                 );
                            simIoPort.IoToolMasterOverrideEnable( ioHandle );
                            byte[] bytes = BitConverter.GetBytes( overrideValue );
                            simIoPort.IoToolMasterOverrideSetValue( ioHandle,
                                                                  bytes,
                                                                  ioSize );
                        }
                        catch{
                            try {
                                overrideValue = Convert.ToInt32(gridView.Rows[row].
                                                    Cells[(int)ColTypes.OverrideValCol].
                                                    Value.ToString(), 
                                                    16);
                                simIoPort.IoToolMasterOverrideEnable(ioHandle);
                                byte[] bytes = BitConverter.GetBytes(overrideValue);
                                simIoPort.IoToolMasterOverrideSetValue(ioHandle,
                                                                       bytes,
                                                                       ioSize);
                            }
                            catch {
                                gridView.Rows[row].Cells[(int)ColTypes.OverrideValCol].Value = Properties.Resources.Invalid;
                            }
                        }
				    }
				}
				else {
					// An unchecked box or an empty value turns the override off.
					simIoPort.IoToolMasterOverrideDisable( ioHandle );
				}
			}
		}
		#endregion // MPII
	}
}
