using System;
using System.Collections.Generic;
using System.IO;

namespace CaldaRex.SimSocketMonitoringLauncherTool
{
    /// <summary>
    /// The launcher's settings. They are kept as "name=value" lines in a plain file in the user's
    /// application-data folder. The defaults are the values the designer shows.
    /// </summary>
    public class LauncherConfiguration
    {
        public string SSMServerPath = "C:\\Program Files (x86)\\CaldaRex\\bin\\IPMonitoring\\SimSocketMonitoringServer.exe";
        public string WSPath = "C:\\Program Files\\Wireshark\\Wireshark.exe";
        public bool WSSequenceWarningOff = true;
        public bool WSChecksumWarningOff = false;
        public bool WSStartMonitoring = true;
        public bool killAllMonitoringServersAtExit = true;

        private static string FilePath
        {
            get
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                                    "CaldaRex", "SimSocketMonitoringLauncherTool.cfg");
            }
        }

        /// <summary>
        /// Loads the saved settings. A setting that is missing, or not readable as its type, keeps
        /// its current value, so a first start keeps the defaults.
        /// </summary>
        public void ReadConfiguration()
        {
            if (!File.Exists(FilePath))
            {
                return;
            }

            Dictionary<string, string> saved = new Dictionary<string, string>();
            foreach (string line in File.ReadAllLines(FilePath))
            {
                int split = line.IndexOf('=');
                if (split > 0)
                {
                    saved[line.Substring(0, split)] = line.Substring(split + 1);
                }
            }

            SSMServerPath = Read(saved, "SSMServerPath", SSMServerPath);
            WSPath = Read(saved, "WSPath", WSPath);
            WSSequenceWarningOff = Read(saved, "WSSequenceWarningOff", WSSequenceWarningOff);
            WSChecksumWarningOff = Read(saved, "WSChecksumWarningOff", WSChecksumWarningOff);
            WSStartMonitoring = Read(saved, "WSStartMonitoring", WSStartMonitoring);
            killAllMonitoringServersAtExit = Read(saved, "killAllMonitoringServersAtExit", killAllMonitoringServersAtExit);
        }

        /// <summary>
        /// Writes all settings to the file. Throws when the file cannot be written.
        /// </summary>
        public void SaveConfiguration()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllLines(FilePath, new string[] {
                "SSMServerPath=" + SSMServerPath,
                "WSPath=" + WSPath,
                "WSSequenceWarningOff=" + WSSequenceWarningOff,
                "WSChecksumWarningOff=" + WSChecksumWarningOff,
                "WSStartMonitoring=" + WSStartMonitoring,
                "killAllMonitoringServersAtExit=" + killAllMonitoringServersAtExit });
        }

        private static string Read(Dictionary<string, string> saved, string name, string current)
        {
            string value;
            return saved.TryGetValue(name, out value) ? value : current;
        }

        private static bool Read(Dictionary<string, string> saved, string name, bool current)
        {
            bool value;
            return bool.TryParse(Read(saved, name, ""), out value) ? value : current;
        }
    }
}
