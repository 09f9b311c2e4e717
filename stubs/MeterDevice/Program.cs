// MeterDevice: a plain stand-in for the USB power meter, for running and testing the program on
// Linux under Mono. It is a test helper and NOT part of the program.
//
// It makes a raw pseudo-terminal, links its slave at a serial-port name that
// SerialPort.GetPortNames lists under Mono (default /dev/ttyACM0), and answers the program's
// commands there from data given on the command line. Nothing is built in: without options the
// reading is all zeros, no record slot is filled, no PD frame is streamed and the screen is black.
// It prints "ready PORT" when the port can be opened, and removes the link on Ctrl-C, SIGTERM or
// SIGHUP (a link left by a killed run is replaced at the next start).
//
// The program's mono must preload libptymodem.so (built beside this exe from ptymodem.c), or
// Mono's SerialPort.Open fails on any pseudo-terminal.
//
// The options are in Help below (also printed by --help).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using Mono.Unix;
using Mono.Unix.Native;

namespace MeterDevice
{
    class Options
    {
        public const string Help = @"usage: mono MeterDevice.exe [options]
Plays the meter on a pseudo-terminal linked at a serial-port name (test stand-in, not the program).

  --port PATH          link name for the port (default /dev/ttyACM0; the program only sees
                       /dev/ttyS*, /dev/ttyUSB* and /dev/ttyACM*)
  --fw-version X       answer to ""Get FW Version"" is ""V"" + X (default 1.79.0, the program's
                       version; any other value makes the program show its mismatch hint)
  --voltage V          live reading: volts (default 0)
  --current A          live reading: amperes (default 0); power is V x I
  --dp V, --dm V       live reading: D+ and D- volts (default 0)
  --live FILE.csv      rows ""voltage,current"" stepped through once per second from the first
                       ""Get Meter Data"", the last row held (overrides --voltage/--current)
  --record N=YYYY-MM-DDTHH:MM:SS,SECONDS,FILE.csv
                       fill record slot N (0..3): start time, seconds per point, rows
                       ""voltage_V,current_A"" (at most 3839); repeat for more slots
  --pd FILE            PD frames to stream in PD listen: a .PDStream as the program saves it
                       (48 bytes a packet: 40 frame bytes, float V, float I), or text with one
                       40-byte frame per line in hex ('#' starts a comment)
  --pd-loop            repeat the PD frames forever (default: send them once)
  --cc 1|2             CC line reported on entering PD listen (default 1)
  --screen FILE        128x128 image (png, bmp, ...) for ""Get Screenshot"", each pixel mapped to
                       the nearest of the 16 screen colours (default: black)
  --out DIR            write there what the program sent: commands.log (one line per command,
                       '#' lines are notes), logo.bin (15360 bytes), startup.txt (ms),
                       theme.bin (2048 bytes); without --out nothing is written
  --help               this text

PD listen: after ""Enter PD Listen"" -> ""Entered"", Roger -> ""CC1""/""CC2"", Roger, it sends a
40-byte frame every 30 ms: a bus-info frame (FF FF + the reading) before each PD frame; after the
last one (without --pd-loop) a bus-info frame every 500 ms. ""Exit PD Listen"" stops the stream
and 100 ms later sends ""Exited"".
""Reboot"" takes the port away (link removed, open handles get I/O errors) for 2 s, then it comes
back. ""Enter Boot"" takes it away for good and the stand-in exits (status 0).
Stdout: ""ready PORT"" when the port is there, ""gone PORT (why)"" when it goes away.
Run the program with LD_PRELOAD=<this folder>/libptymodem.so: without it Mono's SerialPort.Open
fails on the pseudo-terminal (""Inappropriate ioctl for device""; see ptymodem.c).";

        public string Port = "/dev/ttyACM0", FwVersion = "1.79.0", Out;
        public float Voltage, Current, DP, DM;
        public List<double[]> Live;
        public byte[][] RecordHeader = new byte[4][], RecordData = new byte[4][];
        public List<PdFrame> PdFrames = new List<PdFrame>();
        public bool PdLoop;
        public int Cc = 1;
        public byte[] Screen;

