using System;
using System.IO;
using System.Windows.Forms;
using Xunit;
using static MiriLia.Tests.AppFixture;

namespace MiriLia.Tests
{
    [Collection("App")]
    public class RecordFileTests
    {
        /// <summary>
        /// A .DrabetorRecord: 15360 sample bytes (mV, 0.1 mA little-endian, FF FF FF FF end), then
        /// the 8-byte header.
        /// </summary>
        private string WriteRecordFile(string name, ushort[] millivolts, ushort[] tenthMilliamps, ushort secondsPerPoint)
        {
            var bytes = new byte[15368];
            for (int i = 0; i < bytes.Length - 8; i++)
                bytes[i] = 0xFF;
            for (int i = 0; i < millivolts.Length; i++)
            {
                BitConverter.GetBytes(millivolts[i]).CopyTo(bytes, i * 4);
                BitConverter.GetBytes(tenthMilliamps[i]).CopyTo(bytes, i * 4 + 2);
            }
            new byte[] { 24, 5, 1, 12, 0, 0 }.CopyTo(bytes, 15360);
            BitConverter.GetBytes(secondsPerPoint).CopyTo(bytes, 15366);
            string path = TempFile(name);
            File.WriteAllBytes(path, bytes);
            return path;
        }

        [Fact]
        public void OpenRecordShowsChartAndSummary()
        {
            // Three points of 5 V at 1 A, 2 s apart: the totals leave out the last point.
            string path = WriteRecordFile("open.DrabetorRecord", new ushort[] { 5000, 5000, 5000 }, new ushort[] { 10000, 10000, 10000 }, 2);
            Begin("打开离线数据文件ToolStripMenuItem_Click");
            AnswerFileDialog(path);
            WaitUntil(() => Ui(() => Get<Label>("RecordInfoPointNumLabel").Text).Contains("3"), 10000, "record");
            Assert.Equal(3, Ui(() => Main.chart.Series["电压"].Points.Count));
            Assert.Contains("0.0011", Ui(() => Get<Label>("RecordSummaryCapacityLabel").Text));
            Assert.Contains("0.0056", Ui(() => Get<Label>("RecordSummaryEnergyLabel").Text));
            Assert.Contains("00:00:04", Ui(() => Get<Label>("RecordSummaryLastingTimeLabel").Text));
        }
    }
}
