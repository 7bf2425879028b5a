/*
 * Exercises the launcher form and its Launcher class against the executables in stubs/bin. Each
 * test runs them as real processes and checks the command lines and the form's labels and buttons.
 * The constructor points XDG_CONFIG_HOME at a fresh temporary folder, so every saved or read
 * configuration lands there. Start saves a configuration before showing frmMain, and the tests
 * drive it through Control lookups and the Ui helpers. Processes are counted by name across the
 * whole machine, which only works because test parallelization is turned off. Dispose stops
 * monitoring, kills any leftover processes and deletes the folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CaldaRex.SimSocketMonitoringLauncherTool;
using Xunit;

public class LauncherTests : IDisposable
{
    /// <summary>
    /// Goes four directories up from the build output folder, then into stubs/bin. The path is made
    /// absolute so that it matches, character for character, the path the launcher passes to the
    /// processes it starts.
    /// </summary>
    static readonly string Stubs = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/bin"));
    /// <summary>
    /// xUnit creates a new instance for each test, so each test gets its own empty configuration
    /// folder.
    /// </summary>
    readonly string m_configFolder = Path.Combine(Path.GetTempPath(), "launcher-" + Guid.NewGuid());
    frmMain m_form;

    public LauncherTests()
    {
        // The last test expects the saved file at CaldaRex/SimSocketMonitoringLauncherTool.cfg
        // under this folder, so the configuration locates its folder through this variable.
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", m_configFolder);
    }

    public void Dispose()
    {
        if (m_form != null && !m_form.IsDisposed)
        {
            // m_launcher is private, so it is reached by reflection. Stopping it before Dispose
            // ends the processes the form started.
            Ui.Call(Ui.Get<Launcher>(m_form, "m_launcher"), "StopAllMonitoring");
            m_form.Dispose();
        }
        // Kills by name, whoever started them, so it also catches processes from StartStray and
        // the server that one test deliberately leaves running.
        foreach (Process process in Running("Wireshark").Concat(Running("SimSocketMonitoringServer")))
        {
            try
            {
                process.Kill();
            }
            catch (InvalidOperationException)
            {
                // Ended between the listing and the kill, as one just stopped does.
            }
        }
        if (Directory.Exists(m_configFolder))
        {
            // The folder only exists if something was saved, hence the check.
            Directory.Delete(m_configFolder, true);
        }
    }

    static Process[] Running(string name)
    {
        return Process.GetProcessesByName(name);
    }

    static string CommandLine(Process process)
    {
        // Linux keeps a process's arguments in /proc/<pid>/cmdline, each ending in NUL. Replacing
        // the NULs with spaces and trimming gives, for example,
        // "<Stubs>/SimSocketMonitoringServer.exe 2".
        return File.ReadAllText("/proc/" + process.Id + "/cmdline").Replace('\0', ' ').Trim();
    }

    static Process StartStray()
    {
        ProcessStartInfo startInfo = new ProcessStartInfo(Path.Combine(Stubs, "SimSocketMonitoringServer.exe"));
        // Runs the file directly, outside the launcher, so the launcher has no record of this
        // server.
        startInfo.UseShellExecute = false;
        return Process.Start(startInfo);
    }

    static LauncherConfiguration StandIns()
    {
        LauncherConfiguration configuration = new LauncherConfiguration();
        configuration.SSMServerPath = Path.Combine(Stubs, "SimSocketMonitoringServer.exe");
        configuration.WSPath = Path.Combine(Stubs, "Wireshark.exe");
        return configuration;
    }

    /// <summary>
    /// A saved configuration that points at the stand-ins, then the launcher as a user starts it.
    /// </summary>
    frmMain Start(bool pointAtStandIns = true)
    {
        // With false, nothing is written, so the form reads what is already on disk: the designer
        // defaults in a fresh folder, or what an earlier form in the same test saved.
        if (pointAtStandIns)
        {
            StandIns().SaveConfiguration();
        }
        // Kept in m_form so that Control lookups and Dispose can reach it. Ui.Show also gives the
        // form the input focus.
        m_form = Ui.Show(new frmMain());
        return m_form;
    }

    T Control<T>(string name) where T : Control
    {
        // Searches every nested container. Single fails the test when a name is missing or appears
        // twice, rather than picking one.
        return (T)m_form.Controls.Find(name, true).Single();
    }

    [Fact]
    public void L1_FirstStartShowsBothTabsAndTheDesignerDefaults()
    {
        Start(false);
        TabControl tabs = Control<TabControl>("tabControl1");
        Assert.Equal(new[] { "Monitoring Control Panel", "Configuration" }, tabs.TabPages.Cast<TabPage>().Select(p => p.Text));
        Assert.Equal("C:\\Program Files\\Wireshark\\Wireshark.exe", Control<TextBox>("txtWireshark").Text);
        Assert.EndsWith("\\IPMonitoring\\SimSocketMonitoringServer.exe", Control<TextBox>("txtSimSocketMonitoring").Text);
        Assert.True(Control<CheckBox>("cbStart").Checked);
        Assert.True(Control<CheckBox>("cbSequenceWarning").Checked);
        Assert.False(Control<CheckBox>("cbChecksumWarning").Checked);
        Assert.True(Control<CheckBox>("cbKillAllMonitoringServersAtExit").Checked);
    }

    [Fact]
    public void L2_StartRunsTheServerAndWiresharkOfThatNetwork()
    {
        Start();
        Control<Button>("btnRun2").PerformClick();

        Assert.Equal(Path.Combine(Stubs, "SimSocketMonitoringServer.exe") + " 2", CommandLine(Running("SimSocketMonitoringServer").Single()));
        // The default options add -k and turn off sequence analysis, and leave the checksum option
        // out.
        Assert.Equal(Path.Combine(Stubs, "Wireshark.exe") + " -i \\\\.\\pipe\\SimSocketMonitoring2 -k -o tcp.analyze_sequence_numbers:FALSE",
                     CommandLine(Running("Wireshark").Single()));
        Assert.False(Control<Button>("btnRun2").Enabled);
        Assert.True(Control<Button>("btnStop2").Enabled);
        Assert.Equal("Status: Monitoring in progress.", Control<Label>("lblStatus2").Text);
        Assert.Equal("Status: Monitoring not started.", Control<Label>("lblStatus1").Text);
    }

    [Fact]
    public void L2_APathThatLeadsNowhereShowsTheReason()
    {
        // The designer default paths don't exist on this machine, so the launch fails. Ui.Answer
        // clicks OK and returns the box as "title: text".
        Start(false);
        var seen = Ui.Answer(() => Control<Button>("btnRun1").PerformClick(), "OK");

        Assert.StartsWith("Error during launch: ", seen.Single());
        Assert.Empty(Running("Wireshark"));
        Assert.Equal("Status: Monitoring not started.", Control<Label>("lblStatus1").Text);
        Assert.True(Control<Button>("btnRun1").Enabled);
    }

    [Fact]
    public void L3_WiresharkEndingReturnsTheNetworkToNotStarted()
    {
        Start();
        Control<Button>("btnRun3").PerformClick();
        // Wireshark is ended from outside the launcher, not through its Stop button.
        Running("Wireshark").Single().Kill();

        // WaitFor pumps the message loop so the form can update the label. It gives up after 5
        // seconds.
        Assert.True(Ui.WaitFor(() => Control<Label>("lblStatus3").Text == "Status: Monitoring not started."));
        Assert.True(Control<Button>("btnRun3").Enabled);
        Assert.False(Control<Button>("btnStop3").Enabled);
    }

    [Fact]
    public void L4_StopEndsWiresharkAfterTheWarning()
    {
        Start();
        Control<Button>("btnRun4").PerformClick();

        // Answering No to the warning leaves Wireshark running. The second click answers Yes.
        Ui.Answer(() => Control<Button>("btnStop4").PerformClick(), "No");
        Assert.Single(Running("Wireshark"));

        var seen = Ui.Answer(() => Control<Button>("btnStop4").PerformClick(), "Yes");
        Assert.StartsWith("Forcefull stopping of Monitoring: ", seen.Single());
        Assert.True(Ui.WaitFor(() => Control<Label>("lblStatus4").Text == "Status: Monitoring not started."));
        Assert.Empty(Running("Wireshark"));
    }

    [Fact]
    public void L5_BrowseShowsAndSavesTheChosenPath()
    {
        Start(false);
        string server = Path.Combine(Stubs, "SimSocketMonitoringServer.exe");
        // The Browse button sits on the Configuration page.
        Control<TabControl>("tabControl1").SelectedIndex = 1;
        // Types the path into the file dialog's name box and presses Open.
        Ui.Answer(() => Control<Button>("btnOpenSSM").PerformClick(), server + "|Open");

        Assert.Equal(server, Control<TextBox>("txtSimSocketMonitoring").Text);
        // A fresh configuration read from disk shows the path was saved, not only displayed.
        LauncherConfiguration saved = new LauncherConfiguration();
        saved.ReadConfiguration();
        Assert.Equal(server, saved.SSMServerPath);
    }

    [Fact]
    public void L6_CheckboxesAreSavedAndRestoredAtTheNextStart()
    {
        Start();
        Control<CheckBox>("cbStart").Checked = false;
        Control<CheckBox>("cbChecksumWarning").Checked = true;
        // Only disposed, not closed, so there is no exit prompt and no kill-all. The Start(false)
        // below leaves the saved file untouched.
        m_form.Dispose();

        Start(false);
        Assert.False(Control<CheckBox>("cbStart").Checked);
        Assert.True(Control<CheckBox>("cbChecksumWarning").Checked);
        Assert.True(Control<CheckBox>("cbSequenceWarning").Checked);
    }

    [Fact]
    public void L7_KillAllEndsEveryServerStrayOnesIncluded()
    {
        Start();
        Process stray = StartStray();
        Control<Button>("btnRun5").PerformClick();
        // Two servers: the stray one and the one started for network 5.
        Assert.Equal(2, Running("SimSocketMonitoringServer").Length);

        Control<TabControl>("tabControl1").SelectedIndex = 1;
        Control<Button>("btnKillAllMonitoringServersNow").PerformClick();

        // The stray was never started by the launcher, so its exit shows that kill-all reaches
        // untracked servers too.
        Assert.True(stray.WaitForExit(5000));
        Assert.True(Ui.WaitFor(() => Running("SimSocketMonitoringServer").Length == 0));
    }

    [Fact]
    public void L8_ClosingWithMonitoringAsksThenEndsAllOfIt()
    {
        Start();
        Control<Button>("btnRun6").PerformClick();

        // Answering No cancels the close, so the form stays undisposed.
        Ui.Answer(() => m_form.Close(), "No");
        Assert.False(m_form.IsDisposed);

        var seen = Ui.Answer(() => m_form.Close(), "Yes");
        Assert.Contains("active monitoring running", seen.Single());
        Assert.True(m_form.IsDisposed);
        Assert.True(Ui.WaitFor(() => Running("Wireshark").Length == 0 && Running("SimSocketMonitoringServer").Length == 0));
    }

    [Fact]
    public void L8_ServersKeepRunningAfterClosingWhenKillAtExitIsOff()
    {
        Start();
        // No monitoring was started from the form, so Close asks nothing. The stray server must
        // outlive the form; Dispose kills it afterwards.
        Control<CheckBox>("cbKillAllMonitoringServersAtExit").Checked = false;
        Process server = StartStray();

        m_form.Close();

        Assert.True(m_form.IsDisposed);
        Assert.False(server.HasExited);
    }

    [Fact]
    public void EachOptionTurnsIntoItsWiresharkArgument()
    {
        LauncherConfiguration configuration = StandIns();
        configuration.WSStartMonitoring = false;
        configuration.WSSequenceWarningOff = false;
        configuration.WSChecksumWarningOff = true;
        Launcher launcher = new Launcher();
        // Calls the launcher directly with network 8. Start monitoring off drops -k, sequence
        // warning off false drops that option, and checksum warning off true adds
        // tcp.check_checksum:FALSE.
        launcher.Launch(8, configuration, IPNet => true);
        try
        {
            Assert.Equal(configuration.WSPath + " -i \\\\.\\pipe\\SimSocketMonitoring8 -o tcp.check_checksum:FALSE",
                         CommandLine(Running("Wireshark").Single()));
        }
        finally
        {
            // In finally so Wireshark ends even when the assertion fails.
            launcher.StopAllMonitoring();
        }
    }

    [Fact]
    public void DoneIsCalledWithTheNetworkWhenItsWiresharkEndsButNotAfterStopAll()
    {
        Launcher launcher = new Launcher();
        int doneWith = 0;
        // The callback records which network it was called for.
        launcher.Launch(7, StandIns(), IPNet => { doneWith = IPNet; return true; });
        Assert.True(launcher.HasActiveMonitoring());

        Running("Wireshark").Single().Kill();
        // Wireshark's exit is reported asynchronously, so the test waits for the callback to
        // receive 7.
        Assert.True(Ui.WaitFor(() => doneWith == 7));
        Assert.False(launcher.HasActiveMonitoring());

        launcher.Launch(6, StandIns(), IPNet => { doneWith = IPNet; return true; });
        launcher.StopAllMonitoring();
        Assert.True(Ui.WaitFor(() => Running("Wireshark").Length == 0));
        // A condition that never holds makes this a plain 300 ms pump, giving any late callback
        // for network 6 time to arrive.
        Ui.WaitFor(() => false, 300);
        // Still 7, so network 6's callback did not fire after StopAllMonitoring.
        Assert.Equal(7, doneWith);
        Assert.False(launcher.HasActiveMonitoring());
    }

    [Fact]
    public void SettingsSurviveARestartAndAnUnreadableOneKeepsItsDefault()
    {
        LauncherConfiguration configuration = StandIns();
        configuration.killAllMonitoringServersAtExit = false;
        configuration.WSStartMonitoring = false;
        configuration.SaveConfiguration();
        string file = Path.Combine(m_configFolder, "CaldaRex", "SimSocketMonitoringLauncherTool.cfg");
        // "maybe" is not a boolean. The reread should keep the default true for that key, while
        // the other keys keep their saved values.
        File.WriteAllText(file, File.ReadAllText(file).Replace("WSStartMonitoring=False", "WSStartMonitoring=maybe"));

        LauncherConfiguration restarted = new LauncherConfiguration();
        restarted.ReadConfiguration();

        Assert.Equal(configuration.WSPath, restarted.WSPath);
        Assert.False(restarted.killAllMonitoringServersAtExit);
        Assert.True(restarted.WSStartMonitoring);
    }
}
