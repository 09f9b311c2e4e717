using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using Xunit.Abstractions;

[assembly: CollectionBehavior(DisableTestParallelization = true)]
[assembly: TestCollectionOrderer("MiriLia.Tests.FirmwareLastOrderer", "MiriLia.Tests")]

namespace MiriLia.Tests
{
    [CollectionDefinition("App")]
    public class AppCollection : ICollectionFixture<AppFixture>
    {
    }

    /// <summary>
    /// Runs last: the firmware update leaves the program waiting for the boot drive for good.
    /// </summary>
    [CollectionDefinition("Firmware")]
    public class FirmwareCollection : ICollectionFixture<AppFixture>
    {
    }

    public class FirmwareLastOrderer : ITestCollectionOrderer
    {
        public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> collections)
        {
            return collections.OrderBy(c => c.DisplayName == "Firmware");
        }
    }

    /// <summary>
    /// One running program for the whole test run, as its users start it: MainForm on its own UI
    /// thread, started from the folder holding res\ and fw\, connected to the meter stand-in on a
    /// port name of its own. The program kills its process when the main window closes, so it is
    /// never closed here; both collections share it.
    /// </summary>
    public sealed class AppFixture : IDisposable
    {
        public static readonly string Port = Environment.GetEnvironmentVariable("MIRILIA_TEST_PORT") ?? "/dev/ttyACM47";
        public static readonly string Dir = Path.Combine(Path.GetTempPath(), "mirilia-tests-" + Process.GetCurrentProcess().Id);
        public static MainForm Main;
        private static Process meter;

        public AppFixture()
        {
            lock (Dir)
            {
                if (Main != null)
                {
                    // The collection that ran before stopped the stand-in; the program must see it
                    // gone before a connection counts.
                    if (meter.HasExited)
                    {
                        WaitUntil(() => !Get<bool>("DeviceConnected"), 20000, "disconnect");
                        StartMeter();
                    }
                    WaitForConnection();
                    return;
                }
                Directory.CreateDirectory(Dir);
                Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
                // A stand-in left on this port by an earlier run that was cut short.
                Process.Start("pkill", "-TERM -f \"MeterDevice.exe --port " + Port + " \"").WaitForExit();
                Thread.Sleep(500);
                StartMeter();
                var created = new ManualResetEvent(false);
                var ui = new Thread(() =>
                {
                    Main = new MainForm();
                    created.Set();
                    Application.Run(Main);
                });
                ui.SetApartmentState(ApartmentState.STA);
                ui.IsBackground = true;
                ui.Start();
                created.WaitOne();
                WaitForConnection();
            }
        }

        /// <summary>
        /// Waits until the program is connected to the stand-in; on a timeout the program's own
        /// scan log tells why.
        /// </summary>
        public static void WaitForConnection()
        {
            try
            {
                WaitUntil(() => Get<bool>("DeviceConnected"), 60000, "connect");
            }
            catch (TimeoutException)
            {
                throw new TimeoutException("not connected; scan log:\n" + ((AppLog)Member(Main, "applicationLog")).GetLogString());
            }
        }

        /// <summary>
        /// Each collection stops the stand-in when it ends, so none is left running.
        /// </summary>
        public void Dispose()
        {
            StopMeter();
        }

        public static string TempFile(string name)
        {
            return Path.Combine(Dir, name);
        }

        /// <summary>
        /// Starts the meter stand-in with the given options, or with the default reading and
        /// record slots 0 and 2 filled, and waits for its port.
        /// </summary>
        public static void StartMeter(params string[] options)
        {
            if (options.Length == 0)
                options = DefaultOptions();
            string exe = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
                "../../../../../stubs/MeterDevice/bin/Debug/net48/MeterDevice.exe"));
            var info = new ProcessStartInfo("mono", "\"" + exe + "\" --port " + Port + " --out \"" + Dir + "\" "
                + string.Join(" ", options.Select(o => "\"" + o + "\"")));
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            meter = Process.Start(info);
            string line;
            while ((line = meter.StandardOutput.ReadLine()) != null && !line.StartsWith("ready"))
            {
            }
            Assert.NotNull(line);
        }

        /// <summary>
        /// The stand-in's default data (reading, record slots 0 and 2) plus other options.
        /// </summary>
        public static string[] DefaultOptions(params string[] more)
        {
            return new[] { "--voltage", "5.1", "--current", "1.2", "--dp", "0.6", "--dm", "0.5",
                "--record", "0=2024-05-01T12:00:00,2," + WriteRecordCsv("rec0.csv", 100),
                "--record", "2=2024-05-02T08:30:15,1," + WriteRecordCsv("rec2.csv", 10) }.Concat(more).ToArray();
        }

        /// <summary>
        /// Stops the stand-in: its port goes away as when the meter is unplugged.
        /// </summary>
        public static void StopMeter()
        {
            if (meter == null || meter.HasExited)
                return;
            Process.Start("kill", "-TERM " + meter.Id).WaitForExit();
            meter.WaitForExit(10000);
        }

        /// <summary>
        /// Restarts the stand-in with other options and waits until the program is connected
        /// again and idle.
        /// </summary>
        public static void RestartMeter(params string[] options)
        {
            StopMeter();
            WaitUntil(() => !Get<bool>("DeviceConnected"), 20000, "disconnect");
            StartMeter(options);
            WaitForConnection();
        }

        /// <summary>
        /// Samples of a.bcd V and b.cd A ramping with the index; the record data of the stand-in.
        /// </summary>
        public static string WriteRecordCsv(string name, int count)
        {
            var lines = new List<string>();
            for (int i = 0; i < count; i++)
                lines.Add(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:0.000},{1:0.0000}", 5 + i * 0.001, 1 + i * 0.01));
            System.IO.File.WriteAllLines(TempFile(name), lines);
            return TempFile(name);
        }

        public static string[] MeterCommands()
        {
            using (var fs = new FileStream(TempFile("commands.log"), FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var sr = new StreamReader(fs))
                return sr.ReadToEnd().Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0 && !l.StartsWith("#")).ToArray();
        }

        // --- access to the running program ---

        public static void WaitUntil(Func<bool> condition, int ms, string what)
        {
            var sw = Stopwatch.StartNew();
            while (!condition())
            {
                if (sw.ElapsedMilliseconds > ms)
                    throw new TimeoutException("waiting for " + what);
                Thread.Sleep(50);
            }
        }

        public static void Ui(Action action)
        {
            Main.Invoke(action);
        }

        public static T Ui<T>(Func<T> func)
        {
            return (T)Main.Invoke(func);
        }

        public static object Member(object target, string name)
        {
            var type = target.GetType();
            const BindingFlags all = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
            var field = type.GetField(name, all);
            if (field != null)
                return field.GetValue(target);
            return type.GetProperty(name, all).GetValue(target, null);
        }

        public static T Get<T>(string name)
        {
            return (T)Member(Main, name);
        }

        public static void Set(string name, object value)
        {
            Main.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(Main, value);
        }

        /// <summary>
        /// Calls a method of the main window on its UI thread and waits for it.
        /// </summary>
        public static object Call(string method, params object[] args)
        {
            return Ui(() => Invoke(Main, method, args));
        }

        public static object Invoke(object target, string method, params object[] args)
        {
            var m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        /// <summary>
        /// Clicks a handler of the main window without waiting, for handlers that open a modal
        /// dialog or box; the test answers it with the methods below.
        /// </summary>
        public static void Begin(string method)
        {
            Main.BeginInvoke((Action)(() => Invoke(Main, method, null, EventArgs.Empty)));
        }

        /// <summary>
        /// Clicks a handler of another window without waiting.
        /// </summary>
        public static void BeginOn(Form form, string handler)
        {
            form.BeginInvoke((Action)(() => Invoke(form, handler, null, EventArgs.Empty)));
        }

        /// <summary>
        /// The text of a control of the main window.
        /// </summary>
        public static string Text(string control)
        {
            return Ui(() => Get<Control>(control).Text);
        }

        public static void Click(string method)
        {
            Call(method, null, EventArgs.Empty);
        }

        public static Form WaitForForm(Func<Form, bool> match, int ms = 20000)
        {
            Form found = null;
            WaitUntil(() =>
            {
                try
                {
                    found = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && match(f));
                }
                catch (InvalidOperationException)
                {
                }
                return found != null;
            }, ms, "a window");
            return found;
        }

        public static T WaitForForm<T>() where T : Form
        {
            return (T)WaitForForm(f => f is T);
        }

        public static IEnumerable<Control> Controls(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (var d in Controls(c))
                    yield return d;
            }
        }

        /// <summary>
        /// Answers the open or save file dialog with a path (null: cancels it).
        /// </summary>
        public static void AnswerFileDialog(string path)
        {
            var dialog = WaitForForm(f => f.GetType().FullName == "System.Windows.Forms.CommonDialog+DialogForm");
            dialog.Invoke((Action)(() =>
            {
                var buttons = Controls(dialog).OfType<Button>().ToList();
                if (path == null)
                {
                    buttons.First(b => b.Text == "Cancel").PerformClick();
                    return;
                }
                Controls(dialog).OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                buttons.First(b => b.Text == "Save" || b.Text == "Open").PerformClick();
            }));
        }

        /// <summary>
        /// Answers a message box with one of its buttons and returns its text.
        /// </summary>
        public static string AnswerMessageBox(string button = "OK")
        {
            var box = WaitForForm(f => f.GetType().Name == "MessageBoxForm");
            string text = (string)box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box);
            box.Invoke((Action)(() => Controls(box).OfType<Button>().First(b => b.Text == button).PerformClick()));
            return text;
        }
    }
}
