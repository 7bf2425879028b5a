// Stand-in for the simulator's I/O server access, CaldaRexIoPort.dll, which can't be had here.
// It holds only the members the I/O tool calls. The I/O table is a plain text file named by the
// environment variable SIMIO_SIGNALS, one signal a line: name, size in bytes, value. Signals of
// up to 4 bytes hold a whole number, wider ones text. Lines starting with '#' are comments. The
// file is read again when it changes, which plays the simulator changing a value. The overrides
// and connections are kept for the whole process, as the server would keep them.
namespace Maximatecc.CaldaRex
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;

    /// <summary>
    /// A connected signal. Its value is the signal's entry number in the I/O table.
    /// </summary>
    public class IOHandle
    {
        public int Value;

        public IOHandle(int value)
        {
            Value = value;
        }
    }

    public class SimIoPort
    {
        private class Signal
        {
            public string Name;
            public byte[] Value;
            public byte[] OverrideValue;
            public bool IsOverrideEnabled;
            public bool IsConnected;
        }

        private static readonly object s_lock = new object();
        private static List<Signal> s_signals = new List<Signal>();
        private static string s_readPath;
        private static DateTime s_readTime;
        private static long s_readLength;

        public int IoGetNumEntries()
        {
            lock (s_lock)
            {
                Refresh();
                return s_signals.Count;
            }
        }

        public uint IoGetNameLength(int index)
        {
            Signal signal = Find(index);
            return signal == null ? 0 : (uint)signal.Name.Length;
        }

        /// <summary>
        /// Fills in the name, cut to capacity - 1 characters as a C string would be, and the size.
        /// isHeld is true for every signal of the table.
        /// </summary>
        public void IoGetInformation(int index, StringBuilder name, uint capacity, ref int size, ref bool isHeld)
        {
            Signal signal = Find(index);
            if (signal == null || capacity == 0)
            {
                return;
            }
            name.Append(signal.Name, 0, Math.Min(signal.Name.Length, (int)capacity - 1));
            size = signal.Value.Length;
            isHeld = true;
        }

        /// <summary>
        /// Connects the named signal again. An unknown name gets the handle -1.
        /// </summary>
        public IOHandle IoConnect(string name, int size)
        {
            lock (s_lock)
            {
                int index = s_signals.FindIndex(delegate(Signal signal) { return signal.Name == name; });
                if (index >= 0)
                {
                    s_signals[index].IsConnected = true;
                }
                return new IOHandle(index);
            }
        }

        /// <summary>
        /// Copies the value, or the override value while the override is on, into at most size
        /// bytes of the buffer. A disconnected signal leaves the buffer as it is.
        /// </summary>
        public void IoRead(IOHandle handle, ref byte[] bytes, int size)
        {
            lock (s_lock)
            {
                Signal signal = Find(handle.Value);
                if (signal != null && signal.IsConnected)
                {
                    Copy(signal.IsOverrideEnabled ? signal.OverrideValue : signal.Value, bytes, size);
                }
            }
        }

        public int IoToolMasterOverrideIsEnabled(IOHandle handle)
        {
            Signal signal = Find(handle.Value);
            return signal != null && signal.IsOverrideEnabled ? 1 : 0;
        }

        public void IoToolMasterOverrideEnable(IOHandle handle)
        {
            SetOverride(handle, true);
        }

        public void IoToolMasterOverrideDisable(IOHandle handle)
        {
            SetOverride(handle, false);
        }

        public void IoToolMasterOverrideSetValue(IOHandle handle, byte[] bytes, int size)
        {
            lock (s_lock)
            {
                Signal signal = Find(handle.Value);
                if (signal != null)
                {
                    Array.Clear(signal.OverrideValue, 0, signal.OverrideValue.Length);
                    Copy(bytes, signal.OverrideValue, size);
                }
            }
        }

        public void IoToolMasterOverrideGetValue(IOHandle handle, byte[] bytes, int size)
        {
            lock (s_lock)
            {
                Signal signal = Find(handle.Value);
                if (signal != null)
                {
                    Copy(signal.OverrideValue, bytes, size);
                }
            }
        }

        /// <summary>
        /// Disconnects every signal until it is connected again with IoConnect.
        /// </summary>
        public void IoDisconnectAll()
        {
            lock (s_lock)
            {
                foreach (Signal signal in s_signals)
                {
                    signal.IsConnected = false;
                }
            }
        }

        private static void SetOverride(IOHandle handle, bool isEnabled)
        {
            lock (s_lock)
            {
                Signal signal = Find(handle.Value);
                if (signal != null)
                {
                    signal.IsOverrideEnabled = isEnabled;
                }
            }
        }

        private static Signal Find(int index)
        {
            lock (s_lock)
            {
                return index >= 0 && index < s_signals.Count ? s_signals[index] : null;
            }
        }

        /// <summary>
        /// Copies at most size bytes, never past the end of either buffer.
        /// </summary>
        private static void Copy(byte[] from, byte[] to, int size)
        {
            Array.Copy(from, to, Math.Max(0, Math.Min(size, Math.Min(from.Length, to.Length))));
        }

        /// <summary>
        /// Reads the table again when the file has changed. Signals that stay in the same file keep
        /// their override and connection.
        /// </summary>
        private static void Refresh()
        {
            string path = Environment.GetEnvironmentVariable("SIMIO_SIGNALS");
            if (String.IsNullOrEmpty(path) || !File.Exists(path))
            {
                s_signals = new List<Signal>();
                s_readPath = null;
                return;
            }
            FileInfo file = new FileInfo(path);
            if (path == s_readPath && file.LastWriteTimeUtc == s_readTime && file.Length == s_readLength)
            {
                return;
            }

            List<Signal> signals = new List<Signal>();
            foreach (string line in File.ReadAllLines(path))
            {
                string[] parts = line.Trim().Split(new char[] { ' ', '\t' }, 3, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length < 2 || parts[0].StartsWith("#"))
                {
                    continue;
                }
                int size = int.Parse(parts[1]);
                string text = parts.Length > 2 ? parts[2] : "";
                Signal signal = path != s_readPath ? null :
                    s_signals.Find(delegate(Signal old) { return old.Name == parts[0] && old.Value.Length == size; });
                if (signal == null)
                {
                    signal = new Signal();
                    signal.Name = parts[0];
                    signal.OverrideValue = new byte[size];
                }
                signal.Value = new byte[size];
                if (size <= 4)
                {
                    Copy(BitConverter.GetBytes(text == "" ? 0 : int.Parse(text)), signal.Value, size);
                }
                else
                {
                    Copy(Encoding.ASCII.GetBytes(text), signal.Value, size);
                }
                signals.Add(signal);
            }
            s_signals = signals;
            s_readPath = path;
            s_readTime = file.LastWriteTimeUtc;
            s_readLength = file.Length;
        }
    }
}
