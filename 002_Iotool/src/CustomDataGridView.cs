namespace Iotool {
	#region Using

	using System.Windows.Forms;

	#endregion

	/// <summary>
	/// This class represents our customized DataGridView
	///		- Enter commits the current edit and keeps the current cell
	///		- a checkbox click is committed at once
	/// </summary>
	public class CustomDataGridView : DataGridView {
		#region Methods

		/// <summary>
		/// Enter is taken over here so the grid commits the edit without moving down a row, as
		/// DataGridView otherwise would.
		/// </summary>
		protected override bool ProcessDialogKey( Keys keyData ) {

			Keys key = keyData & Keys.KeyCode;

			if ( key == Keys.Enter ) {
				DataGridViewCell currentCell = CurrentCell;
				EndEdit();
				// Clearing and then restoring CurrentCell pushes the committed value through and
				// leaves the same cell selected.
				CurrentCell = null;
				CurrentCell = currentCell;
				return true;
			}
			else
				return base.ProcessDialogKey( keyData );
		}

		/// <summary>
		/// Mono's grid never reports a ticked checkbox as a dirty edit, so the forms'
		/// CurrentCellDirtyStateChanged handlers never commit it. The tick is committed here, which
		/// raises CellValueChanged right away, as on .NET.
		/// </summary>
		protected override void OnCellContentClick( DataGridViewCellEventArgs e ) {
			base.OnCellContentClick( e );
			if ( CurrentCell is DataGridViewCheckBoxCell && IsCurrentCellInEditMode )
				CommitEdit( DataGridViewDataErrorContexts.Commit );
		}

		#endregion
	}
}
