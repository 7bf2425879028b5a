/*
 * Runs frmMain as the main window; the process exits once it closes.
 */
using System;
using System.Windows.Forms;

namespace CaldaRex.SimSocketMonitoringLauncherTool
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new frmMain());
        }
    }
}
