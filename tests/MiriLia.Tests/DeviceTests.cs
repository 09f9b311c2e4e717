using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;
using static MiriLia.Tests.AppFixture;

namespace MiriLia.Tests
{
    /// <summary>
    /// Small helpers for the device tests (DeviceTests, OnlineRecordTests).
    /// </summary>
    internal static class Dev
    {
        public static string Res(string key)
        {
            // Assertions compare against the program's own resource strings, so they hold in
            // whatever language those resources give.
            return Main.resourceManager.GetString(key);
        }

        public static bool Connected()
        {
            // Read by reflection without going through the UI thread, so WaitUntil can poll it
            // from the test thread.
            return Get<bool>("DeviceConnected");
        }

        /// <summary>The stand-in's commands after a mark taken with MeterCommands().Length, polls left out.</summary>
        public static string[] CommandsSince(int mark)
        {
            // Skip(mark) works because the log only grows. The periodic "Get Meter Data" polls
            // arrive at any time, so dropping them keeps the expected sequences exact.
            return MeterCommands().Skip(mark).Where(c => c != "Get Meter Data").ToArray();
        }

        /// <summary>The first decimal number in a label, e.g. 0.0820 in "Capacity: 0.0820Ah".</summary>
        public static double Number(string text)
        {
            // The regex needs digits on both sides of the separator, and a comma is turned into a
            // point. For example, "D+ 1,25V" gives 1.25. With no match, Value is empty and Parse
            // throws.
            return double.Parse(Regex.Match(text, @"\d+[.,]\d+").Value.Replace(',', '.'), CultureInfo.InvariantCulture);
        }

        public static void DoubleClickSlot(int row)
        {
            // Selection and the handler both run on the UI thread, as the ListView requires.
            Ui(() =>
            {
                var list = Get<ListView>("listView1");
                // Cleared first so the handler sees exactly one selected row.
                list.SelectedItems.Clear();
                list.Items[row].Selected = true;
                Invoke(Main, "listView1_DoubleClick", null, EventArgs.Empty);
            });
        }

        /// <summary>
        /// The port fails under the next command, as when the meter is pulled out mid-exchange:
        /// polling pauses as for a record transfer, then the port is closed.
        /// </summary>
        public static void FailPort()
        {
            // The flag pauses the program's polling before the port goes, so the failure falls on
            // the next command and not on a poll.
            Set("RecordTransferring", true);
            System.Threading.Thread.Sleep(500);
            Ui(() => Main.serialPort1.Close());
        }

        public static ListViewItem[] Slots()
        {
            // Copied to an array on the UI thread, so callers can enumerate the items afterwards
            // from the test thread.
            return Ui(() => Get<ListView>("listView1").Items.Cast<ListViewItem>().ToArray());
        }
    }

    /// <summary>
    /// Shares the fixture with the other "App" tests, which the orderer runs before the Firmware
    /// collection.
    /// </summary>
    [Collection("App")]
    public class DeviceTests
    {
        // RGB565 palette entries 0, 2, 1, 5 of the meter's screen: red, green, blue, white.
        private static readonly Color[] Quadrants = { Color.FromArgb(248, 0, 0), Color.FromArgb(0, 252, 0), Color.FromArgb(0, 0, 248), Color.FromArgb(248, 252, 248) };

        [Fact]
        public void ConnectsByHandshakeHintsAtAnOtherFirmwareAndLoadsTheRecordList()
        {
            // Starting from a full disconnect makes the next connection a fresh handshake with the
            // older firmware version.
            StopMeter();
            WaitUntil(() => !Dev.Connected(), 20000, "disconnect");
            // The mark is taken after the disconnect, so the command list below begins at the
            // handshake.
            int mark = MeterCommands().Length;
            try
            {
                StartMeter(DefaultOptions("--fw-version", "0.0.1"));
                // The hint box is answered first; only then is the connection awaited.
                Assert.Equal(Dev.Res("SWFWVersionMismatchHint"), AnswerMessageBox());
                WaitUntil(Dev.Connected, 20000, "connect");
                Assert.Equal("0.0.1", Get<string>("FWVersion"));
                // Handshake, version and record list come first, then start times only for the
                // filled slots 0 and 2.
                Assert.Equal(new[] { "This is control", "Get FW Version", "Get Ext Record", "Get Time Rec0", "Get Time Rec2" }, Dev.CommandsSince(mark));
                // The list always has four rows, filled or not.
                Assert.Equal(4, Dev.Slots().Length);
                WaitUntil(() => !Ui(() => Get<Form>("Waiting").Visible), 5000, "waiting form hidden");
            }
            finally
            {
                RestartMeter();
            }
            // The matching firmware connects without a hint (else RestartMeter would time out).
            Assert.Equal("1.79.0", Get<string>("FWVersion"));
        }

