/*
 * Drives eight monitoring rows, each a Start button, Stop button and status label tagged with the
 * same number, plus a configuration tab whose values are saved through LauncherConfiguration. The
 * constructor loads the saved configuration into the controls, and each configuration handler
 * writes its control's value back and saves at once. Start passes the row number, the
 * configuration and MonitoringThreadDone to Launcher.Launch; when that callback fires, it marshals
 * a reset of the row to the UI thread. Closing the form asks before stopping active monitoring and
 * can then kill all monitoring servers.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace CaldaRex.SimSocketMonitoringLauncherTool
{
    public partial class frmMain : Form
    {
        private Launcher m_launcher = new Launcher();
        private LauncherConfiguration m_launcherConfiguration = new LauncherConfiguration();

        /// <summary>
        /// Set while the constructor copies configuration into the controls. Setting Checked raises
        /// CheckedChanged, and without this flag those handlers would save the configuration back
        /// while it is still being loaded.
        /// </summary>
        private bool m_loading = false;

        public frmMain()
        {
            // Must run first so the controls exist before configuration values are written into
            // them.
            InitializeComponent();
            m_loading = true;
            m_launcherConfiguration.ReadConfiguration();
            UpdateGUIElementsFromConfig();
            m_loading = false;
        }

        private void UpdateGUIElementsFromConfig()
        {
            this.txtSimSocketMonitoring.Text = m_launcherConfiguration.SSMServerPath;
            this.txtWireshark.Text = m_launcherConfiguration.WSPath;
            this.cbSequenceWarning.Checked = m_launcherConfiguration.WSSequenceWarningOff;
            this.cbChecksumWarning.Checked = m_launcherConfiguration.WSChecksumWarningOff;
            this.cbStart.Checked = m_launcherConfiguration.WSStartMonitoring;
            this.cbKillAllMonitoringServersAtExit.Checked = m_launcherConfiguration.killAllMonitoringServersAtExit;
        }

        /// <summary>
        /// Passed to Launch as the completion callback. Invoke runs the reset on the form's UI
        /// thread and waits for it to finish, so this may be called from a worker thread. It always
        /// returns true.
        /// </summary>
        private bool MonitoringThreadDone(UInt16 IPNet)
        {
            this.Invoke(
                new Action(
                  delegate()
                  {
                      this.UpdateGUIElementsFromMonitoringStatus(IPNet, false);
                  }
                )
            );
            return true;
        }

        /// <summary>
        /// Finds the row's controls by network number and sets them to match the state. For
        /// example, true disables Start, enables Stop and shows the in-progress text. If no control
        /// matches, a find method returns null and the property access throws.
        /// </summary>
        private void UpdateGUIElementsFromMonitoringStatus(UInt16 IPNet, bool monitoringStatus)
        {
            Button buttonStart = findStart(IPNet);
            Button buttonStop = findStop(IPNet);
            Label labelStatus = findStatus(IPNet);

            buttonStart.Enabled = !monitoringStatus;
            buttonStop.Enabled = monitoringStatus;
            labelStatus.Text = monitoringStatus ? "Status: Monitoring in progress." : "Status: Monitoring not started.";
            return;
        }

        private void btnRun_Click(object sender, EventArgs e)
        {
            Button buttonStart = sender as Button;
            // The Tag set in the designer holds the row number as text, "1" through "8".
            UInt16 IPNet = UInt16.Parse(buttonStart.Tag.ToString());

            try
            {
                // If Launch throws, the error is shown and the row is left in its not-started
                // state.
                m_launcher.Launch(IPNet, m_launcherConfiguration, this.MonitoringThreadDone);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error during launch", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Failures while updating the row are ignored, so a launch that succeeded is not
            // reported as an error.
            try
            {
                this.UpdateGUIElementsFromMonitoringStatus(IPNet, true);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Scans the buttons in gbIPNets for one whose name contains "Run" and whose Tag text
        /// equals the number. For example, 3 matches btnRun3 with Tag "3". If several match, the
        /// last one wins; if none match, the result is null.
        /// </summary>
        private Button findStart(UInt16 IPNet)
        {
            Button buttonStart = null;
            foreach (Button button in this.gbIPNets.Controls.OfType<Button>())
            {
                if (button.Name.Contains("Run") && button.Tag.ToString().Equals(IPNet.ToString()))
                {
                    buttonStart = button;
                }
            }
            return buttonStart;
        }

        private Button findStop(UInt16 IPNet)
        {
            Button buttonStop = null;
            foreach (Button button in this.gbIPNets.Controls.OfType<Button>())
            {
                if (button.Name.Contains("Stop") && button.Tag.ToString().Equals(IPNet.ToString()))
                {
                    buttonStop = button;
                }
            }
            return buttonStop;
        }

        /// <summary>
        /// Only the status labels carry a Tag. The name test comes first, so &amp;&amp; skips
        /// Tag.ToString() for labels such as label3, whose Tag is null.
        /// </summary>
        private Label findStatus(UInt16 IPNet)
        {
            Label labelStatus = null;
            foreach (Label label in this.gbIPNets.Controls.OfType<Label>())
            {
                if (label.Name.Contains("Status") && label.Tag.ToString().Equals(IPNet.ToString()))
                {
                    labelStatus = label;
                }
            }
            return labelStatus;
        }

        /// <summary>
        /// ofdFind is shared with the Wireshark browse. This handler resets Title, FileName and
        /// Filter but not InitialDirectory, so the dialog keeps whatever folder the last browse
        /// set.
        /// </summary>
        private void btnOpenSSM_Click(object sender, EventArgs e)
        {
            this.ofdFind.Title = "Locate the SimSocketMonitoringServer.exe file";
            this.ofdFind.FileName = "SimSocketMonitoringServer.exe";
            this.ofdFind.Filter = "SimSocketMonitoringServer.exe|SimSocketMonitoringServer.exe";

            DialogResult result = this.ofdFind.ShowDialog();
            if (result == DialogResult.OK)
            {
                try
                {
                    // The text box and the in-memory configuration change before the save. If
                    // SaveConfiguration throws, both keep the new path even though nothing was
                    // written.
                    this.txtSimSocketMonitoring.Text = this.ofdFind.FileName;
                    m_launcherConfiguration.SSMServerPath = this.ofdFind.FileName;
                    m_launcherConfiguration.SaveConfiguration();
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Problem when saving to the configuration file: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        private void btnOpenWireshark_Click(object sender, EventArgs e)
        {
            this.ofdFind.Title = "Locate the Wireshark.exe file";
            this.ofdFind.FileName = "Wireshark.exe";
            this.ofdFind.Filter = "Wireshark.exe|Wireshark.exe";
            this.ofdFind.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);

            DialogResult result = this.ofdFind.ShowDialog();
            if (result == DialogResult.OK)
            {
                try
                {
                    this.txtWireshark.Text = this.ofdFind.FileName;
                    m_launcherConfiguration.WSPath = this.ofdFind.FileName;
                    m_launcherConfiguration.SaveConfiguration();
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Problem when saving to the configuration file: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Changes no controls itself. The row returns to the not-started state only when Launcher
        /// calls MonitoringThreadDone. If the Tag does not parse, nothing happens.
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e)
        {
            DialogResult result = MessageBox.Show("This action will stop all packet monitoring in Wireshark without any saving. Are you sure you want to continue?", "Forcefull stopping of Monitoring", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
            if (result == DialogResult.Yes)
            {
                Button buttonStop = sender as Button;
                UInt16 IPNet = 0;
                if (UInt16.TryParse(buttonStop.Tag.ToString(), out IPNet))
                {
                    m_launcher.KillWireShark(IPNet);
                }
            }
        }

        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The prompt appears only while monitoring is active. Answering No cancels the close.
            if (m_launcher.HasActiveMonitoring())
            {
                DialogResult result = MessageBox.Show("You have active monitoring running. Are you sure you want to stop them all without saving?", "Forcefull stopping of Monitoring", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                if (result == DialogResult.Yes)
                {
                    m_launcher.StopAllMonitoring();
                    e.Cancel = false;
                }
                else
                {
                    e.Cancel = true;
                }
            }

            // Servers are killed only when the close goes ahead and the option is checked, so a
            // cancelled close leaves them running.
            if( e.Cancel == false && cbKillAllMonitoringServersAtExit.Checked )
            {
                m_launcher.KillAllMonitoringServersNow();
            }
        }

        /// <summary>
        /// Like the other configuration handlers, this one saves on every change the user makes,
        /// but not during the constructor's load.
        /// </summary>
        private void cbStart_CheckedChanged(object sender, EventArgs e)
        {
            if (!m_loading)
            {
                try
                {
                    m_launcherConfiguration.WSStartMonitoring = this.cbStart.Checked;
                    m_launcherConfiguration.SaveConfiguration();
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Problem when saving to the configuration file: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        private void cbSequenceWarning_CheckedChanged(object sender, EventArgs e)
        {
            if (!m_loading)
            {
                try
                {
                    m_launcherConfiguration.WSSequenceWarningOff = this.cbSequenceWarning.Checked;
                    m_launcherConfiguration.SaveConfiguration();
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Problem when saving to the configuration file: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        private void cbChecksumWarning_CheckedChanged(object sender, EventArgs e)
        {
            if (!m_loading)
            {
                try
                {
                    m_launcherConfiguration.WSChecksumWarningOff = this.cbChecksumWarning.Checked;
                    m_launcherConfiguration.SaveConfiguration();
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Problem when saving to the configuration file: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Acts immediately, without confirmation, and leaves the row buttons and labels unchanged.
        /// </summary>
        private void btnKillAllMonitoringServersNow_Click(object sender, EventArgs e)
        {
            m_launcher.KillAllMonitoringServersNow();
        }

        private void cbKillAllMonitoringServersAtExit_CheckedChanged(object sender, EventArgs e)
        {
            if (!m_loading)
            {
                try
                {
                    m_launcherConfiguration.killAllMonitoringServersAtExit = this.cbKillAllMonitoringServersAtExit.Checked;
                    m_launcherConfiguration.SaveConfiguration();
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Problem when saving to the configuration file: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
    }
}
