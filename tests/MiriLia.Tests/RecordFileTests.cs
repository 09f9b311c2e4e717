using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static MiriLia.Tests.AppFixture;

namespace MiriLia.Tests
{
    /// <summary>
    /// Record files and the dialog steps the record, chart and export tests share.
    /// </summary>
    internal static class Records
    {
        /// <summary>
        /// A .DrabetorRecord: 15360 sample bytes (mV, 0.1 mA little-endian, FF FF FF FF end), then
        /// the 8-byte header.
        /// </summary>
        public static string WriteOffline(string name, ushort[] millivolts, ushort[] tenthMilliamps, ushort secondsPerPoint)
        {
            var bytes = Enumerable.Repeat((byte)0xFF, 15368).ToArray();
            for (int i = 0; i < millivolts.Length; i++)
            {
                BitConverter.GetBytes(millivolts[i]).CopyTo(bytes, i * 4);
                BitConverter.GetBytes(tenthMilliamps[i]).CopyTo(bytes, i * 4 + 2);
            }
            new byte[] { 24, 5, 1, 12, 0, 0 }.CopyTo(bytes, 15360);
            BitConverter.GetBytes(secondsPerPoint).CopyTo(bytes, 15366);
            File.WriteAllBytes(TempFile(name), bytes);
            return TempFile(name);
        }

        /// <summary>
        /// A .DrabetorRecordOL: floats V, A, Ah, Wh per point, then FF FF FF FF.
        /// </summary>
        public static string WriteOnline(string name, params float[][] points)
        {
            var bytes = points.SelectMany(p => p.SelectMany(BitConverter.GetBytes)).Concat(new byte[] { 0xFF, 0xFF, 0xFF, 0xFF });
            File.WriteAllBytes(TempFile(name), bytes.ToArray());
            return TempFile(name);
        }

        /// <summary>
        /// Four points 2 s apart: 5.0/5.1/5.2/5.3 V at 1/2/3/4 A.
        /// </summary>
        public static string Ramp()
        {
            return WriteOffline("ramp.DrabetorRecord", new ushort[] { 5000, 5100, 5200, 5300 }, new ushort[] { 10000, 20000, 30000, 40000 }, 2);
        }

        /// <summary>
        /// Three points, 1 s apart: 5.0/5.1/5.2 V at 1/2/3 A, 0/0.5/1.5 Ah, 0/2.5/7.6 Wh.
        /// </summary>
        public static string Online()
        {
            return WriteOnline("online.DrabetorRecordOL", new[] { 5.0f, 1f, 0f, 0f }, new[] { 5.1f, 2f, 0.5f, 2.5f }, new[] { 5.2f, 3f, 1.5f, 7.6f });
        }

        /// <summary>
        /// Record > Open with the file, waiting until the record info shows it.
        /// </summary>
        public static void Open(string path)
        {
            Ui(() => Get<Label>("RecordInfoPointNumLabel").Text = "");
            Begin("打开离线数据文件ToolStripMenuItem_Click");
            AnswerFileDialog(path);
            WaitUntil(() => Text("RecordInfoPointNumLabel") != "", 10000, "record");
        }

        /// <summary>
        /// Clicks a handler that asks for a file to save, answers with path and waits until the
        /// handler has returned.
        /// </summary>
        public static void SaveVia(string handler, string path)
        {
            File.Delete(path);
            Begin(handler);
            AnswerFileDialog(path);
            WaitUntil(() => File.Exists(path), 20000, path);
            // The handler writes without pumping messages, so this runs after it has returned.
            Ui(() => { });
        }

        public static T Find<T>(Control form, string name) where T : Control
        {
            return Controls(form).OfType<T>().First(c => c.Name == name);
        }

        public static Form[] Boxes()
        {
            return Ui(() => Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.GetType().Name == "MessageBoxForm").ToArray());
        }