        [Fact]
        public void LiveReadoutShowsTheMetersReading()
        {
            try
            {
                // 20 V at 2.5 A should read as 50 W.
                RestartMeter("--voltage", "20", "--current", "2.5", "--dp", "1.25", "--dm", "0.3");
                // The first new reading takes a poll to arrive, so only the voltage is awaited;
                // the other labels come from the same reading.
                WaitUntil(() => Text("VoltageLabel") == string.Format("{0:00.000}V", 20.0), 10000, "voltage");
                Assert.Equal(string.Format("{0:0.0000}A", 2.5), Text("CurrentLabel"));
                Assert.Equal(string.Format("{0:00.000}W", 50.0), Text("PowerLabel"));
                Assert.Equal(string.Format("D+ {0:0.00}V", 1.25), Text("DPLabel"));
                Assert.Equal(string.Format("D- {0:0.00}V", 0.3), Text("DMLabel"));
            }
            finally
            {
                RestartMeter();
            }
        }

        [Fact]
        public void GetListButtonListsTheSlotsWithStartTimeOrNoData()
        {
            // Emptied first so the assertion proves the button refilled the list.
            Ui(() => Get<ListView>("listView1").Items.Clear());
            int mark = MeterCommands().Length;
            Click("GetOfflineDataList_Button_Click");
            string none = Dev.Res("ExistingRecordListViewNoData_Str");
            Assert.Equal(new[] { "1 24-05-01 12:00:00", "2 " + none, "3 24-05-02 08:30:15", "4 " + none },
                Dev.Slots().Select(i => i.Text + " " + i.SubItems[1].Text));
            Assert.Equal(new[] { "Get Ext Record", "Get Time Rec0", "Get Time Rec2" }, Dev.CommandsSince(mark));
        }

        [Fact]
        public void DoubleClickedSlotIsDownloadedIntoChartInfoAndSummary()
        {
            // Refreshes the list so the row indices match the default slots.
            Click("GetOfflineDataList_Button_Click");
            int mark = MeterCommands().Length;

            // A "no data" slot is not asked for.
            Dev.DoubleClickSlot(1);
            Assert.Empty(Dev.CommandsSince(mark));

            Dev.DoubleClickSlot(0);
            Assert.Equal(new[] { "Get Data Rec0" }, Dev.CommandsSince(mark));
            var progress = Get<ProgressForm>("progressForm");
            Assert.Equal(15360, Ui(() => progress.progressBar1.Value));
            // The progress form must be hidden once the transfer ends.
            Assert.False(Ui(() => progress.Visible));

            // Slot 1 is rec0.csv at 2 s per point; the totals leave out the last point.
            var rows = File.ReadAllLines(TempFile("rec0.csv")).Select(l => l.Split(',').Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray()).ToArray();
            // Each point lasts 2 s, that is 1/1800 h, so the sum of currents / 1800 gives Ah. For
            // rec0, the 99 currents 1.00..1.98 sum to 147.51, which gives 0.08195 Ah.
            double capacity = rows.Take(rows.Length - 1).Sum(r => r[1]) / 1800;
            // The same integration over voltage × current gives Wh.
            double energy = rows.Take(rows.Length - 1).Sum(r => r[0] * r[1]) / 1800;
            // Rounding to the CSV's 3 and 4 decimals keeps floating-point noise in the chart
            // values out of the comparison.
            Assert.Equal(rows.Select(r => r[0]), Ui(() => Main.chart.Series["电压"].Points.Select(p => Math.Round(p.YValues[0], 3)).ToArray()));
            Assert.Equal(rows.Select(r => r[1]), Ui(() => Main.chart.Series["电流"].Points.Select(p => Math.Round(p.YValues[0], 4)).ToArray()));
            Assert.Equal(string.Format(Dev.Res("RecordMetadataxSecPerPoint"), 2), Text("RecordInfoPointIntervalLabel"));
            Assert.Equal(string.Format(Dev.Res("RecordMetadataLengthxPoints"), 100), Text("RecordInfoPointNumLabel"));
            Assert.Equal(capacity, Dev.Number(Text("RecordSummaryCapacityLabel")), 6e-5);
            Assert.Equal(energy, Dev.Number(Text("RecordSummaryEnergyLabel")), 6e-5);
            // A looser tolerance, because this label is a ratio of two values that were each
            // rounded for display.
            Assert.Equal(energy / capacity, Dev.Number(Text("RecordSummaryPlatformVoltageLabel")), 6e-4);
            // 99 intervals of 2 s make 198 s, that is 00:03:18.
            Assert.Equal(string.Format(Dev.Res("RecordSummaryDataTimeLengthxDay"), 0) + "00:03:18", Text("RecordSummaryLastingTimeLabel"));

            // A port error in the transfer leaves no half-read record open, and the port free.
            Dev.FailPort();
            // Called directly on the UI thread, after the port was closed under it.
            Ui(() => Invoke(Main, "GetSelectedRecord"));
            Assert.False(Get<bool>("RecordOpen"));
            WaitForConnection();
        }

