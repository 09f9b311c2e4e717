/*
 * Exercises the main form's information, language, chart-settings and website commands against the
 * running program, plus the persisted settings object. Tests start handlers by name, then read the
 * result from a message box, an opened form, the chart or a file. The chart-settings test checks
 * that each change reaches the chart and the settings while the form is still open. Every test
 * that changes shared state puts it back in a finally block, because both classes share the "App"
 * collection with the other tests. SettingsTests reads the program's config file directly to see
 * what was written.
 */
using System;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using Xunit;
using static MiriLia.Tests.AppFixture;

namespace MiriLia.Tests
{
    [Collection("App")]
    public class MenuTests
    {
        [Fact]
        public void VersionInfoShowsSoftwareAndMeterFirmware()
        {
            Begin("版本信息ToolStripMenuItem_Click");
            // Matched exactly, with plain \n separators, so any change to the wording or the order
            // of the three parts fails here.
            Assert.Equal("Software version: 1.79.0 Build181227\nDevice firmware version: 1.79.0\nLanguage: Auto", AnswerMessageBox());
        }

        [Fact]
        public void LogShowsTheAutoDetectSteps()
        {
            Click("日志ToolStripMenuItem_Click");
            var form = WaitForForm<AppLogForm>();
            try
            {
                string log = Ui(() => form.AppLogTextBox.Text);
                // Port is the fixture's serial port, so both the open attempt and the successful
                // handshake must have been logged for that port.
                Assert.Contains("About to open " + Port, log);
                Assert.Contains("Handshake success on " + Port, log);
            }
            finally
            {
                Ui(() => form.Close());
            }
        }

        [Fact]
        public void ChosenLanguageYieldsItsTexts()
        {
            // Culture names as the language menu stores them.
            var expected = new[]
            {
                new[] { "en-US", "Save as", "Save as..." },
                new[] { "zh-CN", "另存为", "另存为..." },
                new[] { "zh-TW", "另存新檔", "另存新檔..." },
                new[] { "ja-jp", "名前を付けて保存", "名前を付けて保存..." },
            };
            // Each culture is checked twice: through the resource string read at run time and
            // through the designer text applied to a fresh menu item, so a missing translation in
            // either place shows.
            foreach (var e in expected)
            {
                var culture = new CultureInfo(e[0]);
                var item = new ToolStripMenuItem();
                new ComponentResourceManager(typeof(MainForm)).ApplyResources(item, "另存为ToolStripMenuItem", culture);
                Assert.Equal(e.Skip(1), new[] { Main.resourceManager.GetString("SaveAs", culture), item.Text });
            }
        }

        [Fact]
        public void DiagramSettingsAreAppliedAndKept()
        {
            var settings = Main.AppSettings;
            bool voltageShown = settings.IsVoltageCurveEnabled;
            string width = settings.CurveWidth;
            Color voltage = settings.VoltageCurveColor;
            string title = Get<string>("DiagramTitle");
            var series = Main.chart.Series;
            Click("DiagramSettingsButton_Click");
            var form = WaitForForm<DiagramSettings>();
            try
            {
                // Disabled while the form is open; the last assertion checks that it is enabled
                // again after the form closes.
                Assert.False(Ui(() => Main.DiagramSettingsButton.Enabled));
                Ui(() =>
                {
                    // Setting the controls is enough: the assertions below read the chart and
                    // settings straight away, with no OK or Apply click.
                    Records.Find<CheckBox>(form, "VoltageCheckBox").Checked = !voltageShown;
                    Records.Find<NumericUpDown>(form, "CurveWidthNumericUpDown").Value = 5;
                    Records.Find<TextBox>(form, "TitleTextBox").Text = "Charger test";
                });
                Assert.Equal(!voltageShown, Ui(() => series["电压"].Enabled));
                Assert.Equal(!voltageShown, settings.IsVoltageCurveEnabled);
                // All three series take the new width, and the setting keeps it as the string "5".
                Assert.Equal(new[] { 5, 5, 5 }, Ui(() => series.Select(s => s.BorderWidth).ToArray()));
                Assert.Equal("5", settings.CurveWidth);
                Assert.Equal("Charger test", Ui(() => Main.chart.Titles[0].Visible ? Main.chart.Titles[0].Text : null));

                // A colour picked in the colour dialog, then the default again.
                form.BeginInvoke((Action)(() => Records.Find<Button>(form, "VoltageColorButton").PerformClick()));
                // The colour button shows a modal dialog, so the click was posted with BeginInvoke
                // and the dialog is found among the open forms.
                var dialog = WaitForForm(f => f.GetType().Name == "DialogForm");
                dialog.Invoke((Action)(() =>
                {
                    ((ColorDialog)dialog.GetType().GetField("owner", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog)).Color = Color.FromArgb(1, 2, 3);
                    Controls(dialog).OfType<Button>().First(b => b.Text == "OK").PerformClick();
                }));
                WaitUntil(() => Ui(() => series["电压"].Color.ToArgb()) == Color.FromArgb(1, 2, 3).ToArgb(), 5000, "the picked colour");
                Assert.Equal(Color.FromArgb(1, 2, 3).ToArgb(), settings.VoltageCurveColor.ToArgb());
                // The Y axis labels take the voltage curve's colour.
                Assert.Equal(Color.FromArgb(1, 2, 3).ToArgb(), Ui(() => Main.chart.ChartAreas[0].AxisY.LabelStyle.ForeColor.ToArgb()));
                Ui(() => Records.Find<Button>(form, "VoltageDefaultButton").PerformClick());
                Assert.Equal(Color.FromArgb(30, 144, 255).ToArgb(), Ui(() => series["电压"].Color.ToArgb()));
                // The default button restores 30, 144, 255, which ColorToString writes as
                // space-separated components.
                Assert.Equal("30 144 255", settings.ColorToString(settings.VoltageCurveColor));

                // An empty title hides the chart title instead of showing a blank one.
                Ui(() => Records.Find<TextBox>(form, "TitleTextBox").Text = "");
                Assert.False(Ui(() => Main.chart.Titles[0].Visible));
            }
            finally
            {
                Ui(() => form.Close());
                // Restored through the settings object, after which the chart is rebuilt from
                // them, so later tests see the original curves and title.
                settings.IsVoltageCurveEnabled = voltageShown;
                settings.CurveWidth = width;
                settings.VoltageCurveColor = voltage;
                Set("DiagramTitle", title);
                Call("Chart_Apply_Settings");
                Call("Chart_Apply_Title");
            }
            Assert.True(Ui(() => Main.DiagramSettingsButton.Enabled));
        }