        public static void CloseBoxes()
        {
            foreach (var box in Boxes())
                box.Invoke((Action)box.Close);
        }
    }

    [Collection("App")]
    public class RecordFileTests
    {
        [Fact]
        public void OpenRecordShowsChartAndSummary()
        {
            // Three points of 5 V at 1 A, 2 s apart: the totals leave out the last point.
            Records.Open(Records.WriteOffline("open.DrabetorRecord", new ushort[] { 5000, 5000, 5000 }, new ushort[] { 10000, 10000, 10000 }, 2));
            Assert.Equal("Length: 3 points", Text("RecordInfoPointNumLabel"));
            Assert.Equal(3, Ui(() => Main.chart.Series["电压"].Points.Count));
            Assert.Equal("Capacity: 0.0011Ah", Text("RecordSummaryCapacityLabel"));
            Assert.Equal("Energy: 0.0056Wh", Text("RecordSummaryEnergyLabel"));
            Assert.Equal("Average voltage: 5.000V", Text("RecordSummaryPlatformVoltageLabel"));
            Assert.Equal("Duration: 0 d 00:00:04", Text("RecordSummaryLastingTimeLabel"));
        }

        [Fact]
        public void OpenOnlineRecordShowsChartAndSummary()
        {
            Records.Open(Records.Online());
            Assert.True(Get<bool>("IsChartPrintedByOnlineRecord"));
            Assert.Equal(new[] { 5.0, 5.1, 5.2 }, Ui(() => Main.chart.Series["电压"].Points.Select(p => Math.Round(p.YValues[0], 4)).ToArray()));
            Assert.Equal(new[] { 1.0, 2.0, 3.0 }, Ui(() => Main.chart.Series["电流"].Points.Select(p => Math.Round(p.YValues[0], 4)).ToArray()));
            Assert.Equal("Length: 3 points", Text("RecordInfoPointNumLabel"));
            Assert.Equal("Interval: 1 s/point", Text("RecordInfoPointIntervalLabel"));
            Assert.Equal("Capacity: 1.5000Ah", Text("RecordSummaryCapacityLabel"));
            Assert.Equal("Energy: 7.6000Wh", Text("RecordSummaryEnergyLabel"));
            Assert.Equal("Average voltage: 5.067V", Text("RecordSummaryPlatformVoltageLabel"));
            Assert.Equal("Duration: 0 d 00:00:02", Text("RecordSummaryLastingTimeLabel"));

            // A sample cut short by the end of the file is left out.
            string cut = TempFile("cut.DrabetorRecordOL");
            File.WriteAllBytes(cut, File.ReadAllBytes(Records.Online()).Take(3 * 16).Concat(new byte[] { 1, 2, 3, 4, 5, 6 }).ToArray());
            Records.Open(cut);
            Assert.Equal("Length: 3 points", Text("RecordInfoPointNumLabel"));
        }

        [Fact]
        public void SaveAsWritesTheOpenRecord()
        {
            // Offline: the 15360 sample bytes and the 8-byte header, as read.
            string offline = Records.Ramp();
            Records.Open(offline);
            string saved = TempFile("saved.DrabetorRecord");
            Records.SaveVia("另存为ToolStripMenuItem_Click", saved);
            Assert.Equal(File.ReadAllBytes(offline), File.ReadAllBytes(saved));

            // Online: 16 bytes per point, then FF FF FF FF.
            string online = Records.Online();
            Records.Open(online);
            saved = TempFile("saved.DrabetorRecordOL");
            Records.SaveVia("另存为ToolStripMenuItem_Click", saved);
            Assert.Equal(3 * 16 + 4, new FileInfo(saved).Length);
            Assert.Equal(File.ReadAllBytes(online), File.ReadAllBytes(saved));
        }

        [Fact]
        public void SaveAndExportNeedAnOpenRecord()
        {
            bool open = Get<bool>("RecordOpen");
            Set("RecordOpen", false);
            try
            {
                foreach (var handler in new[] { "另存为ToolStripMenuItem_Click", "ExportAsCSVToolStripMenuItem_Click", "ExportAsImageToolStripMenuItem_Click" })
                {
                    Begin(handler);
                    Assert.Equal("No record is open. Please load or open a record first.", AnswerMessageBox());
                }
                Ui(() => { });
                Assert.DoesNotContain(Ui(() => Application.OpenForms.Cast<Form>().ToArray()), f => f.Visible && (f is ExportAsImageForm || f.GetType().Name == "DialogForm"));
            }
            finally
            {
                Set("RecordOpen", open);
            }
        }

        /// <summary>
        /// ShowCurrentChart: only both words at FFFF end the record; axes rounded out to 0.1; time
        /// labels and the summary's day split past one day.
        /// </summary>
        [Fact]
        public void RecordDecodingRules()
        {
            // A current word of FFFF alone is a reading (6.5535 A), not the end.
            Records.Open(Records.WriteOffline("rules.DrabetorRecord", new ushort[] { 4930, 5170, 5000 }, new ushort[] { 12300, 0xFFFF, 15000 }, 43200));
            Assert.Equal("Length: 3 points", Text("RecordInfoPointNumLabel"));
            Ui(() =>
            {
                var area = Main.chart.ChartAreas[0];
                Assert.Equal(4.9, area.AxisY.Minimum, 6);
                Assert.Equal(5.2, area.AxisY.Maximum, 6);
                Assert.Equal(0.06, area.AxisY.Interval, 6);
                Assert.Equal(1.2, area.AxisY2.Minimum, 6);
                Assert.Equal(6.6, area.AxisY2.Maximum, 6);
                // Three points 43200 s apart: exactly one day still shows the time of day.
                Assert.Equal("HH:mm:ss", area.AxisX.LabelStyle.Format);
            });
            Assert.Equal("Duration: 1 d 00:00:00", Text("RecordSummaryLastingTimeLabel"));

            Records.Open(Records.WriteOffline("days.DrabetorRecord", new ushort[] { 5000, 5000, 5000 }, new ushort[] { 10000, 10000, 10000 }, 50000));
            Assert.Equal("dd HH:mm", Ui(() => Main.chart.ChartAreas[0].AxisX.LabelStyle.Format));
            Assert.Equal("Duration: 1 d 03:46:40", Text("RecordSummaryLastingTimeLabel"));

            // A full record has no end marker: the energy curve has all 3840 points.
            var full = Enumerable.Repeat((ushort)5000, 3840).ToArray();
            Records.Open(Records.WriteOffline("full.DrabetorRecord", full, full, 1));
            Assert.Equal(3840, Ui(() => Main.chart.Series["能量占比"].Points.Count));
        }
    }
}