        /// <summary>
        /// Real pointer events from xdotool: Mono hands the wheel to the focused window, which the
        /// hidden progress form must not keep once the transfer is done.
        /// </summary>
        [Fact]
        public void WheelOverTheChartZoomsAfterADownload()
        {
            Click("GetOfflineDataList_Button_Click");
            // Downloading first makes the progress form exist and close before the wheel is tried.
            Dev.DoubleClickSlot(0);
            var scale = Main.chart.ChartAreas[0].AxisX.ScaleView;
            double width = Ui(() => scale.ViewMaximum - scale.ViewMinimum);
            Point at = Ui(() => Main.chart.PointToScreen(new Point(Main.chart.Width / 2, Main.chart.Height / 2)));
            // Screen coordinates of the chart's centre. In X11, button 1 is a click that gives
            // focus, and button 4 is wheel up.
            Process.Start("xdotool", "mousemove " + at.X + " " + at.Y + " sleep 0.3 click 1 sleep 0.3 click 4").WaitForExit();
            // The wheel halves the view, so a bound of three quarters of the old width passes it
            // with room to spare.
            WaitUntil(() => Ui(() => scale.ViewMaximum - scale.ViewMinimum) < width * 0.75, 5000, "wheel zoom");
            // Button 5 is wheel down, which restores the exact earlier width.
            Process.Start("xdotool", "click 5").WaitForExit();
            WaitUntil(() => Ui(() => scale.ViewMaximum - scale.ViewMinimum) == width, 5000, "wheel reset");
        }

