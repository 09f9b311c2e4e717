// Part of the MeterDevice stand-in (a test helper that plays the meter). NOT part of the program.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;

namespace MeterDevice
{
    /// <summary>One reading: what "Get Meter Data" and the bus-info frames carry.</summary>
    struct Reading
    {
        public float Voltage, Current, DP, DM;

        /// <summary>USBMeterData_t: five little-endian floats V, I, P = V x I, D+, D-.</summary>
        public byte[] ToBytes()
        {
            var b = new byte[20];
            float[] f = { Voltage, Current, Voltage * Current, DP, DM };
            for (int i = 0; i < 5; i++) Buffer.BlockCopy(BitConverter.GetBytes(f[i]), 0, b, 4 * i, 4);
            return b;
        }
    }

    /// <summary>A PD frame to stream, with the bus reading a .PDStream kept for it (if any).</summary>
    class PdFrame
    {
        public byte[] Frame;           // 40 bytes
        public float? Voltage, Current;
    }

    /// <summary>Reads the data files given on the command line. Nothing here is built in.</summary>
    static class Inputs
    {
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        /// <summary>Rows of numbers from a CSV (comma, semicolon or blanks between fields);
        /// blank lines, '#' comments and a header line that is not numeric are skipped.</summary>
        public static List<double[]> ReadCsv(string path, int columns)
        {
            var rows = new List<double[]>();
            int lineNo = 0;
            bool headerSeen = false;
            foreach (string raw in File.ReadAllLines(path))
            {
                lineNo++;
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                string[] parts = line.Split(new[] { ',', ';', ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                var row = new double[columns];
                bool ok = parts.Length >= columns;
                for (int i = 0; ok && i < columns; i++)
                    ok = double.TryParse(parts[i], NumberStyles.Float, Inv, out row[i]);
                if (ok) rows.Add(row);
                else if (rows.Count == 0 && !headerSeen) headerSeen = true;
                else throw new Exception(path + ":" + lineNo + ": expected " + columns + " numbers");
            }
            if (rows.Count == 0) throw new Exception(path + ": no rows");
            return rows;
        }

        /// <summary>--record N=YYYY-MM-DDTHH:MM:SS,SECONDS,FILE: the 8-byte OfflineRecordHeader_t
        /// and the 15360-byte record (ushort mV, ushort 0.1 mA per sample, then FF FF FF FF, rest FF).</summary>
        public static void ReadRecord(string spec, out int slot, out byte[] header, out byte[] data)
        {
            int eq = spec.IndexOf('=');
            string[] p = eq < 0 ? new string[0] : spec.Substring(eq + 1).Split(new[] { ',' }, 3);
            if (p.Length != 3 || !int.TryParse(spec.Substring(0, eq), out slot) || slot < 0 || slot > 3)
                throw new Exception("--record wants N=YYYY-MM-DDTHH:MM:SS,SECONDS,FILE with N 0..3, got " + spec);
            DateTime start = DateTime.ParseExact(p[0], "yyyy-MM-dd'T'HH:mm:ss", Inv);
            ushort secs = ushort.Parse(p[1], Inv);
            if (secs == 0) throw new Exception("--record: seconds per point must be 1 or more");
            header = new byte[] { (byte)(start.Year % 100), (byte)start.Month, (byte)start.Day,
                (byte)start.Hour, (byte)start.Minute, (byte)start.Second, (byte)(secs & 0xFF), (byte)(secs >> 8) };

            List<double[]> rows = ReadCsv(p[2], 2);
            if (rows.Count > 3839) throw new Exception(p[2] + ": at most 3839 samples fit in a record");
            data = new byte[15360];
            for (int i = 0; i < data.Length; i++) data[i] = 0xFF;
            for (int i = 0; i < rows.Count; i++)
            {
                PutU16(data, 4 * i, rows[i][0] * 1000, p[2]);      // mV
                PutU16(data, 4 * i + 2, rows[i][1] * 10000, p[2]); // 0.1 mA
            }
        }

        static void PutU16(byte[] b, int at, double value, string file)
        {
            long v = (long)Math.Round(value);
            if (v < 0 || v > 0xFFFE) throw new Exception(file + ": value out of range (0..65.534 V, 0..6.5534 A)");
            b[at] = (byte)v;
            b[at + 1] = (byte)(v >> 8);
        }

        /// <summary>--pd FILE: a .PDStream (48 bytes a packet: 40 frame bytes, then float V and
        /// float I), or text with one 40-byte frame per line in hex.</summary>
        public static List<PdFrame> ReadPd(string path)
        {
            var frames = new List<PdFrame>();
            if (path.EndsWith(".PDStream", StringComparison.OrdinalIgnoreCase))
            {
                byte[] all = File.ReadAllBytes(path);
                if (all.Length % 48 != 0) throw new Exception(path + ": length is not a multiple of 48");
                for (int at = 0; at < all.Length; at += 48)
                {
                    var f = new PdFrame { Frame = new byte[40] };
                    Buffer.BlockCopy(all, at, f.Frame, 0, 40);
                    f.Voltage = BitConverter.ToSingle(all, at + 40);
                    f.Current = BitConverter.ToSingle(all, at + 44);
                    frames.Add(f);
                }
                return frames;
            }
            int lineNo = 0;
            foreach (string raw in File.ReadAllLines(path))
            {
                lineNo++;
                string hex = raw.Split('#')[0].Replace(" ", "").Replace("\t", "").Replace(",", "");
                if (hex.Length == 0) continue;
                if (hex.Length != 80) throw new Exception(path + ":" + lineNo + ": expected 40 bytes in hex");
                var f = new PdFrame { Frame = new byte[40] };
                for (int i = 0; i < 40; i++) f.Frame[i] = byte.Parse(hex.Substring(2 * i, 2), NumberStyles.HexNumber);
                frames.Add(f);
            }
            return frames;
        }

        /// <summary>The palette of the program's Screenshot.cs, as the colours it shows.</summary>
        public static Color[] Palette()
        {
            ushort[] table = { 0x00F8, 0x1f00, 0xE007, 0xFF07, 0x0000, 0xFFFF, 0x1FF8, 0x88FE,
                               0xEB5A, 0xE0FF, 0xEF07, 0x8EFB, 0xF2FF, 0x9F7E, 0x3FFD, 0xE0FA };
            var colors = new Color[16];
            for (int i = 0; i < 16; i++)
            {
                int c = ((table[i] & 0xFF) << 8) | (table[i] >> 8);   // stored byte-swapped
                colors[i] = Color.FromArgb((c & 0xF800) >> 8, (c & 0x07E0) >> 3, (c & 0x001F) << 3);
            }
            return colors;
        }

        /// <summary>The 8192-byte "Get Screenshot" reply: 4-bit palette indexes, two pixels a byte,
        /// high nibble first. The program mirrors both axes (buffer pixel i lands at
        /// (127 - i%128, 127 - i/128)), so image pixel (x, y) is stored at i = (127-y)*128 + 127-x.
        /// Without an image the screen is black (palette index 4).</summary>
        public static byte[] ReadScreen(string path)
        {
            var buf = new byte[8192];
            if (path == null)
            {
                for (int i = 0; i < buf.Length; i++) buf[i] = 0x44;
                return buf;
            }
            Color[] pal = Palette();
            using (var bmp = new Bitmap(path))
            {
                if (bmp.Width != 128 || bmp.Height != 128) throw new Exception(path + ": the screen image must be 128x128");
                for (int y = 0; y < 128; y++)
                    for (int x = 0; x < 128; x++)
                    {
                        Color c = bmp.GetPixel(x, y);
                        int best = 0, bestDist = int.MaxValue;
                        for (int k = 0; k < 16; k++)
                        {
                            int dr = c.R - pal[k].R, dg = c.G - pal[k].G, db = c.B - pal[k].B;
                            int d = dr * dr + dg * dg + db * db;
                            if (d < bestDist) { bestDist = d; best = k; }
                        }
                        int i = (127 - y) * 128 + (127 - x);
                        buf[i >> 1] |= (byte)((i & 1) == 0 ? best << 4 : best);
                    }
            }
            return buf;
        }
    }
}
