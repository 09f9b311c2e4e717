/*
 * Drives the home-screen theme form through a full round trip: it opens the form, checks that the
 * voltage box and its preview pixel start from byte 0 of Default.Theme, picks another colour,
 * exports the theme to a file, resets, and imports the file back. The exported file is checked for
 * its first byte and a CRC-32 stored after the data. Controls are read and changed through
 * form.Invoke because the form runs on the app's UI thread.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;
using static MiriLia.Tests.AppFixture;

namespace MiriLia.Tests
{
    [Collection("App")]
    public class ThemeTests
    {
        /// <summary>
        /// Standard reflected CRC-32 (polynomial 0xEDB88320, start of all ones, final inversion)
        /// over the first length bytes only.
        /// </summary>
        private static uint Crc32(byte[] data, int length)
        {
            uint crc = 0xFFFFFFFF;
            for (int i = 0; i < length; i++)
            {
                crc ^= data[i];
                for (int bit = 0; bit < 8; bit++)
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
            }
            return ~crc;
        }

        [Fact]
        public void PreviewsFollowTheBoxesAndThemesExportImportAndReset()
        {
            byte[] defaults = File.ReadAllBytes(Path.Combine("res", "Theme", "Default.Theme"));
            Begin("CustomizeHomeScreenThemeToolStripMenuItem_Click");
            var form = WaitForForm<HomeScreenColorCustomForm>();
            Func<int> voltageIndex = () => (int)form.Invoke((Func<int>)(() => ((ComboBox)Member(form, "Screen1VoltageComboBox")).SelectedIndex));
            Func<Color> voltagePixel = () => (Color)form.Invoke((Func<Color>)(() => ((Bitmap)Member(form, "HomeScreen1Bitmap")).GetPixel(10, 10)));
            try
            {
                // Opened with Default.Theme: the voltage box holds byte 0 and the preview shows its colour.
                Assert.Equal(defaults[0], voltageIndex());
                Assert.Equal(ColorComboBox.GetColorByDrabetorColorIndex(defaults[0]).ToArgb(), voltagePixel().ToArgb());

                // Adding 1 and wrapping 15 to 0 keeps the index among the 16 colours and different
                // from the default.
                int other = (defaults[0] + 1) % 16;
                form.Invoke((Action)(() => ((ComboBox)Member(form, "Screen1VoltageComboBox")).SelectedIndex = other));
                Assert.Equal(ColorComboBox.GetColorByDrabetorColorIndex(other).ToArgb(), voltagePixel().ToArgb());

                string path = TempFile("export.Theme");
                BeginOn(form, "ExportButton_Click");
                AnswerFileDialog(path);
                // Waiting for the full 2048 bytes, not just for the file to exist, avoids reading
                // a file that is still being written.
                WaitUntil(() => File.Exists(path) && new FileInfo(path).Length == 2048, 10000, "theme file");
                byte[] saved = File.ReadAllBytes(path);
                Assert.Equal(other, saved[0]);
                // The checksum sits at offset 2036 and covers every byte before it.
                Assert.Equal(Crc32(saved, 2036), BitConverter.ToUInt32(saved, 2036));

                // Reset is called directly on the form's thread because it opens no dialog that
                // needs answering.
                form.Invoke((Action)(() => AppFixture.Invoke(form, "ResetButton_Click", null, EventArgs.Empty)));
                Assert.Equal(defaults[0], voltageIndex());

                BeginOn(form, "ImportButton_Click");
                AnswerFileDialog(path);
                WaitUntil(() => voltageIndex() == other, 10000, "imported theme");
                Assert.Equal(ColorComboBox.GetColorByDrabetorColorIndex(other).ToArgb(), voltagePixel().ToArgb());
            }
            finally
            {
                // Closing the form in finally keeps it from staying open for later tests that
                // share the app.
                form.Invoke((Action)form.Close);
            }
        }
    }
}