        static readonly string[] ValueOptions = { "--port", "--fw-version", "--voltage", "--current",
            "--dp", "--dm", "--live", "--record", "--pd", "--cc", "--screen", "--out" };

        public static Options Parse(string[] args)
        {
            var o = new Options();
            string screen = null;
            for (int i = 0; i < args.Length; i++)
            {
                string a = args[i], v = null;
                int eq = a.IndexOf('=');
                if (a.StartsWith("--") && eq > 0) { v = a.Substring(eq + 1); a = a.Substring(0, eq); }
                if (a == "--help" || a == "-h") { Console.WriteLine(Help); Environment.Exit(0); }
                if (a == "--pd-loop") { o.PdLoop = true; continue; }
                if (Array.IndexOf(ValueOptions, a) < 0) throw new Exception("unknown option " + a + " (see --help)");
                if (v == null)
                {
                    if (i + 1 >= args.Length) throw new Exception(a + " needs a value (see --help)");
                    v = args[++i];
                }
                switch (a)
                {
                    case "--port": o.Port = v; break;
                    case "--fw-version": o.FwVersion = v; break;
                    case "--voltage": o.Voltage = Num(a, v); break;
                    case "--current": o.Current = Num(a, v); break;
                    case "--dp": o.DP = Num(a, v); break;
                    case "--dm": o.DM = Num(a, v); break;
                    case "--live": o.Live = Inputs.ReadCsv(v, 2); break;
                    case "--record":
                        int slot; byte[] h, d;
                        Inputs.ReadRecord(v, out slot, out h, out d);
                        o.RecordHeader[slot] = h; o.RecordData[slot] = d;
                        break;
                    case "--pd": o.PdFrames = Inputs.ReadPd(v); break;
                    case "--cc":
                        if (v != "1" && v != "2") throw new Exception("--cc wants 1 or 2");
                        o.Cc = int.Parse(v);
                        break;
                    case "--screen": screen = v; break;
                    case "--out": o.Out = v; break;
                }
            }
            o.Screen = Inputs.ReadScreen(screen);
            return o;
        }

        static float Num(string name, string v)
        {
            float f;
            if (!float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out f))
                throw new Exception(name + " wants a number, got " + v);
            return f;
        }
    }

    static class Program
    {
        const int RebootMs = 2000;

        static int Main(string[] args)
        {
            Options o;
            try { o = Options.Parse(args); }
            catch (Exception e) { Console.Error.WriteLine("MeterDevice: " + e.Message); return 2; }

            var signals = new[] { new UnixSignal(Signum.SIGINT), new UnixSignal(Signum.SIGTERM), new UnixSignal(Signum.SIGHUP) };
            Func<bool> stopRequested = () => Array.Exists(signals, s => s.IsSet);
            var clock = Stopwatch.StartNew();
            var meter = new Meter(o);
            Pty pty = null;
            meter.Send = b => pty.Send(b);
            meter.DropPending = () => pty.DropPending();
            try
            {
                pty = Up(o.Port);
                while (!stopRequested())
                {
                    byte[] got = pty.Poll(5);
                    meter.Feed(got, clock.ElapsedMilliseconds);
                    meter.Tick(clock.ElapsedMilliseconds);
                    if (meter.Leave == null) continue;

                    pty.Dispose();
                    pty = null;
                    Say("gone " + o.Port + " (" + meter.Leave + ")");
                    if (meter.Leave == "Enter Boot") return 0;   // it would come back as a drive
                    for (int t = 0; t < RebootMs / 50 && !stopRequested(); t++) Thread.Sleep(50);
                    if (stopRequested()) break;
                    meter.Reset();
                    pty = Up(o.Port);
                }
                return 0;
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("MeterDevice: " + e.Message);
                return 1;
            }
            finally
            {
                if (pty != null) pty.Dispose();
            }
        }

        static Pty Up(string port)
        {
            var pty = new Pty(port);
            Say("ready " + port);
            return pty;
        }

        static void Say(string line)
        {
            try { Console.WriteLine(line); Console.Out.Flush(); }
            catch (Exception) { }   // nobody reads stdout any more; keep playing the meter
        }
    }
}