        [Fact]
        public void ScreenshotShowsTheScreenUprightInItsColoursAndSavesAsBmp()
        {
            string png = TempFile("screen.png");
            using (var image = new Bitmap(128, 128))
            {
                // Index (y/64)*2 + x/64 picks the quadrant. For example, (70, 10) gives 0*2 + 1 =
                // 1, which is green in the top-right.
                for (int y = 0; y < 128; y++)
                    for (int x = 0; x < 128; x++)
                        image.SetPixel(x, y, Quadrants[(y / 64) * 2 + x / 64]);
                image.Save(png, ImageFormat.Png);
            }
            string bmp = TempFile("screenshot.bmp");
            // Deleted so the File.Exists wait can only see this run's save.
            File.Delete(bmp);
            try
            {
                RestartMeter("--screen", png);
                int mark = MeterCommands().Length;
                Click("ScreenshotButton_Click");
                Assert.Equal(new[] { "Get Screenshot" }, Dev.CommandsSince(mark));
                Ui(() => AssertQuadrants((Bitmap)Get<PictureBox>("ScreenshotPictureBox").Image));

                Begin("SaveSceeenShotToolStripMenuItem_Click");
                AnswerFileDialog(bmp);
                // At least 128*128*3 bytes, the 24-bit pixel data, before trying to read. The next
                // wait then retries until the file decodes.
                WaitUntil(() => File.Exists(bmp) && new FileInfo(bmp).Length >= 128 * 128 * 3, 10000, "bmp file");
                Bitmap saved = null;
                WaitUntil(() =>
                {
                    // Decoded from a memory copy so the Bitmap keeps no hold on the file.
                    try { saved = new Bitmap(new MemoryStream(File.ReadAllBytes(bmp))); return true; }
                    catch (ArgumentException) { return false; }
                }, 5000, "readable bmp");
                // The file must really be BMP, not just carry the .bmp extension.
                Assert.Equal(ImageFormat.Bmp.Guid, saved.RawFormat.Guid);
                AssertQuadrants(saved);

                // A failed command gives the port back.
                Dev.FailPort();
                // The screenshot command now fails; the port must still come back.
                Click("ScreenshotButton_Click");
                WaitForConnection();
            }
            finally
            {
                RestartMeter();
            }
        }

        private static void AssertQuadrants(Bitmap image)
        {
            // Three points per quadrant, each offset by q%2*64 and q/2*64, stay clear of the
            // quadrant borders.
            Assert.Equal(new Size(128, 128), image.Size);
            for (int q = 0; q < 4; q++)
                foreach (var p in new[] { new Point(2, 2), new Point(61, 61), new Point(30, 40) })
                    Assert.Equal(Quadrants[q].ToArgb(), image.GetPixel(p.X + q % 2 * 64, p.Y + q / 2 * 64).ToArgb());
        }

        /// <summary>An uncompressed bottom-up BMP with a 40-byte info header and 256 colours (colours-used 0).</summary>
        private static byte[] Bmp8(int width, int height)
        {
            // Pixel rows are written without padding, so only widths that are multiples of 4, such
            // as 64 and 128, give a valid file.
            var ms = new MemoryStream();
            var w = new BinaryWriter(ms);
            int pixels = width * height;
            // File size and pixel offset count the 54 header bytes plus the 1024-byte palette. A
            // positive height makes the image bottom-up.
            w.Write((byte)'B'); w.Write((byte)'M'); w.Write(54 + 1024 + pixels); w.Write(0); w.Write(54 + 1024);
            w.Write(40); w.Write(width); w.Write(height); w.Write((short)1); w.Write((short)8);
            w.Write(0); w.Write(pixels); w.Write(2835); w.Write(2835); w.Write(0); w.Write(0);
            // Each of the 256 palette entries takes four bytes, in blue, green, red, reserved
            // order.
            for (int i = 0; i < 256; i++)
                w.Write(new byte[] { (byte)i, (byte)(255 - i), (byte)(i * 7), 0 });
            for (int i = 0; i < pixels; i++)
                w.Write((byte)(i % width / 8 + 16 * (i / width / 7)));
            return ms.ToArray();
        }

