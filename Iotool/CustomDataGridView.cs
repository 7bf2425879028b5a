namespace Iotool {
	#region Using

	using System;
	using System.Drawing;
	using System.Windows.Forms;

	#endregion

	/// <summary>
	/// This class represents our customized DataGridView
	///		- Enter commits the current edit and keeps the current cell
	///		- a checkbox click is committed at once
	///		- an edited cell keeps the typed text
	///		- a right click on a cell shows its column's context menu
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
		/// Mono parses the edited text with the converter of the type of the value the cell held,
		/// so a cell showing a number refuses hex text, where .NET keeps the text. The value is
		/// turned into text before the edit begins.
		/// </summary>
		protected override void OnCellBeginEdit( DataGridViewCellCancelEventArgs e ) {
			DataGridViewCell cell = this[e.ColumnIndex, e.RowIndex];
			if ( cell is DataGridViewTextBoxCell && cell.Value != null && !( cell.Value is string ) )
				cell.Value = cell.Value.ToString();
			base.OnCellBeginEdit( e );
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

		/// <summary>
		/// Mono's grid never shows the context menu of a cell or its column, where .NET shows it on
		/// a right click. Under Mono it is shown here, at the mouse.
		/// </summary>
		protected override void OnCellMouseClick( DataGridViewCellMouseEventArgs e ) {
			base.OnCellMouseClick( e );
			if ( e.Button == MouseButtons.Right && e.RowIndex >= 0 && Type.GetType( "Mono.Runtime" ) != null ) {
				ContextMenuStrip menu = this[e.ColumnIndex, e.RowIndex].GetInheritedContextMenuStrip( e.RowIndex );
				Rectangle cell = GetCellDisplayRectangle( e.ColumnIndex, e.RowIndex, false );
				if ( menu != null )
					menu.Show( this, cell.X + e.X, cell.Y + e.Y );
			}
		}

		#endregion
	}
}
