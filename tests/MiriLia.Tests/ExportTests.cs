/*
 * Drives the program's export commands and checks the files they write. Each test opens a record
 * set, starts a menu handler by name, and answers the dialog or message box it raises. The CSV
 * test compares whole files line by line. The image tests work through the export form, clicking
 * its Generate button asynchronously so the test thread can answer the box or save dialog that
 * follows. Cleanup runs in finally blocks so a failed assertion leaves no form or box open for the
 * next test in the shared "App" collection.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Xunit;
using static MiriLia.Tests.AppFixture;

namespace MiriLia.Tests
{
    [Collection("App")]
    public class ExportTests
    {
        /// <summary>
        /// Both header lines come before every export, so each expected file is this array followed
        /// by its rows.
        /// </summary>
        private static readonly string[] CsvHeader =
        {
            "Exported record data (time is counted from the first point)",
            "Time,Voltage(V),Current(A),Energy(Wh),Capacity(Ah),Energy(%),Capacity(%)",
        };

        [Fact]
        public void ExportCsvOfOnlineAndOfflineRecords()
        {
            Records.Open(Records.Online());
            string csv = TempFile("online.csv");
            Records.SaveVia("ExportAsCSVToolStripMenuItem_Click", csv);
            // The percent columns are each row's total over the last row's: energy 2.5 / 7.6 × 100
            // gives 32.89 and capacity 0.5 / 1.5 × 100 gives 33.33, so the last row reads 100.00.
            Assert.Equal(CsvHeader.Concat(new[]
            {
                "0 d 00:00:00,5.0000,1.0000,0.0000,0.0000,0.00,0.00",
                "0 d 00:00:01,5.1000,2.0000,2.5000,0.5000,32.89,33.33",
                "0 d 00:00:02,5.2000,3.0000,7.6000,1.5000,100.00,100.00",
            }), File.ReadAllLines(csv));

            // Offline rows carry, like the online ones, the totals up to each point's time: the
            // summary leaves the last point's interval out, so the last row holds the totals.
            Records.Open(Records.Ramp());
            csv = TempFile("offline.csv");
            Records.SaveVia("ExportAsCSVToolStripMenuItem_Click", csv);
            Assert.Equal(CsvHeader.Concat(new[]
            {
                "0 d 00:00:00,5.0000,1.0000,0.0000,0.0000,0.00,0.00",
                "0 d 00:00:02,5.1000,2.0000,0.0028,0.0006,16.23,16.67",
                "0 d 00:00:04,5.2000,3.0000,0.0084,0.0017,49.35,50.00",
                "0 d 00:00:06,5.3000,4.0000,0.0171,0.0033,100.00,100.00",
            }), File.ReadAllLines(csv));
        }

        /// <summary>
        /// Starts the handler without waiting for it and returns the export form once it is open.
        /// </summary>
        private static ExportAsImageForm OpenImageForm()
        {
            Begin("ExportAsImageToolStripMenuItem_Click");
            return WaitForForm<ExportAsImageForm>();
        }

        /// <summary>
        /// Generate opens a box or the save dialog, so it is clicked without waiting.
        /// </summary>
        private static void Generate(ExportAsImageForm form)
        {
            form.BeginInvoke((Action)(() => Records.Find<Button>(form, "GenerateButton").PerformClick()));
        }

        /// <summary>
        /// Dismisses any box left by a failed step first, then closes every export form still open;
        /// ToList takes a copy because closing a form changes Application.OpenForms during the
        /// loop.
        /// </summary>
        private static void CloseImageForms()
        {
            Records.CloseBoxes();
            Ui(() => Application.OpenForms.OfType<ExportAsImageForm>().ToList().ForEach(f => f.Close()));
        }

        [Fact]
        public void ExportImageWritesBmpOfTheChartAtThePresetSize()
        {
            Records.Open(Records.Ramp());
            Size size = Ui(() => Main.chart.Size);
            string bmp = TempFile("chart.bmp");
            // Deleted first so a file left by an earlier run cannot pass the checks below.
            File.Delete(bmp);
            var form = OpenImageForm();
            try
            {
                Ui(() =>
                {
                    // Each entry is a button name and the size it must fill in; the 1080p preset
                    // comes last, so that is the size the export uses.
                    foreach (var preset in new[] { "R2KButton:2560x1440", "R4KButton:4096x2160", "R8KButton:7680x4320", "R1080PButton:1920x1080" })
                    {
                        Records.Find<Button>(form, preset.Split(':')[0]).PerformClick();
                        Assert.Equal(preset.Split(':')[1], Records.Find<TextBox>(form, "WidthTextBox").Text + "x" + Records.Find<TextBox>(form, "HeightTextBox").Text);
                    }
                });
                Generate(form);
                AnswerFileDialog(bmp);
                // Disposed, not left to the finalizer: under Mono that can end the program.
                WaitUntil(() => Ui(() => form.IsDisposed), 30000, "the export");
            }
            finally
            {
                CloseImageForms();
            }
            // Whatever size the image is rendered at, the on-screen chart must end at the size
            // read before the form opened.
            Assert.Equal(size, Ui(() => Main.chart.Size));
            int curve = Ui(() => Main.chart.Series["电压"].Color.ToArgb());
            using (var image = new Bitmap(bmp))
            {
                Assert.Equal(new Size(1920, 1080), image.Size);
                // Locking as 32bpp ARGB makes each pixel one int in the same form as Color.ToArgb,
                // so pixels compare directly with the curve colour.
                var data = image.LockBits(new Rectangle(Point.Empty, image.Size), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
                var pixels = new int[1920 * 1080];
                Marshal.Copy(data.Scan0, pixels, 0, pixels.Length);
                image.UnlockBits(data);
                // The voltage curve crosses the middle fifth, clear of legend and axis labels.
                Assert.True(Enumerable.Range(0, pixels.Length).Count(i => i % 1920 / 384 == 2 && pixels[i] == curve) > 100, "no voltage curve");
            }
        }

        [Fact]
        public void ExportImageRefusesSmallSizesAndCancelsQuietly()
        {
            Records.Open(Records.Ramp());
            Size size = Ui(() => Main.chart.Size);
            // Counted beforehand so the cancel path can be shown to add no bitmap to the
            // directory.
            int bmps = Directory.GetFiles(Dir, "*.bmp").Length;
            try
            {
                var form = OpenImageForm();
                Ui(() =>
                {
                    Records.Find<TextBox>(form, "WidthTextBox").Text = "1920";
                    // A height of 999 is outside the accepted range, so Generate must show the
                    // error box instead of the save dialog.
                    Records.Find<TextBox>(form, "HeightTextBox").Text = "999";
                });
                Generate(form);
                Assert.Equal("Invalid settings. Please enter whole numbers in the allowed range.", AnswerMessageBox());
                // After the error the form closes, so a new one is opened for the cancel case.
                WaitUntil(() => Ui(() => !form.Visible), 10000, "the form to close");

                // Cancelling the save dialog: no box, no file, the chart back at its size.
                form = OpenImageForm();
                Ui(() => Records.Find<Button>(form, "R1080PButton").PerformClick());
                Generate(form);
                AnswerFileDialog(null);
                // Also stops early if a box appears, so an unexpected message fails at the next
                // assertion rather than after the timeout.
                WaitUntil(() => Ui(() => !form.Visible) || Records.Boxes().Length > 0, 10000, "the form to close");
                Assert.Empty(Records.Boxes());
                Assert.Equal(size, Ui(() => Main.chart.Size));
                Assert.Equal(bmps, Directory.GetFiles(Dir, "*.bmp").Length);
            }
            finally
            {
                CloseImageForms();
            }
        }
    }
}