        [Fact]
        public void CustomLogoIsCheckedWrittenWithStartupTimeRebootedAndDisabled()
        {
            // The 64×64 file has the wrong size and the 24-bit file has no 256-colour palette, so
            // both are refused; the 128×112 8-bit file is accepted.
            string small = TempFile("logo-small.bmp"), rgb = TempFile("logo-rgb.bmp"), good = TempFile("logo.bmp");
            File.WriteAllBytes(small, Bmp8(64, 64));
            using (var b = new Bitmap(128, 112, PixelFormat.Format24bppRgb))
                b.Save(rgb, ImageFormat.Bmp);
            byte[] logo = Bmp8(128, 112);
            File.WriteAllBytes(good, logo);
            File.Delete(TempFile("logo.bin"));
            File.Delete(TempFile("startup.txt"));

            Begin("CustomizeLogoToolStripMenuItem_Click");
            var form = WaitForForm<CustomizeLogoForm>();
            try
            {
                foreach (string refused in new[] { small, rgb })
                {
                    BeginOn(form, "LoadImageButton_Click");
                    AnswerFileDialog(refused);
                    Assert.Equal("Resolution mismatches or the image is not in 256 color format", AnswerMessageBox());
                    // A refused image must leave the form's BitMap null.
                    WaitUntil(() => form.Invoke((Func<object>)(() => Member(form, "BitMap"))) == null, 5000, "image dropped");
                }
                BeginOn(form, "LoadImageButton_Click");
                AnswerFileDialog(good);
                WaitUntil(() => form.Invoke((Func<object>)(() => ((PictureBox)Member(form, "pictureBox1")).Image)) != null, 5000, "logo shown");

                form.Invoke((Action)(() => ((TextBox)Member(form, "StartupTimeTextBox")).Text = "1500"));
                int mark = MeterCommands().Length;
                BeginOn(form, "WriteImageButton_Click");
                Assert.Equal(Dev.Res("OperationSuccess"), AnswerMessageBox());
                // "Reboot" takes the meter away for 2 s; the program finds it again.
                WaitUntil(() => !Dev.Connected(), 10000, "reboot");
                WaitUntil(Dev.Connected, 30000, "reconnect");
                // Take(3), because the reconnect after the reboot logs its handshake commands
                // after these three.
                Assert.Equal(new[] { "Write Logo", "Enable CustomLogo", "Reboot" }, Dev.CommandsSince(mark).Take(3));
                Assert.Equal(logo.Skip(54).ToArray(), File.ReadAllBytes(TempFile("logo.bin")));
                Assert.Equal("1500", File.ReadAllText(TempFile("startup.txt")).Trim());

                mark = MeterCommands().Length;
                BeginOn(form, "DisableCustomImageButton_Click");
                Assert.Equal(Dev.Res("OperationSuccess"), AnswerMessageBox());
                Assert.Equal(new[] { "Disable CustomLogo" }, Dev.CommandsSince(mark));

                // A port error in either gives the port back.
                foreach (string handler in new[] { "DisableCustomImageButton_Click", "WriteImageButton_Click" })
                {
                    Dev.FailPort();
                    // Run on the form's thread and awaited; afterwards, only the return of the
                    // connection is checked.
                    form.Invoke((Action)(() => Invoke(form, handler, null, EventArgs.Empty)));
                    WaitForConnection();
                }
            }
            finally
            {
                // Closed in finally so no later test finds the form still open.
                form.Invoke((Action)form.Close);
            }
        }

        [Fact]
        public void AppliedThemeIsWrittenInChunksAndItsCrcAccepted()
        {
            string current = Path.Combine(Environment.CurrentDirectory, "res", "Theme", "Current.Theme");
            // Recorded so the theme file is deleted afterwards only if this test created it.
            bool existed = File.Exists(current);
            File.Delete(TempFile("theme.bin"));
            Begin("CustomizeHomeScreenThemeToolStripMenuItem_Click");
            var form = WaitForForm<HomeScreenColorCustomForm>();
            try
            {
                int colour = (int)form.Invoke((Func<int>)(() =>
                {
                    var box = (ComboBox)Member(form, "Screen1VoltageComboBox");
                    // Moves three colours on, wrapping within 16, so 14 becomes 1. The new index
                    // is returned and must be the first byte sent.
                    return box.SelectedIndex = (box.SelectedIndex + 3) % 16;
                }));
                int mark = MeterCommands().Length;
                BeginOn(form, "ApplyButton_Click");
                Assert.Equal(Dev.Res("OperationSuccess"), AnswerMessageBox());
                // Custom theme off, then the write, then custom theme on.
                Assert.Equal(new[] { "CustomTheme 0", "Write Theme", "CustomTheme 1" }, Dev.CommandsSince(mark));
                byte[] sent = File.ReadAllBytes(TempFile("theme.bin"));
                Assert.Equal(File.ReadAllBytes(current), sent);
                Assert.Equal(colour, sent[0]);

                // A port error gives the port back.
                Dev.FailPort();
                form.Invoke((Action)(() => Invoke(form, "ApplyButton_Click", null, EventArgs.Empty)));
                WaitForConnection();
            }
            finally
            {
                form.Invoke((Action)form.Close);
                if (!existed)
                    File.Delete(current);
            }
        }

