// Part of the MeterDevice stand-in (a test helper that plays the meter). NOT part of the program.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace MeterDevice
{
    /// <summary>
    /// The meter's side of the serial protocol. Commands arrive as bare ASCII without terminator,
    /// possibly split or back to back, so they are cut from the input by their known prefixes.
    /// Single-threaded: Feed and Tick are called from the main loop.
    /// </summary>
    class Meter
    {
        static readonly string[] Commands = {
            "This is control", "Get FW Version", "Get Meter Data", "Get Ext Record",
            "Get Time Rec", "Get Data Rec", "Enter PD Listen", "Exit PD Listen", "Roger",
            "Get Screenshot", "Disable CustomLogo", "Write Logo", "Enable CustomLogo", "Reboot",
            "CustomTheme ", "Write Theme", "Enter Boot" };
        static readonly string[] Numbered = { "Get Time Rec", "Get Data Rec", "CustomTheme " };

        public const int FrameMs = 30, IdleBusInfoMs = 500, ExitedDelayMs = 100;

        public Action<byte[]> Send;
        public Action DropPending;
        /// <summary>Set by "Reboot" or "Enter Boot"; the main loop takes the meter off the port.</summary>
        public string Leave;

        readonly Options o;
        readonly StreamWriter log;      // null without --out

        readonly List<byte> input = new List<byte>();
        readonly List<byte> junk = new List<byte>();
        long lastInputMs;

        enum Mode { Command, Logo, Theme, StartupTime }
        Mode mode;
        readonly List<byte> data = new List<byte>();
        byte[] theme;                   // last complete "Write Theme", for the CRC check

        enum Pd { Off, WaitRoger1, WaitRoger2, Streaming, Exiting }
        Pd pd;
        int pdIndex;
        long nextFrameMs, exitedAtMs;
        long liveStartMs = -1;

        public Meter(Options options)
        {
            o = options;
            if (o.Out != null)
            {
                Directory.CreateDirectory(o.Out);
                log = new StreamWriter(Path.Combine(o.Out, "commands.log"), true, new UTF8Encoding(false)) { AutoFlush = true };
            }
        }

        /// <summary>Back to the state after power-up (after a reboot).</summary>
        public void Reset()
        {
            input.Clear(); junk.Clear(); data.Clear();
            mode = Mode.Command; pd = Pd.Off; Leave = null;
        }

        public void Feed(byte[] bytes, long now)
        {
            if (bytes.Length == 0) return;
            lastInputMs = now;
            input.AddRange(bytes);
            while (input.Count > 0 && Leave == null)
            {
                if (mode != Mode.Command) { TakeData(); continue; }
                string s = Latin1(input, Math.Min(input.Count, 64));
                bool partial;
                int len = Match(s, out partial);
                if (len > 0)
                {
                    input.RemoveRange(0, len);
                    FlushJunk();
                    Handle(s.Substring(0, len), now);
                }
                else if (partial) break;   // the rest of the command is on its way
                else { junk.Add(input[0]); input.RemoveAt(0); }
            }
            FlushJunk();
        }

        public void Tick(long now)
        {
            if (input.Count > 0 && mode == Mode.Command && now - lastInputMs > 1000)
            {   // a command prefix that was never completed
                junk.AddRange(input); input.Clear(); FlushJunk();
            }
            if (mode != Mode.Command && now - lastInputMs > 3000)
            {
                Log("# " + mode + " data abandoned after " + data.Count + " bytes");
                data.Clear(); mode = Mode.Command;
            }
            if (pd == Pd.Streaming && now >= nextFrameMs)
            {
                int n = o.PdFrames.Count;
                if (pdIndex >= 2 * n && o.PdLoop && n > 0) pdIndex = 0;
                if (pdIndex < 2 * n)
                {   // a bus-info frame before each PD frame, so the program lists it with its reading
                    PdFrame f = o.PdFrames[pdIndex / 2];
                    Send(pdIndex % 2 == 0 ? BusInfo(Present(now), f) : f.Frame);
                    pdIndex++;
                    nextFrameMs = now + FrameMs;
                }
                else
                {
                    Send(BusInfo(Present(now), null));
                    nextFrameMs = now + IdleBusInfoMs;
                }
            }
            if (pd == Pd.Exiting && now >= exitedAtMs)
            {
                Send(Ascii("Exited"));
                pd = Pd.Off;
            }
        }

        static int Match(string s, out bool partial)
        {
            partial = false;
            foreach (string c in Commands)
            {
                if (s.StartsWith(c, StringComparison.Ordinal))
                {
                    if (Array.IndexOf(Numbered, c) < 0) return c.Length;
                    int n = c.Length;
                    while (n < s.Length && char.IsDigit(s[n])) n++;
                    if (n > c.Length) return n;
                    partial = true;
                }
                else if (c.StartsWith(s, StringComparison.Ordinal)) partial = true;
            }
            return 0;
        }

        void Handle(string cmd, long now)
        {
            Log(cmd);
            if (cmd == "This is control")
            {   // a new session: a PD stream left running by a host that went away stops here
                if (pd != Pd.Off) { DropPending(); pd = Pd.Off; Log("# PD stream stopped by the handshake"); }
                Send(Ascii("Roger"));
            }
            else if (cmd == "Get FW Version") Send(Ascii("V" + o.FwVersion));
            else if (cmd == "Get Meter Data")
            {
                if (liveStartMs < 0) liveStartMs = now;
                Send(Present(now).ToBytes());
            }
            else if (cmd == "Get Ext Record")
            {
                var b = new byte[4];
                for (int i = 0; i < 4; i++) b[i] = (byte)(o.RecordData[i] != null ? 1 : 0);
                Send(b);
            }
            else if (cmd.StartsWith("Get Time Rec"))
            {
                int n = Slot(cmd);
                Send(n >= 0 && o.RecordHeader[n] != null ? o.RecordHeader[n] : new byte[8]);
            }
            else if (cmd.StartsWith("Get Data Rec"))
            {
                int n = Slot(cmd);
                byte[] empty = new byte[15360];
                for (int i = 0; i < empty.Length; i++) empty[i] = 0xFF;
                Send(n >= 0 && o.RecordData[n] != null ? o.RecordData[n] : empty);
            }
            else if (cmd == "Enter PD Listen") { Send(Ascii("Entered")); pd = Pd.WaitRoger1; }
            else if (cmd == "Roger")
            {
                if (pd == Pd.WaitRoger1) { Send(Ascii("CC" + o.Cc)); pd = Pd.WaitRoger2; }
                else if (pd == Pd.WaitRoger2) { pd = Pd.Streaming; pdIndex = 0; nextFrameMs = now; }
            }
            else if (cmd == "Exit PD Listen")
            {   // stop now; "Exited" follows alone once what was in flight has been discarded
                DropPending();
                pd = Pd.Exiting;
                exitedAtMs = now + ExitedDelayMs;
            }
            else if (cmd == "Get Screenshot") Send(o.Screen);
            else if (cmd == "Disable CustomLogo") Send(Ascii("Roger"));
            else if (cmd == "Write Logo") { Send(Ascii("Roger")); mode = Mode.Logo; data.Clear(); }
            else if (cmd == "Enable CustomLogo") { Send(Ascii("Roger")); mode = Mode.StartupTime; data.Clear(); }
            else if (cmd == "Reboot") Leave = "Reboot";
            else if (cmd == "Write Theme") { Send(Ascii("Roger")); mode = Mode.Theme; data.Clear(); }
            else if (cmd == "CustomTheme 0") Send(Ascii("Roger"));
            else if (cmd == "CustomTheme 1")
            {
                bool ok = theme != null && Crc32(theme, 2036) == BitConverter.ToUInt32(theme, 2036);
                if (!ok) Log("# CustomTheme 1 refused: " + (theme == null ? "no theme written" : "CRC mismatch"));
                Send(Ascii(ok ? "Roger" : "Error"));
            }
            else if (cmd == "Enter Boot") Leave = "Enter Boot";
            else Send(Ascii("Error"));   // e.g. "CustomTheme 7"
        }

        /// <summary>Raw bytes after "Write Logo" (480 x 32), "Write Theme" (64 x 32), each
        /// chunk acknowledged with the 6 bytes "Roger\0"; or the 2 startup-time bytes.</summary>
        void TakeData()
        {
            data.Add(input[0]);
            input.RemoveAt(0);
            if (mode == Mode.StartupTime)
            {
                if (data.Count < 2) return;
                int ms = data[0] | (data[1] << 8);
                Log("# startup time " + ms + " ms");
                Save("startup.txt", Encoding.ASCII.GetBytes(ms + "\n"));
                mode = Mode.Command;
                return;
            }
            if (data.Count % 32 != 0) return;
            Send(new byte[] { (byte)'R', (byte)'o', (byte)'g', (byte)'e', (byte)'r', 0 });
            int total = mode == Mode.Logo ? 15360 : 2048;
            if (data.Count < total) return;
            string name = mode == Mode.Logo ? "logo.bin" : "theme.bin";
            if (mode == Mode.Theme) theme = data.ToArray();
            Log("# " + data.Count + " bytes -> " + name);
            Save(name, data.ToArray());
            mode = Mode.Command;
        }

        Reading Present(long now)
        {
            var r = new Reading { Voltage = o.Voltage, Current = o.Current, DP = o.DP, DM = o.DM };
            if (o.Live != null)
            {
                long row = liveStartMs < 0 ? 0 : (now - liveStartMs) / 1000;
                double[] v = o.Live[(int)Math.Min(row, o.Live.Count - 1)];
                r.Voltage = (float)v[0];
                r.Current = (float)v[1];
            }
            return r;
        }

        /// <summary>40 bytes: FF FF, then USBMeterData_t, rest zero. A .PDStream packet brings
        /// its own voltage and current.</summary>
        static byte[] BusInfo(Reading r, PdFrame from)
        {
            if (from != null && from.Voltage.HasValue) { r.Voltage = from.Voltage.Value; r.Current = from.Current.Value; }
            var f = new byte[40];
            f[0] = f[1] = 0xFF;
            Buffer.BlockCopy(r.ToBytes(), 0, f, 2, 20);
            return f;
        }

        static int Slot(string cmd)
        {
            int n;
            return int.TryParse(cmd.Substring(12), out n) && n >= 0 && n < 4 ? n : -1;
        }

        /// <summary>Reflected CRC-32 (poly 0xEDB88320, init and final xor 0xFFFFFFFF).</summary>
        static uint Crc32(byte[] b, int len)
        {
            uint crc = 0xFFFFFFFF;
            for (int i = 0; i < len; i++)
            {
                crc ^= b[i];
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
            }
            return ~crc;
        }

        void FlushJunk()
        {
            if (junk.Count == 0) return;
            var sb = new StringBuilder("# unknown input:");
            foreach (byte b in junk) sb.Append(' ').Append(b.ToString("X2"));
            Log(sb.ToString());
            junk.Clear();
        }

        void Log(string line)
        {
            if (log != null) log.WriteLine(line);
        }

        void Save(string name, byte[] bytes)
        {
            if (o.Out != null) File.WriteAllBytes(Path.Combine(o.Out, name), bytes);
        }

        static string Latin1(List<byte> b, int n)
        {
            var c = new char[n];
            for (int i = 0; i < n; i++) c[i] = (char)b[i];
            return new string(c);
        }

        static byte[] Ascii(string s) { return Encoding.ASCII.GetBytes(s); }
    }
}
