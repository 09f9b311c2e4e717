/*
 * Drives the main form's online record feature end to end. Each test fills four settings boxes,
 * presses the record button, then polls the running flag, the status label, the record's sample
 * count and the main chart. The constructor copies the boxes, and Dispose stops any record still
 * running before writing the copies back, so each test leaves the settings it found. The first
 * test replays a scripted current profile through RestartMeter and restores the meter in finally;
 * the others start records on the meter's usual reading.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using static MiriLia.Tests.AppFixture;

namespace MiriLia.Tests
{
    /// <summary>
    /// Sharing the "App" collection keeps these tests from running in parallel with the other
    /// classes in that collection.
    /// </summary>
    [Collection("App")]
    public class OnlineRecordTests : IDisposable
    {
        /// <summary>
        /// Index i ties a box to the i-th argument of Settings and to saved[i], so reordering this
        /// array moves values into other boxes.
        /// </summary>
        private static readonly string[] Fields = { "StartCurrentTextBox", "StopCurrentTextBox", "TimeoutStopTextBox", "LowCurrentCuttOffDelayTextBox" };
        private readonly string[] saved;

        public OnlineRecordTests()
        {
            saved = Fields.Select(Text).ToArray();
        }

        public void Dispose()
        {
            // The record button toggles, so it is pressed only while a record runs; otherwise
            // cleanup would start a new record.
            if (Running())
                Click("StartRecordButton_Click");
            Ui(() =>
            {
                for (int i = 0; i < Fields.Length; i++)
                    Get<TextBox>(Fields[i]).Text = saved[i];
            });
        }

        private static bool Running()
        {
            return Get<bool>("OnlineRecordRunning");
        }

        private static string Status(string key)
        {
            return Dev.Res("OnlineRecordStatus" + key);
        }

        /// <summary>Start and stop current (mA), timeout (h), low-current delay (samples).</summary>
        private static void Settings(params string[] values)
        {
            // values needs at least four entries, in Fields order. The text goes in unchecked, so
            // a value like "x" reaches the form's own validation.
            Ui(() =>
            {
                for (int i = 0; i < Fields.Length; i++)
                    Get<TextBox>(Fields[i]).Text = values[i];
            });
        }

        /// <summary>Waits until the start button is usable and the polled reading fits, as a user would.</summary>
        private static void Ready(Func<float, bool> reading)
        {
            // Readings are in amperes while Settings takes milliamperes, so Ready(i => i < 0.5f)
            // matches a 500 mA start current. The button and the reading are polled together for
            // up to 10 s.
            WaitUntil(() => Ui(() => Get<Button>("StartRecordButton").Enabled) && reading(Main.USBMeterData.Current), 10000, "ready to record");
        }

        private static int Samples()
        {
            return ((System.Collections.ICollection)Member(Get<object>("onlineRecord"), "DataPoints")).Count;
        }

        private static double[] Currents()
        {
            return Ui(() => Main.chart.Series["电流"].Points.Select(p => p.YValues[0]).ToArray());
        }

        [Fact]
        public void RecordWaitsForTheStartCurrentAndStopsAtTheDelayPlusFirstLowSample()
        {
            // 0.3 A for 4 s, 1 A for 3 s, then 0.02 A; start at 500 mA, stop below 100 mA after 2 low samples.
            string csv = TempFile("live.csv");
            File.WriteAllLines(csv, new[] { "5,0.3", "5,0.3", "5,0.3", "5,0.3", "5,1", "5,1", "5,1", "5,0.02" });
            try
            {
                RestartMeter("--live", csv);
                // A reading under 0.5 A means the record is started during the 0.3 A rows, so its
                // waiting state can be observed.
                Ready(i => i < 0.5f);
                Settings("500", "100", "1", "2");
                Click("StartRecordButton_Click");
                Assert.Equal(Dev.Res("StopRecordButtonText"), Text("StartRecordButton"));
                // While the reading stays below the start current the record waits, empty.
                int waited = 0;
                // Status and count are read before the current check: if the reading is still
                // under 0.5 A afterwards, it was under when they were read. The waiting assertions
                // therefore only run for a moment known to be low. The loop stops at the first
                // high reading or after 8 s.
                for (var until = DateTime.Now.AddSeconds(8); DateTime.Now < until; waited++)
                {
                    string status = Text("OnlineRecordStatusLabel");
                    int samples = Samples();
                    if (Main.USBMeterData.Current >= 0.5f)
                        break;
                    Assert.Equal(Status("Waiting"), status);
                    Assert.Equal(0, samples);
                    Thread.Sleep(50);
                }
                Assert.True(waited > 0);

                WaitUntil(() => Text("OnlineRecordStatusLabel") == Status("Running"), 5000, "start current");
                // The chart follows the record while it runs.
                WaitUntil(() => Currents().Length >= 2, 5000, "live chart");
                Assert.True(Running());
                WaitUntil(() => !Running(), 10000, "stop on low current");

                // One snapshot serves every check below. For example, with points 1, 1, 1, 0.02,
                // 0.02 the skip leaves the two 0.02 values. The capacity label must then be (1 + 1
                // + 1 + 0.02) / 3600 ≈ 0.000839, with the last point excluded; amp-seconds over
                // 3600 give amp-hours for one-second samples.
                double[] currents = Currents();
                // Nothing before the start current; two low samples, the third stops.
                Assert.Equal(1, currents[0], 3);
                Assert.Equal(new[] { 0.02, 0.02 }, currents.Skip(currents.Count(c => c > 0.5)).Select(c => Math.Round(c, 3)));
                Assert.Equal(Status("Stopped"), Text("OnlineRecordStatusLabel"));
                Assert.Equal(Dev.Res("StartRecordButtonText"), Text("StartRecordButton"));
                // The summary shows the last sample's totals, which cover the samples before it.
                Assert.Equal(currents.Take(currents.Length - 1).Sum() / 3600, Dev.Number(Text("RecordSummaryCapacityLabel")), 6e-5);
                Assert.Equal(string.Format(Dev.Res("RecordMetadataLengthxPoints"), currents.Length), Text("RecordInfoPointNumLabel"));
            }
            finally
            {
                RestartMeter();
            }
        }

        [Fact]
        public void BadFieldIsRefusedTimeoutAndButtonEndTheRecord()
        {
            Settings("100", "x", "1", "0");
            Begin("StartRecordButton_Click");
            Assert.Equal(Dev.Res("HintInvalidOnlineRecordSettings"), AnswerMessageBox());
            Assert.False(Running());
            Assert.Equal(Dev.Res("StartRecordButtonText"), Text("StartRecordButton"));

            // Timeout 0 h: the record ends after its first sample (the meter reads 1.2 A).
            Settings("100", "50", "0", "0");
            Ready(i => i > 1);
            Click("StartRecordButton_Click");
            WaitUntil(() => !Running(), 5000, "timeout");
            // A 0 h timeout lets exactly one sample in before the stop.
            Assert.Equal(1, Samples());
            Assert.Equal(Status("Stopped"), Text("OnlineRecordStatusLabel"));

            // The button stops a running record: no sample follows.
            Settings("100", "50", "1", "0");
            Click("StartRecordButton_Click");
            WaitUntil(() => Currents().Length >= 1, 5000, "first sample");
            Click("StartRecordButton_Click");
            // Checked without waiting, because the stop takes effect within the click.
            Assert.False(Running());
            Assert.Equal(Status("Stopped"), Text("OnlineRecordStatusLabel"));
            Assert.Equal(Dev.Res("StartRecordButtonText"), Text("StartRecordButton"));
            int count = Samples();
            // 1.5 s is longer than one sample period, so a sample taken after the stop would raise
            // the count.
            Thread.Sleep(1500);
            Assert.Equal(count, Samples());
        }

        [Fact]
        public void RecordTakesOneSamplePerSecond()
        {
            // The meter reads 1.2 A. Recording from x.3 s to x+2.7 s spans three wall-clock
            // seconds, so it holds at most three samples.
            Settings("100", "50", "1", "0");
            Ready(i => i > 1);
            WaitUntil(() => DateTime.Now.Millisecond >= 300 && DateTime.Now.Millisecond < 400, 2000, "x.3 s");
            var start = DateTime.Now;
            Click("StartRecordButton_Click");
            // 2400 ms after a start at x.3 to x.4 s ends at x+2.7 to x+2.8 s, so the record covers
            // wall-clock seconds x, x+1 and x+2. One sample per second then gives the 2 to 3
            // samples asserted below.
            WaitUntil(() => DateTime.Now >= start.AddMilliseconds(2400), 5000, "x+2.7 s");
            Click("StartRecordButton_Click");
            Assert.InRange(Samples(), 2, 3);
        }

        [Fact]
        public void DisconnectStopsARunningRecord()
        {
            // True only while the meter is stopped, so finally restarts it only if a failure came
            // between StopMeter and StartMeter.
            bool stopped = false;
            try
            {
                Settings("100", "50", "1", "0");
                Ready(i => i > 1);
                Click("StartRecordButton_Click");
                WaitUntil(() => Currents().Length >= 1, 5000, "first sample");
                StopMeter();
                stopped = true;
                WaitUntil(() => !Running() && Text("OnlineRecordStatusLabel") == Status("Stopped"), 10000, "record stopped");
                Assert.Equal(Dev.Res("StartRecordButtonText"), Text("StartRecordButton"));
                int count = Samples();
                StartMeter();
                stopped = false;
                WaitUntil(Dev.Connected, 30000, "reconnect");
                // After 1.5 s of renewed connection the count must be unchanged, because the
                // stopped record does not resume.
                Thread.Sleep(1500);
                Assert.Equal(count, Samples());
            }
            finally
            {
                if (stopped)
                    RestartMeter();
            }
        }
    }
}
