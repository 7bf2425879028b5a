/*
 * Runs MainForm as the application's main window on an STA thread.
 */
namespace Iotool {
	#region Using

	using System;
	using System.Windows.Forms;

	#endregion

	static class Program
	{
		[STAThread]
		static void Main() {
			Application.Run( new MainForm() );
		}
	}
}