        [Fact]
        public void DriverInstallStartsTheInstallerOrShowsAnErrorWhenItIsMissing()
        {
            // The test expects to start with no driver folder in the current directory.
            Assert.False(Directory.Exists("driver"));
            Begin("安装驱动程序ToolStripMenuItem_Click");
            Assert.Equal(Dev.Res("ErrorOccurredDuringRunningDriverInstaller"), AnswerMessageBox());

            // The installers come from the program's build output.
            string built = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../src/bin/Debug/net48/driver");
            string exe = Environment.Is64BitOperatingSystem ? "amd64.exe" : "x86.exe";
            Directory.CreateDirectory("driver");
            Process installer = null;
            try
            {
                File.Copy(Path.Combine(built, exe), Path.Combine("driver", exe));
                int[] before = Process.GetProcesses().Select(p => p.Id).ToArray();
                Begin("安装驱动程序ToolStripMenuItem_Click");
                // Forward slashes, because Installer turns the command line's backslashes into
                // slashes before comparing.
                string path = Environment.CurrentDirectory + "/driver/" + exe;
                // The wait ends when the installer process appears or when an error box opens
                // instead.
                WaitUntil(() => (installer = Installer(path, before)) != null || BoxOpen(), 10000, "installer process");
                if (installer == null)
                    Assert.True(false, "installer not started: " + AnswerMessageBox());
            }
            finally
            {
                // Killed and the folder removed, so no installer and no copied files outlive the
                // test.
                if (installer != null)
                    installer.Kill();
                Directory.Delete("driver", true);
            }
        }

        private static bool BoxOpen()
        {
            try
            {
                // OpenForms can change while it is enumerated; that round then counts as no box.
                return Application.OpenForms.Cast<Form>().Any(f => f.Visible && f.GetType().Name == "MessageBoxForm");
            }
            catch (InvalidOperationException)
            {
                return false;
            }
        }

        /// <summary>A new process whose command line names the installer (mono runs it by the
        /// program's path, backslashes and all).</summary>
        private static Process Installer(string path, int[] before)
        {
            // Only processes that were not there before the click are considered.
            foreach (var p in Process.GetProcesses().Where(p => !before.Contains(p.Id)))
            {
                try
                {
                    // /proc/<pid>/cmdline holds the arguments separated by NUL bytes, and a
                    // substring match finds the path among them. A process that ends between the
                    // listing and the read throws IOException and is skipped.
                    if (File.ReadAllText("/proc/" + p.Id + "/cmdline").Replace('\\', '/').Contains(path))
                        return p;
                }
                catch (IOException)
                {
                }
            }
            return null;
        }

        [Fact]
        public void UnpluggedMeterClosesThePortClearsTheListAndIsFoundAgain()
        {
            bool stopped = true;
            try
            {
                StopMeter();
                WaitUntil(() => !Dev.Connected(), 10000, "disconnect");
                WaitUntil(() => Ui(() => Get<Form>("Waiting").Visible), 5000, "waiting form");
                var port = Get<SerialPort>("serialPort1");
                // While scanning, the program may hold another port open, so only this port name
                // counts.
                Assert.False(port.IsOpen && port.PortName == Port);
                Assert.Empty(Dev.Slots());
                // Both buttons stay disabled while no meter is connected.
                Assert.False(Ui(() => Get<Button>("GetOfflineDataList_Button").Enabled || Get<Button>("StartRecordButton").Enabled));

                int mark = MeterCommands().Length;
                StartMeter();
                stopped = false;
                WaitUntil(Dev.Connected, 30000, "reconnect");
                // The first command after the reconnect is the handshake.
                Assert.Equal("This is control", Dev.CommandsSince(mark).First());
                Assert.Equal(4, Dev.Slots().Length);
                WaitUntil(() => !Ui(() => Get<Form>("Waiting").Visible), 5000, "waiting form hidden");
            }
            finally
            {
                if (stopped)
                    RestartMeter();
            }
        }
    }
}