        /// <summary>
        /// The website goes to the desktop's opener, xdg-open; a stand-in for it first in PATH
        /// notes the address instead.
        /// </summary>
        [Fact]
        public void UpdateAndSupportOpensTheWebsite()
        {
            string bin = Path.Combine(Dir, "opener"), opened = Path.Combine(Dir, "opened.txt");
            Directory.CreateDirectory(bin);
            // The script writes its first argument to a temporary file and then renames it, so the
            // result file appears only when complete and the wait below never reads a partial
            // line.
            File.WriteAllText(Path.Combine(bin, "xdg-open"), "#!/bin/sh\necho \"$1\" > \"" + opened + ".tmp\" && mv \"" + opened + ".tmp\" \"" + opened + "\"\n");
            // Marked executable so the PATH lookup can run it.
            Process.Start("chmod", "+x \"" + Path.Combine(bin, "xdg-open") + "\"").WaitForExit();
            // Deleted so a file from an earlier run cannot satisfy the wait.
            File.Delete(opened);
            string path = Environment.GetEnvironmentVariable("PATH"), website = Main.AppSettings.OfficialWebsite;
            // Putting the new directory first, with ":" as the separator, makes its xdg-open the
            // one found ahead of any system copy.
            Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
            Main.AppSettings.OfficialWebsite = "http://127.0.0.1:9/support";
            try
            {
                Click("UpdateAndSupportToolStripMenuItem_Click");
                WaitUntil(() => File.Exists(opened), 10000, "the opener");
                Assert.Equal("http://127.0.0.1:9/support", File.ReadAllText(opened).Trim());
            }
            finally
            {
                // PATH and the website setting are restored even when the wait times out.
                Environment.SetEnvironmentVariable("PATH", path);
                Main.AppSettings.OfficialWebsite = website;
            }
        }
    }

    [Collection("App")]
    public class SettingsTests
    {
        /// <summary>
        /// Returns the value of the add element with that key, or null when none exists;
        /// SingleOrDefault throws if the key appears twice.
        /// </summary>
        private static string InFile(string path, string key)
        {
            return XDocument.Load(path).Descendants("add").Where(a => (string)a.Attribute("key") == key).Select(a => (string)a.Attribute("value")).SingleOrDefault();
        }

        [Fact]
        public void SettingsAreKeptInTheProgramConfig()
        {
            var settings = Main.AppSettings;
            // The settings object's Configuration is taken by reflection so keys can be removed
            // and saved without going through the properties.
            var config = (Configuration)Member(settings, "Config");
            string path = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).FilePath;
            string icon = settings.ApplicationIcon;
            bool force = settings.IsForceCOMPortEnabled;
            try
            {
                // A missing key reads as its default, which is then written.
                config.AppSettings.Settings.Remove("ApplicationIcon");
                // Saved so that the file itself lacks the key before the property is read.
                config.Save(ConfigurationSaveMode.Modified);
                Assert.Null(InFile(path, "ApplicationIcon"));
                Assert.Equal("POWERZ.png", settings.ApplicationIcon);
                Assert.Equal("POWERZ.png", InFile(path, "ApplicationIcon"));

                // Only "True" reads as true.
                config.AppSettings.Settings["IsForceCOMPortEnabled"].Value = "true";
                Assert.False(settings.IsForceCOMPortEnabled);
            }
            finally
            {
                // Setting both properties writes the original values back, replacing the default
                // and the lowercase value left by the test.
                settings.ApplicationIcon = icon;
                settings.IsForceCOMPortEnabled = force;
            }
        }
    }
}
