using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace CaldaRex.SimSocketMonitoringLauncherTool
{
    /// <summary>
    /// Starts and ends the monitoring of the simulated networks: for each network a monitoring
    /// server, and a Wireshark capturing from the pipe that server serves.
    /// </summary>
    public class Launcher
    {
        /// <summary>
        /// The name the monitoring server processes run under, from SimSocketMonitoringServer.exe.
        /// </summary>
        private const string MonitoringServerProcessName = "SimSocketMonitoringServer";

        /// <summary>
        /// The pipe on which the monitoring server of network {0} serves its packets.
        /// </summary>
        private const string MonitoringPipeName = @"\\.\pipe\SimSocketMonitoring{0}";

        /// <summary>
        /// The Wireshark of each network being monitored. An entry is removed when its Wireshark
        /// ends, or all at once by StopAllMonitoring.
        /// </summary>
        private readonly Dictionary<UInt16, Process> m_wiresharks = new Dictionary<UInt16, Process>();

        /// <summary>
        /// Starts the monitoring server and Wireshark for the network. A thread waits for that
        /// Wireshark to end and then calls done with the network number. Throws when either
        /// program cannot be started.
        /// </summary>
        public void Launch(UInt16 IPNet, LauncherConfiguration configuration, Func<UInt16, bool> done)
        {
            Start(configuration.SSMServerPath, IPNet.ToString());
            Process wireshark = Start(configuration.WSPath, WiresharkArguments(IPNet, configuration));
            lock (m_wiresharks)
            {
                m_wiresharks[IPNet] = wireshark;
            }

            Thread waiter = new Thread(
                delegate()
                {
                    wireshark.WaitForExit();
                    lock (m_wiresharks)
                    {
                        // StopAllMonitoring has already forgotten it: the form is closing.
                        if (!m_wiresharks.ContainsKey(IPNet) || m_wiresharks[IPNet] != wireshark)
                        {
                            return;
                        }
                        m_wiresharks.Remove(IPNet);
                    }
                    done(IPNet);
                }
            );
            waiter.IsBackground = true;
            waiter.Start();
        }

        private static string WiresharkArguments(UInt16 IPNet, LauncherConfiguration configuration)
        {
            string pipe = string.Format(MonitoringPipeName, IPNet);
            // Under Mono the arguments are split by shell rules, where a backslash escapes the
            // next character, so there each backslash of the pipe name is doubled.
            if (Path.DirectorySeparatorChar == '/')
            {
                pipe = pipe.Replace(@"\", @"\\");
            }
            string arguments = "-i " + pipe;
            if (configuration.WSStartMonitoring)
            {
                arguments += " -k";
            }
            if (configuration.WSSequenceWarningOff)
            {
                arguments += " -o tcp.analyze_sequence_numbers:FALSE";
            }
            if (configuration.WSChecksumWarningOff)
            {
                arguments += " -o tcp.check_checksum:FALSE";
            }
            return arguments;
        }

        private static Process Start(string path, string arguments)
        {
            ProcessStartInfo startInfo = new ProcessStartInfo(path, arguments);
            startInfo.UseShellExecute = false;
            return Process.Start(startInfo);
        }

        public void KillWireShark(UInt16 IPNet)
        {
            lock (m_wiresharks)
            {
                if (m_wiresharks.ContainsKey(IPNet) && !m_wiresharks[IPNet].HasExited)
                {
                    m_wiresharks[IPNet].Kill();
                }
            }
        }

        public bool HasActiveMonitoring()
        {
            lock (m_wiresharks)
            {
                foreach (Process wireshark in m_wiresharks.Values)
                {
                    if (!wireshark.HasExited)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public void StopAllMonitoring()
        {
            lock (m_wiresharks)
            {
                foreach (Process wireshark in m_wiresharks.Values)
                {
                    if (!wireshark.HasExited)
                    {
                        wireshark.Kill();
                    }
                }
                m_wiresharks.Clear();
            }
        }

        /// <summary>
        /// Ends every running monitoring server, found by process name, including servers left
        /// over from earlier runs.
        /// </summary>
        public void KillAllMonitoringServersNow()
        {
            foreach (Process server in Process.GetProcessesByName(MonitoringServerProcessName))
            {
                server.Kill();
            }
        }
    }
}
