/*
 * Main window logic for a USB meter client: it finds the meter on a serial port, polls live
 * voltage and current, transfers and charts stored records, listens to USB PD traffic, grabs
 * device screenshots and copies firmware to the device. Worker threads for port detection, meter
 * polling, PD listening and a 20 ms control state machine all share one SerialPort. Each exchange
 * on it is a text command followed by a timed read, and serialPortsSemaphore keeps these exchanges
 * apart. Busy flags set by each operation feed Threads_Status_Machine, which enables or disables
 * controls on the UI thread so that only one port operation can start at a time. Offline records
 * come from the meter or a file into CurrentReadRecord; ShowCurrentChart then decodes, integrates
 * and plots them, and save, export and the cursor readout reuse its results.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.IO;
using System.IO.Ports;
using System.Text;
using System.Threading;
using System.Resources;
using System.Globalization;
using System.Diagnostics;
using System.Timers;

namespace MiriLia
{
    public partial class MainForm : Form
    {
        #region Declaration
        /// <summary>
        /// RecordNum is the number of offline record slots the meter reports. RecordMaxLength is
        /// the byte size of one record: 15360 bytes hold 3840 samples of four bytes each, two for
        /// voltage and two for current, low byte first. BuildDate is printed after "Build" in the
        /// version dialog.
        /// </summary>
        private static class Constants
        {
            public const int RecordNum = 4;
            public const int RecordMaxLength = 15360;
            public const string BuildDate = "181227";
        }
        /// <summary>
        /// Display states of the online recorder. UpdateOnlineRecordStatus maps each one to a
        /// localized string for OnlineRecordStatusLabel, and SerialCommunicationErrorHandler resets
        /// the label to None.
        /// </summary>
        public enum OnlineRecordStatus
        {
            Waiting,
            Running,
            Stopped,
            None,
        }
        /// <summary>
        /// These threads, together with an unnamed thread that runs the control state machine, live
        /// for the whole process. None is marked as a background thread, so MainForm_FormClosing_1
        /// ends them by killing the process.
        /// </summary>
        Thread AutoDetectDevice;
        Thread USBMeterUpdate_Thread;
        Thread PD_Listener_Thread;
        PDListenerForm pdListenerForm;
        PDListenerDiagramForm pdListenerDiagramForm;
        OnlineRecord onlineRecord;
        Screenshot DeviceScreenShot;
        /// <summary>
        /// Drives the pulsing opacity of the waiting form. It fires every 5 ms on a thread-pool
        /// thread, which is why ChangeWaitingFormTransparency has to marshal onto the UI thread.
        /// </summary>
        System.Timers.Timer waitingTimer = new System.Timers.Timer(5); //waitimg启动后执行间隔时间(ms)
        WaitingForm Waiting = new WaitingForm();
        ProgressForm progressForm = new ProgressForm();
        /// <summary>
        /// Static handle to the main form. Worker threads use it to Invoke onto the UI thread. The
        /// constructor sets it before any thread that uses it starts.
        /// </summary>
        public static MainForm mainForm;
        /// <summary>
        /// Latest live reading. The polling thread overwrites it, and during PD listening so do the
        /// bus-info frames in the PD stream.
        /// </summary>
        public USBMeterData_t USBMeterData = new USBMeterData_t();
        /// <summary>
        /// A single permit guards serialPort1. Every request and reply exchange takes it first, so
        /// polling, record transfer, screenshots and PD listening never mix their bytes on the
        /// port. A PD listening session holds it from the enter command until the exit handshake.
        /// </summary>
        public Semaphore serialPortsSemaphore = new Semaphore(1, 1);
        private AppLog applicationLog = new AppLog();
        public Settings AppSettings = new Settings();
        private string AppVersion = System.Windows.Forms.Application.ProductVersion;
        private string FWVersion;
        /// <summary>
        /// Raw 40-byte PD frames in arrival order. The live listener, the stream saver and the
        /// stream loader all share this array. PacketsBusInfo holds the bus voltage and current
        /// recorded with each frame, at the same index.
        /// </summary>
        public byte[][] PacketsBuff = new byte[100000][];
        PD_Packet_BusInfo_t[] PacketsBusInfo = new PD_Packet_BusInfo_t[100000];
        /// <summary>
        /// Localized strings come from this resource set. Lookups follow the current thread's UI
        /// culture, which Refresh_Language may force.
        /// </summary>
        public ResourceManager resourceManager = new ResourceManager("MiriLia.MainFormResources", System.Reflection.Assembly.GetExecutingAssembly());

        /// <summary>
        /// Holds the record shown as an offline chart, in the meter's raw layout of 4 bytes per
        /// sample. EnergyRecordTab and CapacityRecordTab hold the running Wh and Ah totals at each
        /// sample; ShowCurrentChart fills them.
        /// </summary>
        private byte[] CurrentReadRecord = new byte[Constants.RecordMaxLength];
        private double[] EnergyRecordTab = new double[Constants.RecordMaxLength];
        private double[] CapacityRecordTab = new double[Constants.RecordMaxLength];
        /// <summary>
        /// Number of valid samples in CurrentReadRecord. ShowCurrentChart sets it from the end
        /// marker, or to 3840 when there is no marker. The CSV export iterates up to it.
        /// </summary>
        private int CurrentReadRecordPointCount;

        /// <summary>
        /// True once the chart holds data that can be saved or exported. The Save As and Export
        /// handlers refuse to run while it is false.
        /// </summary>
        public bool RecordOpen;
        int CurrentReadRecordIndex;
        /// <summary>
        /// Converts between marshalable structs and their byte images through a temporary unmanaged
        /// buffer. The finally blocks free that buffer even when marshalling throws. The byte
        /// layout is whatever the struct's marshalling attributes define.
        /// </summary>
        public class ByteStructConverter
        {
            /// <summary>
            /// Returns Marshal.SizeOf(structure) bytes and also prints that size to the console.
            /// The file writers in this form keep only the first 8 bytes of the result.
            /// </summary>
            public byte[] StructToBytes(Object structure)
            {
                int size = Marshal.SizeOf(structure);
                Console.WriteLine(size);
                IntPtr buffer = Marshal.AllocHGlobal(size);
                try
                {
                    Marshal.StructureToPtr(structure, buffer, false);
                    byte[] bytes = new byte[size];
                    Marshal.Copy(buffer, bytes, 0, size);
                    return bytes;
                }
                finally
                {
                    Marshal.FreeHGlobal(buffer);
                }
            }
            /// <summary>
            /// Copies exactly Marshal.SizeOf(structType) bytes from the front of the array, so the
            /// array must be at least that long or Marshal.Copy throws; any extra bytes are
            /// ignored. This is why callers pass oversized 100-, 30- or 20-byte buffers rather than
            /// exactly the bytes received.
            /// </summary>
            public Object BytesToStruct(byte[] bytes, Type structType)
            {
                int size = Marshal.SizeOf(structType);
                IntPtr buffer = Marshal.AllocHGlobal(size);
                try
                {
                    Marshal.Copy(bytes, 0, buffer, size);
                    return Marshal.PtrToStructure(buffer, structType);
                }
                finally
                {
                    Marshal.FreeHGlobal(buffer);
                }
            }
        }

        /// <summary>
        /// Header of the offline record on screen. Its RecordFrequency is the number of seconds
        /// between samples, and every time, capacity and energy calculation uses it.
        /// </summary>
        private OfflineRecordHeader_t CurrentReadRecordHeader = new OfflineRecordHeader_t();

        /// <summary>
        /// Totals over the shown offline record, in Ah and Wh, computed by ShowCurrentChart. The
        /// cursor readout and the CSV export divide the running totals by these to get percentages.
        /// </summary>
        double Capacity;
        double Energy;

        /// <summary>
        /// Set true by AutoDetect after a valid handshake, and false by
        /// SerialCommunicationErrorHandler. AutoDetect rescans the ports whenever it is false.
        /// </summary>
        public bool DeviceConnected;
        /// <summary>
        /// Busy flags read by Threads_Status_Machine. While any of them, or PDListen_Running, is
        /// set, the controls that could start another serial exchange stay disabled.
        /// </summary>
        bool FirmwareUpdateRunning;
        bool OnlineRecordRunning;
        bool DiagramSettingsFormOpen;
        /// <summary>
        /// True when onlineRecord has drawn the chart rather than ShowCurrentChart. Save, export
        /// and the cursor readout choose their data source by it. ShowCurrentChart clears it.
        /// </summary>
        public bool IsChartPrintedByOnlineRecord;
        private bool RecordTransferring;
        /// <summary>
        /// Controls whether the PD listener lists GoodCRC control messages. It is loaded from
        /// settings and changed through Set_ShowGoodCRC.
        /// </summary>
        private bool ShowGoodCRCMessage = true;
        /// <summary>
        /// Direction of the waiting form's opacity pulse: true brightens, false dims.
        /// </summary>
        private bool EnhanceOrReduce = true;
        /// <summary>
        /// Gate for USBMeter_Update_Thread. The status machine and PDListenButton_Click clear it so
        /// that polling does not compete for the port.
        /// </summary>
        private bool USBMeterUpdate = true;
        /// <summary>
        /// Copy of the status machine's decision. listView1_DoubleClick refuses to start a transfer
        /// while it is true.
        /// </summary>
        private bool RecordTransferForbidden = true;
        private bool IsForceCOMPortEnabled = false;

        /// <summary>
        /// Culture name taken from settings, or "Auto". For any other value the enable flag is set
        /// and threads that load strings force this culture.
        /// </summary>
        public string SystemForceLanguage;
        public bool SystemForceLanguageEnable;

        /// <summary>
        /// Chart title text. Chart_Apply_Title hides the title when this is empty.
        /// </summary>
        public string DiagramTitle = "";

        //For Scaling
        public Size ChartOriginalSize;
        /// <summary>
        /// These sizes are captured right after InitializeComponent. MainForm_SizeChanged uses the
        /// original pair to keep the margin between the form and the chart constant.
        /// </summary>
        public Size FormOriginalSize;
        public Size ChartCurrentSize;
        public Size FormCurrentSize;

        /// <summary>
        /// Last mouse position reported over the chart.
        /// </summary>
        private Point? prevPosition = null;
        #endregion

        #region Parameter Settings

        /// <summary>
        /// Copies persisted options into fields. It runs first in the constructor, before any
        /// control exists.
        /// </summary>
        private void LoadSettings()
        {
            ShowGoodCRCMessage = AppSettings.IsGoodCRCEnabled;
            IsForceCOMPortEnabled = AppSettings.IsForceCOMPortEnabled;
        }
        #endregion

        #region Initialization At Startup
        /// <summary>
        /// The order of steps here matters. The culture is forced before InitializeComponent so
        /// that the localized resources load in that language. The sizes are captured right after
        /// it. The form is shown before the threads that Invoke on it are started. The waiting form
        /// appears early so the user sees progress while ports are probed.
        /// </summary>
        public MainForm()
        {
            LoadSettings();
            Refresh_Language();
            InitializeComponent();
            //[*] Size
            ChartOriginalSize = chart.Size;
            FormOriginalSize = this.Size;

            Refresh_Language_Checking();

            // Parenting the logo to the chart lets its transparent background blend over the chart
            // rather than over the form. Image.FromFile throws if the file named in settings is
            // missing from res/Logo.
            pictureBox1.Parent = chart;
            pictureBox1.Location = new Point(575, 525);
            pictureBox1.Image = Image.FromFile(Path.Combine(System.Environment.CurrentDirectory, "res", "Logo", AppSettings.LogoImage));
            RecordOpen = false;
            // This handler only reports the exception; handling the event does not stop the
            // runtime from ending the process.
            System.AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);


            // The form starts minimized and out of the taskbar while it is being set up, and is
            // restored and shown further down.
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ShowInTaskbar = false;

            this.WindowState = FormWindowState.Minimized;
            this.MaximizeBox = true;
            this.MinimizeBox = true;

            //Show waiting for opening serial port
            Waiting.Opacity = 0.72d;
            Waiting.StartPosition = FormStartPosition.CenterScreen;
            Waiting.Show();
            Waiting.Owner = this;

            // Replaces the designer's 16384-byte buffer. AutoDetect raises it again to 65536 for
            // every port it tries.
            serialPort1.ReadBufferSize = 32768;

            progressForm.Owner = this;
            progressForm.StartPosition = FormStartPosition.CenterScreen;
            // The timer is enabled at once and never stopped here, so the waiting form keeps
            // pulsing for the life of the process whether it is visible or not.
            waitingTimer.Elapsed += new ElapsedEventHandler(ChangeWaitingFormTransparency);
            waitingTimer.AutoReset = true;
            waitingTimer.Enabled = true;

            // Assigned before AutoDetect starts, because its status machine calls mainForm.Invoke.
            mainForm = this;
            AutoDetectDevice = new Thread(new ThreadStart(AutoDetect));
            // OnlineRecord receives the chart and this form, so it can draw into the same chart
            // the offline view uses.
            onlineRecord = new OnlineRecord(chart, this);

            this.Opacity = 1;
            // These run on the UI thread before the polling and status threads start, so they
            // touch controls directly.
            this.InitList();
            this.Chart_StartupInit();

            this.Show();
            this.ShowInTaskbar = true;
            this.WindowState = FormWindowState.Normal;
            // Started once the window handle exists: the status machine invokes on this form.
            AutoDetectDevice.Start();

            USBMeterUpdate_Thread = new Thread(new ThreadStart(USBMeter_Update_Thread));
            USBMeterUpdate_Thread.Start();
            GetOfflineDataList_Button.Enabled = false;

            // Screenshot renders device frames into ScreenshotPictureBox; ScreenshotButton_Click
            // and SaveScreenShot go through this instance.
            DeviceScreenShot = new Screenshot(ScreenshotPictureBox);

            new Thread(new ThreadStart(App_Status_Machine_Thread)).Start();
            this.Text = AppSettings.ApplicationTitle;

            // The chart area fills the whole chart control, from 0 to 100 percent on both axes.
            chart.ChartAreas[0].Position = new ElementPosition(0f, 0f, 100f, 100f);

            // Wheel zooming is attached in code; the designer wires only MouseMove on the chart.
            chart.MouseWheel += new MouseEventHandler(chData_MouseWheel);
        }

        /// <summary>
        /// Shows the full exception text in an error box.
        /// </summary>
        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            Exception ex = (Exception)e.ExceptionObject;
            MessageBox.Show("Unhandled exception:\r\n" + ex.ToString(), resourceManager.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        #endregion

        #region Behavoir Controller
        /// <summary>
        /// Runs the status machine every 20 ms forever. Each pass blocks on Invoke until the UI
        /// thread has applied it.
        /// </summary>
        private void App_Status_Machine_Thread()
        {
            while (true)
            {
                Threads_Status_Machine();
                Thread.Sleep(20);
            }
        }
        /// <summary>
        /// Sets which controls are enabled from the flags, in three tiers. With no device,
        /// everything that talks to the port is disabled but the menu stays usable, for driver
        /// install and opening files. While an operation is busy, the menu is disabled as well.
        /// Otherwise everything is enabled and meter polling resumes. ControlBox is forced back on
        /// in every pass.
        /// </summary>
        private void Threads_Status_Machine()
        {
            mainForm.Invoke(
                (Action)(() =>
                {
                    //Force Control On
                    if (ControlBox == false)
                    {
                        ControlBox = true;
                    }
                    if (DeviceConnected == false)
                    {
                        GetOfflineDataList_Button.Enabled = false;
                        RecordTransferForbidden = true;
                        PDListenButton.Enabled = false;
                        StartRecordButton.Enabled = false;
                        StartCurrentTextBox.Enabled = false;
                        StopCurrentTextBox.Enabled = false;
                        TimeoutStopTextBox.Enabled = false;
                        LowCurrentCuttOffDelayTextBox.Enabled = false;
                        ScreenshotButton.Enabled = false;
                        listView1.Enabled = false;
                        menuStrip1.Enabled = true;
                        USBMeterUpdate = false;
                        return;
                    }
                    // StartRecordButton stays enabled during online recording because it then
                    // works as the stop button.
                    if (PDListen_Running || RecordTransferring || FirmwareUpdateRunning || OnlineRecordRunning)
                    {
                        GetOfflineDataList_Button.Enabled = false;
                        RecordTransferForbidden = true;
                        PDListenButton.Enabled = false;
                        if(OnlineRecordRunning == false)
                            StartRecordButton.Enabled = false;
                        StartCurrentTextBox.Enabled = false;
                        StopCurrentTextBox.Enabled = false;
                        TimeoutStopTextBox.Enabled = false;
                        LowCurrentCuttOffDelayTextBox.Enabled = false;
                        listView1.Enabled = false;
                        menuStrip1.Enabled = false;
                        ScreenshotButton.Enabled = false;

                        // During online recording the true left by the idle tier is kept, so live
                        // polling continues. PDListenButton_Click clears the flag itself. A record
                        // transfer or a firmware update stops polling here.
                        if(OnlineRecordRunning == false && PDListen_Running == false)
                            USBMeterUpdate = false;
                    }
                    else
                    {
                        GetOfflineDataList_Button.Enabled = true;
                        RecordTransferForbidden = false;
                        PDListenButton.Enabled = true;
                        USBMeterUpdate = true;
                        StartRecordButton.Enabled = true;
                        StartCurrentTextBox.Enabled = true;
                        StopCurrentTextBox.Enabled = true;
                        TimeoutStopTextBox.Enabled = true;
                        LowCurrentCuttOffDelayTextBox.Enabled = true;
                        listView1.Enabled = true;
                        menuStrip1.Enabled = true;
                        ScreenshotButton.Enabled = true;
                    }
                }
            ));
        }

        /// <summary>
        /// Applies one status pass at once instead of waiting for the next 20 ms tick. It is used
        /// right after a flag changes and works from worker threads and from the UI thread alike.
        /// </summary>
        private void Run_Threads_Status_Machine()
        {
            Action action = () =>
            {
                Threads_Status_Machine();
            };
            //note：检查由控件 'PDListenButton' 创建的句柄，而不是由think调用的当前线程创建的，
            if (PDListenButton.InvokeRequired)
            {
                PDListenButton.Invoke(action);
            }
            else
            {
                action();
            }
        }


        /// <summary>
        /// Flags are cleared before the forms are closed; PD forms never opened are skipped. This
        /// does not release serialPortsSemaphore; callers holding it release it themselves.
        /// </summary>
        public void SerialCommunicationErrorHandler()
        {
            // Closing the port first makes any other thread's next port call throw, which sends
            // that thread into its own error path. Clearing DeviceConnected makes AutoDetect
            // rescan. Any exception here is swallowed, so an error path never throws a second
            // time.
            try
            {
                serialPort1.Close();
                InitList();
                DeviceConnected = false;
                PDListen_Running = false;
                RecordTransferring = false;
                OnlineRecordRunning = false;

                Action closePDForm = () =>
                {
                    pdListenerForm?.Close();
                    pdListenerDiagramForm?.Close();
                };
                RunOnUIThread(closePDForm);
                UpdateOnlineRecordStatus(OnlineRecordStatus.None);
                Run_Threads_Status_Machine();
            }
            catch (Exception ex)
            {
            }
        }

        //callback for waitingTimer
        public void ChangeWaitingFormTransparency(object sender, EventArgs e)
        {
            // Each tick moves opacity by 0.01 and reverses direction at the bounds, so it swings
            // between about 0.5 and 0.9. At 5 ms ticks, a 40-step swing takes at least 200 ms.
            // Both branches hold the same logic; the invoked one runs through VoltageLabel, which
            // belongs to the same UI thread as the waiting form.
            if (Waiting.InvokeRequired)
            {
                Action action = () =>
                {
                    if (EnhanceOrReduce)
                        Waiting.Opacity = Waiting.Opacity + 0.01;
                    else
                        Waiting.Opacity = Waiting.Opacity - 0.01;
                    if (Waiting.Opacity >= 0.9 || Waiting.Opacity <= 0.5)
                        EnhanceOrReduce = !EnhanceOrReduce;
                };
                VoltageLabel.Invoke(action);
            }
            else
            {
                if (EnhanceOrReduce)
                    Waiting.Opacity = Waiting.Opacity + 0.01;
                else
                    Waiting.Opacity = Waiting.Opacity - 0.01;
                if (Waiting.Opacity >= 0.9 || Waiting.Opacity <= 0.5)
                    EnhanceOrReduce = !EnhanceOrReduce;
            }
        }

        /// <summary>
        /// Resets the record list to two empty columns: number at 36 px and start time at 118 px.
        /// It runs at startup and after a serial error, so stale slots disappear. Column titles
        /// come from the resources in the current culture.
        /// </summary>
        public void InitList()
        {
            if (listView1.InvokeRequired)  //判断该线程是否是UI线程，不是就返回true
            {
                Action action = () =>
                {
                    this.listView1.View = View.Details; //设置视图为详细列表
                    this.listView1.BeginUpdate();
                    this.listView1.Columns.Clear(); //清除原有的标题
                    this.listView1.Columns.Add(resourceManager.GetString("ExistingRecordListViewNo_Str"), 36, HorizontalAlignment.Center);
                    this.listView1.Columns.Add(resourceManager.GetString("ExistingRecordListViewStartTime_Str"), 118, HorizontalAlignment.Center);//添加标题
                    this.listView1.Items.Clear();   //清除原有的项

                    listView1.EndUpdate();  //结束数据更新，UI重绘
                };
                listView1.Invoke(action);
            }
            else
            {
                this.listView1.View = View.Details; //设置视图为详细列表
                this.listView1.BeginUpdate();
                this.listView1.Columns.Clear(); //清除原有的标题
                this.listView1.Columns.Add(resourceManager.GetString("ExistingRecordListViewNo_Str"), 36, HorizontalAlignment.Center);
                this.listView1.Columns.Add(resourceManager.GetString("ExistingRecordListViewStartTime_Str"), 118, HorizontalAlignment.Center);//添加标题
                this.listView1.Items.Clear();   //清除原有的项

                listView1.EndUpdate();  //结束数据更新，UI重绘
            }
        }

        /// <summary>
        /// One presence byte per slot from "Get Ext Record"; nonzero means the slot holds data.
        /// RecordHeaders keeps each present slot's header, indexed by slot.
        /// </summary>
        private byte[] RecordExistingTab = new byte[Constants.RecordNum];
        private OfflineRecordHeader_t[] RecordHeaders = new OfflineRecordHeader_t[Constants.RecordNum];
        /// <summary>
        /// Pass false when the caller already holds serialPortsSemaphore, as AutoDetect does during
        /// the handshake; pass true to have this method take and release it. Replies are read after
        /// a fixed 30 ms wait. Each present slot costs one more "Get Time Rec" exchange for its
        /// header, and absent slots get a no-data row. It must run on the UI thread because it
        /// edits listView1.
        /// </summary>
        private void RecordList_Load(bool semaphore_takegive)
        {
            if (semaphore_takegive)
                serialPortsSemaphore.WaitOne();
            try
            {
                listView1.Items.Clear();
                serialPort1.Write("Get Ext Record");
                Thread.Sleep(30);
                int readLength = serialPort1.BytesToRead;
                // Every pending byte is read, even past the table, so the port is empty before the
                // next command.
                for (int i = 0; i < readLength; i++)
                {
                    byte b = (byte)serialPort1.ReadByte();
                    if (i < RecordExistingTab.Length)
                        RecordExistingTab[i] = b;
                }
                // The loop stops at the shorter of the reply and the table: a 2-byte reply lists
                // only slots 1 and 2, and a 6-byte reply still lists 4.
                for (int i = 0; i < readLength && i < RecordExistingTab.Length; i++)
                {
                    if (RecordExistingTab[i] > 0)
                    {
                        byte[] buff = new byte[100];
                        ByteStructConverter bsc = new ByteStructConverter();
                        ListViewItem lv = new ListViewItem();
                        // The slot index in the command is 0-based, while the row text is 1-based.
                        serialPort1.Write("Get Time Rec" + i.ToString());
                        Thread.Sleep(30);
                        try
                        {
                            readLength = serialPort1.BytesToRead;
                            for (int j = 0; j < readLength; j++)
                            {
                                byte b = (byte)serialPort1.ReadByte();
                                if (j < buff.Length)
                                    buff[j] = b;
                            }
                        }
                        catch (Exception)
                        {
                            // On failure the list is left half built. The semaphore is returned
                            // only if this call took it.
                            SerialCommunicationErrorHandler();
                            if (semaphore_takegive)
                                serialPortsSemaphore.Release();
                            return;
                        }
                        // Up to 100 header bytes are kept, and BytesToStruct reads only the
                        // struct's size from the front. Each date and time field is padded to two
                        // digits in the row text.
                        RecordHeaders[i] = ((OfflineRecordHeader_t)bsc.BytesToStruct(buff, typeof(OfflineRecordHeader_t)));
                        string date = string.Format("{0:00}-{1:00}-{2:00} {3:00}:{4:00}:{5:00}", RecordHeaders[i].Year, RecordHeaders[i].Month, RecordHeaders[i].Day, RecordHeaders[i].Hour, RecordHeaders[i].Min, RecordHeaders[i].Sec);
                        lv.Text = (i + 1).ToString();
                        lv.SubItems.Add(date);
                        this.listView1.Items.Add(lv);
                    }
                    else
                    {
                        ListViewItem lv = new ListViewItem();
                        lv.Text = (i + 1).ToString();
                        lv.SubItems.Add(resourceManager.GetString("ExistingRecordListViewNoData_Str"));
                        this.listView1.Items.Add(lv);
                    }
                }
            }
            catch (Exception)
            {
                SerialCommunicationErrorHandler();
            }
            if (semaphore_takegive)
                serialPortsSemaphore.Release();
        }

        /// <summary>
        /// Lets AutoDetect run the list load on the UI thread. Invoke waits for the load to finish,
        /// so the semaphore AutoDetect holds stays held throughout.
        /// </summary>
        private void RecordList_Load_InvokeRequired(bool semaphore_takegive)
        {
            Action<bool> action = (x) =>
            {
                RecordList_Load(x);
            };
            if (VoltageLabel.InvokeRequired)
            {
                this.listView1.Invoke(action, semaphore_takegive);
            }
            else
            {
                action(semaphore_takegive);
            }
        }

        //Thread Safe Control Validating
        private void VoltageLabelUpdate(object str)
        {
            // The five label updaters below share one shape: run the setter directly on the UI
            // thread, or marshal it there with Invoke. Invoke blocks the polling thread until the
            // label is set.
            Action<string> action = (x) =>
            {
                VoltageLabel.Text = x.ToString();
            };
            if (VoltageLabel.InvokeRequired)
            {
                VoltageLabel.Invoke(action, str);
            }
            else
            {
                action((string)str);
            }
        }
        private void CurrentLabelUpdate(object str)
        {
            Action<string> action = (x) =>
            {
                CurrentLabel.Text = x.ToString();
            };
            if (CurrentLabel.InvokeRequired)
            {
                CurrentLabel.Invoke(action, str);
            }
            else
            {
                action((string)str);
            }
        }
        private void PowerLabelUpdate(object str)
        {
            Action<string> action = (x) =>
            {
                PowerLabel.Text = x.ToString();
            };
            if (PowerLabel.InvokeRequired)
            {
                PowerLabel.Invoke(action, str);
            }
            else
            {
                action((string)str);
            }
        }
        private void DPLabelUpdate(object str)
        {
            Action<string> action = (x) =>
            {
                DPLabel.Text = x.ToString();
            };
            if (DPLabel.InvokeRequired)
            {
                DPLabel.Invoke(action, str);
            }
            else
            {
                action((string)str);
            }
        }
        private void DMLabelUpdate(object str)
        {
            Action<string> action = (x) =>
            {
                DMLabel.Text = x.ToString();
            };
            if (DMLabel.InvokeRequired)
            {
                DMLabel.Invoke(action, str);
            }
            else
            {
                action((string)str);
            }
        }
        /// <summary>
        /// Text and color are set in the same UI pass, so a red "no ports" hint never shows in the
        /// previous color.
        /// </summary>
        private void WaitingLabelUpdate(object str, Color color)
        {
            Action<string> action = (x) =>
            {
                Waiting.WaitingLbl.Text = x.ToString();
                Waiting.WaitingLbl.ForeColor = color;
            };
            if (Waiting.WaitingLbl.InvokeRequired)
            {
                Waiting.WaitingLbl.Invoke(action, str);
            }
            else
            {
                action((string)str);
            }
        }
        /// <summary>
        /// Show and hide are marshalled through the waiting label because AutoDetect calls them
        /// from its worker thread.
        /// </summary>
        private void WaitingForm_Show()
        {
            Action action = () =>
            {
                Waiting.Show();
            };
            if (Waiting.InvokeRequired)
            {
                Waiting.WaitingLbl.Invoke(action);
            }
            else
            {
                action();
            }
        }
        private void WaitingForm_Hide()
        {
            Action action = () =>
            {
                Waiting.Hide();
            };
            if (Waiting.InvokeRequired)
            {
                Waiting.WaitingLbl.Invoke(action);
            }
            else
            {
                action();
            }
        }
        /// <summary>
        /// Keeps readings about seven characters wide including the unit. Values below 10 get four
        /// decimals, so 5.1234 gives "5.1234V". Other values get at least two integer digits and
        /// three decimals, so 12.3456 gives "12.346A". Values of 100 or more come out wider.
        /// </summary>
        private string PrintDoubleWithLength7(Double value,string unit)
        {
            if (value < 10)
            {
                return string.Format("{0:0.0000}" + unit, value);
            }
            else
            {
                return string.Format("{0:00.000}" + unit, value);
            }
        }



        /// <summary>
        /// Runs in the constructor on the UI thread, before InitializeComponent. Only the calling
        /// thread's culture changes, so worker threads that load strings set it again themselves.
        /// </summary>
        private void Refresh_Language()
        {
            SystemForceLanguage = AppSettings.Language;

            if (SystemForceLanguage != "Auto")
            {
                SystemForceLanguageEnable = true;
            }
            else
            {
                SystemForceLanguageEnable = false;
            }
            if (SystemForceLanguageEnable == true)
            {
                //在Main开头强制设定了
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(SystemForceLanguage);
            }
        }
        /// <summary>
        /// Ticks the language item that matches the setting; any other value leaves all items
        /// unticked. The match is exact and case-sensitive, so the Japanese item ticks only for
        /// "ja-jp", the value its click handler writes.
        /// </summary>
        private void Refresh_Language_Checking()
        {
            switch (SystemForceLanguage)
            {
                case "Auto": LanguageAutoToolStripMenuItem.Checked = true; break;
                case "en-US": LanguageEnglishToolStripMenuItem.Checked = true; break;
                case "zh-TW": LanguageTraditionalChineseToolStripMenuItem.Checked = true; break;
                case "zh-CN": ChineseSimplifiedToolStripMenuItem.Checked = true; break;
                case "ja-jp": LanguageJapaneseToolStripMenuItem.Checked = true; break;
            }
        }

        /// <summary>
        /// Polls the meter roughly every 130 ms, a 30 ms reply wait plus a 100 ms sleep, while
        /// connected and allowed. The semaphore is released before parsing, so the port is free
        /// while the labels update. Up to 100 reply bytes go into a buffer reused across polls, and
        /// BytesToStruct reads only the USBMeterData_t size from its front.
        /// </summary>
        public void USBMeter_Update_Thread()
        {
            ByteStructConverter bsc = new ByteStructConverter();
            byte[] tempbuff = new byte[100];
            int readLength;
            string temp;
            while (true)
            {
                if (DeviceConnected == true && USBMeterUpdate == true) 
                {
                    serialPortsSemaphore.WaitOne();
                    try
                    {
                        serialPort1.Write("Get Meter Data");
                        Thread.Sleep(30);
                        readLength = serialPort1.BytesToRead;
                        for (int i = 0; i < readLength; i++)
                        {
                            byte b = (byte)serialPort1.ReadByte();
                            if (i < tempbuff.Length)
                                tempbuff[i] = b;
                        }
                    }
                    catch (Exception)
                    {
                        SerialCommunicationErrorHandler();
                    }
                    serialPortsSemaphore.Release();
                    USBMeterData = (USBMeterData_t)bsc.BytesToStruct(tempbuff, USBMeterData.GetType());
                    temp = PrintDoubleWithLength7(USBMeterData.Voltage, "V");
                    VoltageLabelUpdate(temp);
                    temp = PrintDoubleWithLength7(USBMeterData.Current, "A");
                    CurrentLabelUpdate(temp);
                    temp = PrintDoubleWithLength7(USBMeterData.Power, "W");
                    PowerLabelUpdate(temp);
                    temp = string.Format("D+ {0:0.00}V", USBMeterData.VolatgeDP);
                    DPLabelUpdate(temp);
                    temp = string.Format("D- {0:0.00}V", USBMeterData.VoltageDM);
                    DMLabelUpdate(temp);
                }
                Thread.Sleep(100);
            }
        }

        //Serial Port Auto Detction Method
        private static void CallWithTimeout(Action action, int timeoutMilliseconds)
        {
            // Runs the action on a task and waits up to the given time; 500 means a 0.5 s wait. On
            // timeout it throws TimeoutException while the task keeps running, so a hung Open or
            // Close is left behind instead of blocking AutoDetect.
            if (System.Threading.Tasks.Task.Factory.StartNew(() => action()).Wait(TimeSpan.FromSeconds(timeoutMilliseconds / 1000.0)))
                return;
            throw new TimeoutException();
        }

        /// <summary>
        /// Connection loop for the whole life of the process. While disconnected, it holds
        /// serialPortsSemaphore for one full scan, so no other thread touches the port while ports
        /// are opened and closed. On success it reads the firmware version, loads the record list
        /// and sets DeviceConnected, which stops scanning until SerialCommunicationErrorHandler
        /// clears it.
        /// </summary>
        public void AutoDetect()
        {
            //因为开的是新线程，当访问GUI的时候，弹出异常：“线程间操作无效: 从不是创建控件“chart1”的线程访问它”。
            //在Main线程中强制设定线程语言格式等价于.CHS，但是子线程需要重新设定
            if (SystemForceLanguageEnable == true)
            {
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(SystemForceLanguage);
            }
            string rx = null;
            while (true)
            {
                if (DeviceConnected == false)
                {
                    // The disconnected tier is applied before the scan, so controls are off while
                    // no port is ready.
                    Run_Threads_Status_Machine();
                    WaitingForm_Show();
                    serialPortsSemaphore.WaitOne();
                    string[] ports = SerialPort.GetPortNames(); //确定当前机器上所有可用的串口
                    //Test if there is any COM available;
                    string availablePorts = "";
                    foreach (String s in ports)
                    {
                        availablePorts += s + " ";
                    }
                    applicationLog.WriteLog("Available Ports:\r\n" + availablePorts);
                    // With no ports at all, a red hint stays on the waiting form and the scan
                    // repeats after 100 ms.
                    if ((ports == null) || (ports.Length == 0))
                    {
                        WaitingLabelUpdate(resourceManager.GetString("NoAvailableVirtualCOMPort"), Color.Red);
                    }
                    else
                    {
                        WaitingLabelUpdate(resourceManager.GetString("WaitingForDevice"), Color.DimGray);
                        foreach (string portString in ports)
                        {
                            //Open port
                            applicationLog.WriteLog("About to connect to " + portString);
                            if (!string.IsNullOrEmpty(portString))//如果该端口不为空
                            {
                                try
                                {
                                    applicationLog.WriteLog("About to open " + portString);
                                    serialPort1.PortName = portString;
                                    // Each candidate port gets a 64 KiB read buffer and a 100 ms
                                    // write timeout, so a device that never accepts data fails
                                    // quickly and the next port is tried.
                                    serialPort1.ReadBufferSize = 65536;
                                    serialPort1.WriteTimeout = 100;
                                    try
                                    {
                                        CallWithTimeout(serialPort1.Open, 500);
                                    }
                                    catch (Exception ex)
                                    {
                                        applicationLog.WriteLog("Timeout while opening " + portString + "\r\n" + ex.ToString() + "\r\nAbout to try on next port.");
                                        CallWithTimeout(serialPort1.Close, 500);
                                        continue;
                                    }
                                    // Stale bytes from earlier traffic are dropped, so the
                                    // handshake reply is read alone.
                                    serialPort1.DiscardInBuffer();
                                    serialPort1.DiscardOutBuffer();

                                    //Send handshake
                                    applicationLog.WriteLog("Trying to send handshake");
                                    try
                                    {
                                        serialPort1.Write("This is control");
                                    }
                                    catch (Exception ex)
                                    {
                                        applicationLog.WriteLog("Timeout while writing serial buffer,\r\nAbout to try on next port.");
                                        CallWithTimeout(serialPort1.Close, 500);
                                        continue;
                                    }
                                    applicationLog.WriteLog("Handshake packet written");
                                    Thread.Sleep(100);
                                    rx = null;
                                    //Read reply
                                    applicationLog.WriteLog("About to read rx buffer, size:" + serialPort1.BytesToRead.ToString());
                                    // ReadExisting returns everything buffered after the 100 ms
                                    // wait. Any bytes beyond "Roger" make the comparison below
                                    // fail, and the port is skipped.
                                    if (serialPort1.BytesToRead > 0)
                                    {
                                        rx = serialPort1.ReadExisting();
                                    }
                                    else
                                    {
                                        rx = null;
                                    }
                                    //Validate
                                    applicationLog.WriteLog("About to verify reply");
                                    // Only the exact reply "Roger" is accepted. A null rx, meaning
                                    // nothing was received, compares unequal, so the port is
                                    // closed and the next one tried.
                                    if (string.Compare(rx, "Roger") == 0)
                                    {
                                        applicationLog.WriteLog("Handshake success on " + portString);
                                        //Get Version 
                                        serialPort1.Write("Get FW Version");
                                        Thread.Sleep(50);
                                        rx = serialPort1.ReadExisting();
                                        // Trim removes leading and trailing 'V' characters, so the
                                        // reply "V1.2.3" is compared as "1.2.3" against the
                                        // application's ProductVersion. A mismatch only shows a
                                        // hint, and the connection still goes ahead.
                                        rx = rx.Trim('V');
                                        if (string.Compare(rx, AppVersion) != 0)
                                        {
                                            //Need Firmware Update
                                            System.Windows.Forms.MessageBox.Show(resourceManager.GetString("SWFWVersionMismatchHint"), resourceManager.GetString("Hint"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                                        }
                                        FWVersion = rx;
                                        WaitingLabelUpdate(resourceManager.GetString("DeviceConnected"), Color.Green);
                                        Thread.Sleep(200);
                                        // Passes false because this thread already holds
                                        // serialPortsSemaphore. The load runs on the UI thread and
                                        // finishes before DeviceConnected is set.
                                        RecordList_Load_InvokeRequired(false);
                                        DeviceConnected = true;
                                        WaitingForm_Hide();
                                        // The break leaves this port open and connected; the
                                        // semaphore is released after the loop.
                                        break;
                                    }
                                    else
                                    {
                                        applicationLog.WriteLog("Wrong reply:" + rx + ",\r\nAbout to try on next port.");
                                        CallWithTimeout(serialPort1.Close, 500);
                                    }
                                }
                                catch (InvalidOperationException ex)
                                {
                                    // Any failure on this port closes it, and the scan moves on to
                                    // the next one.
                                    CallWithTimeout(serialPort1.Close, 500);
                                }
                                catch (Exception ex)
                                {
                                    CallWithTimeout(serialPort1.Close, 500);
                                }
                            }
                        }
                    }
                    serialPortsSemaphore.Release();
                }//End of if(DeviceConnected == false)
                else
                {
                    // While connected, this branch only keeps the status machine applied and the
                    // waiting form hidden.
                    Run_Threads_Status_Machine();
                    WaitingForm_Hide();
                    Thread.Sleep(100);
                }
                Thread.Sleep(100);
            }//End of while(true)
        }

        /// <summary>
        /// A manual refresh takes the semaphore itself, unlike the load during the handshake.
        /// </summary>
        private void GetOfflineDataList_Button_Click(object sender, EventArgs e)
        {
            RecordList_Load(true);
        }

        /// <summary>
        /// Series are looked up by their designer names, so renaming a series in the designer
        /// breaks these lookups. int.Parse throws if CurveWidth is not an integer string. Each
        /// axis's label color follows its curve's color.
        /// </summary>
        public void Chart_Apply_Settings()
        {
            int temp = int.Parse(AppSettings.CurveWidth);
            chart.Series["电压"].BorderWidth = temp;
            chart.Series["电流"].BorderWidth = temp;
            chart.Series["能量占比"].BorderWidth = temp;

            chart.Series["电压"].Enabled = AppSettings.IsVoltageCurveEnabled;
            chart.Series["电流"].Enabled = AppSettings.IsCurrentCurveEnabled;
            chart.Series["能量占比"].Enabled = AppSettings.IsEnergyProportionCurveEnabled;

            chart.Series["电压"].Color = AppSettings.VoltageCurveColor;
            chart.Series["电流"].Color = AppSettings.CurrentCurveColor;
            chart.Series["能量占比"].Color = AppSettings.EnergyProportionColor;

            chart.ChartAreas[0].AxisY.LabelStyle.ForeColor = AppSettings.VoltageCurveColor;
            chart.ChartAreas[0].AxisY2.LabelStyle.ForeColor = AppSettings.CurrentCurveColor;
        }
        /// <summary>
        /// An empty DiagramTitle hides the title instead of showing a blank one.
        /// </summary>
        public void Chart_Apply_Title()
        {
            if (DiagramTitle == "")
            {
                chart.Titles[0].Visible = false;
                return;
            }
            chart.Titles[0].Text = DiagramTitle;
            chart.Titles[0].Visible = true;
        }

        /// <summary>
        /// Sets the legend texts, styles and scroll steps, then draws a placeholder chart. The X
        /// axis scrolls in steps of at least 0.01 seconds.
        /// </summary>
        private void Chart_StartupInit()
        {
            //Initialize curve name
            chart.Series["电压"].LegendText = resourceManager.GetString("LegendVoltage");
            chart.Series["电流"].LegendText = resourceManager.GetString("LegendCurrent");
            chart.Series["能量占比"].LegendText = resourceManager.GetString("LegendEnergyProportion");
            Chart_Apply_Settings();
            
            // The placeholder record has two zero samples followed by the end marker, voltage
            // 0xFFFF and current 0xFFFF, at one second per sample. ShowCurrentChart then draws two
            // zero points.
            new byte[] { 0, 0, 0, 0, 0, 0, 0, 0, 0xff, 0xff, 0xff, 0xff }.CopyTo(CurrentReadRecord, 0);
            CurrentReadRecordHeader.RecordFrequency = 1;
            chart.ChartAreas[0].AxisY.LabelStyle.Format = "0.##";
            chart.ChartAreas[0].AxisY2.LabelStyle.Format = "0.##";
            chart.ChartAreas[0].AxisX.ScaleView.SmallScrollMinSize = 0.01;
            chart.ChartAreas[0].AxisX.ScaleView.SmallScrollMinSizeType = DateTimeIntervalType.Seconds;
            chart.ChartAreas[0].AxisX.ScaleView.SmallScrollSizeType = DateTimeIntervalType.Seconds;

            ShowCurrentChart();
        }

        /// <summary>
        /// Fills the seconds-per-point and point-count values into localized format strings.
        /// </summary>
        private void UpdateRecordMetaData(int frequency, int pointCount)
        {
            RecordInfoPointIntervalLabel.Text = string.Format(resourceManager.GetString("RecordMetadataxSecPerPoint"), frequency);
            RecordInfoPointNumLabel.Text = string.Format(resourceManager.GetString("RecordMetadataLengthxPoints"), pointCount);
        }
        /// <summary>
        /// For callers on other threads. Invoke blocks until the labels are set.
        /// </summary>
        public void UpdateRecordMetaDataInvokeRequired(int frequency, int pointCount)
        {
            Action<int, int> action = (x, y) =>
            {
                UpdateRecordMetaData(x, y);
            };
            mainForm.Invoke(action, frequency, pointCount);
        }

        /// <summary>
        /// Platform voltage is energy over capacity, Wh over Ah: 10 Wh over 2 Ah shows 5 V. The
        /// duration is split into days and clock time: 90061 s gives 1 day, hours 25-24=1, minutes
        /// 1501-60-1440=1 and seconds 1, shown as 01:01:01 after the day count.
        /// </summary>
        private void UpdateRecordSummaryData(double capacity, double energy, int timeInSec)
        {
            RecordSummaryCapacityLabel.Text = string.Format(resourceManager.GetString("RecordSummaryDataCapacityxAh"), capacity);
            RecordSummaryEnergyLabel.Text = string.Format(resourceManager.GetString("RecordSummaryDataEnergyxWh"), energy);
            RecordSummaryPlatformVoltageLabel.Text = string.Format(resourceManager.GetString("RecordSummaryDataPlatformxV"), energy / capacity);
            int sec = timeInSec % 60;
            int days = timeInSec / 86400;
            int hour = timeInSec / 3600 - days * 24;
            int mins = timeInSec / 60 - hour * 60 - days * 1440;
            RecordSummaryLastingTimeLabel.Text = string.Format(resourceManager.GetString("RecordSummaryDataTimeLengthxDay"), days) + string.Format("{0:00}:{1:00}:{2:00}", hour, mins, sec);
        }

        public void UpdateRecordSummaryDataInvokeRequired(double capacity, double energy, int timeInSec)
        {
            Action<double, double, int> action = (x, y, z) =>
            {
                UpdateRecordSummaryData(x, y, z);
            };
            mainForm.Invoke(action, capacity, energy, timeInSec);
        }

        /// <summary>
        /// Rebuilds all three curves and the summary from CurrentReadRecord and its header. Each
        /// sample is two little-endian 16-bit values: voltage in mV and current in units of 0.1 mA.
        /// For example, bytes 88 13 10 27 decode to 5000 mV = 5.000 V and 10000 = 1.0000 A. The
        /// sample 0xFFFF/0xFFFF ends the record.
        /// </summary>
        private void ShowCurrentChart()
        {
            int voltageMax = 0, currentMax = 0;
            int voltageMin = 0xFFFF, currentMin = 0xFFFF;
            int captureTimeInSec = 0, locationIndexInSec = 0;
            // This is the number of samples per hour: 3600 divided by seconds per sample. Dividing
            // current by it turns one sample into Ah. At 1 s per sample, 2 A adds 2/3600 ≈
            // 0.000556 Ah; at 10 s per sample the divisor is 360 and the same 2 A adds 0.00556 Ah.
            float onesecTime = 3600f / CurrentReadRecordHeader.RecordFrequency;
            Capacity = 0;
            Energy = 0;
            double meter_voltage = 0, meter_current = 0;

            // X values are times counted from a fixed base instant; only the offset from it
            // matters for the labels.
            DateTime pointTime = new DateTime(2013, 4, 1, 0, 0, 0);
            // A full record has no end marker, so it keeps all 3840 samples.
            CurrentReadRecordPointCount = Constants.RecordMaxLength / 4;
            chart.Series["电压"].Points.Clear();
            chart.Series["电流"].Points.Clear();
            chart.Series["能量占比"].Points.Clear();
            chart.Series["电压"].XValueType = ChartValueType.DateTime;
            chart.Series["电流"].XValueType = ChartValueType.DateTime;
            chart.Series["能量占比"].XValueType = ChartValueType.DateTime;

            for (int i = 0; i < Constants.RecordMaxLength / 4; i++)
            {
                int vol = CurrentReadRecord[i * 4] + (CurrentReadRecord[i * 4 + 1] << 8);
                int cur = CurrentReadRecord[i * 4 + 2] + (CurrentReadRecord[i * 4 + 3] << 8);
                // At the marker, the last sample's increment, which was added after its running
                // total was stored, is taken back. Capacity and Energy then equal the last stored
                // running totals. The marker's index becomes the point count.
                if (vol == 0xffff && cur == 0xffff)
                {
                    Capacity -= meter_current / onesecTime;
                    Energy -= meter_current * meter_voltage / onesecTime;
                    CurrentReadRecordPointCount = i;
                    break;
                }
                // Minimum and maximum are tracked in raw units and converted after the loop.
                if (voltageMax < vol)
                    voltageMax = vol;
                if (currentMax < cur)
                    currentMax = cur;
                if (voltageMin > vol)
                    voltageMin = vol;
                if (currentMin > cur)
                    currentMin = cur;

                meter_voltage = vol * 1e-3;
                meter_current = cur * 1e-4;
                // captureTimeInSec ends as the start time of the last sample, and
                // locationIndexInSec as the number of samples drawn.
                captureTimeInSec = i * CurrentReadRecordHeader.RecordFrequency;
                locationIndexInSec = i + 1;

                // Running totals up to this point, so the first is zero and the last equals the
                // final totals. The cursor readout and CSV export divide these by the final totals
                // to get percentages.
                EnergyRecordTab[i] = Energy;
                CapacityRecordTab[i] = Capacity;

                Capacity += meter_current / onesecTime;
                Energy += meter_current * meter_voltage / onesecTime;

                chart.Series["电压"].Points.AddXY(pointTime, meter_voltage);
                chart.Series["电流"].Points.AddXY(pointTime, meter_current);

                pointTime = pointTime.AddSeconds(CurrentReadRecordHeader.RecordFrequency);
            }
            double voltage_max_f = voltageMax * 0.001;
            double current_max_f = currentMax * 0.0001;
            double voltage_min_f = voltageMin * 0.001;
            double current_min_f = currentMin * 0.0001;

            #region Auto Scaling ProportionedToMinimumUnit ,Minimum Unit is 0.1V or 0.1A
            // The maximum rounds up to the next 0.1 step and the minimum rounds down. A voltage
            // range of 4.987 to 5.123 V becomes 4.9 to 5.2 V.
            voltage_max_f = ((int)(voltage_max_f / 0.1) + 1) * 0.1;
            current_max_f = ((int)(current_max_f / 0.1) + 1) * 0.1;
            voltage_min_f = ((int)(voltage_min_f / 0.1)) * 0.1;
            current_min_f = ((int)(current_min_f / 0.1)) * 0.1;

            // Five equal grid steps lie between the rounded limits: 4.9 to 5.2 V gives a 0.06 V
            // interval.
            double voltageInterval = (voltage_max_f - voltage_min_f) / 5;
            double currentInterval = (current_max_f - current_min_f) / 5;
            #endregion

            #region Print Proportion Data,和电压共享坐标系,彼时电压越界时该值也会超过两坐标轴极限
            chart.ChartAreas[0].AxisY.Maximum = voltage_max_f;
            chart.ChartAreas[0].AxisY2.Maximum = current_max_f;

            chart.ChartAreas[0].AxisY.Minimum = voltage_min_f;
            chart.ChartAreas[0].AxisY2.Minimum = current_min_f;
            
            chart.ChartAreas[0].AxisY.Interval = voltageInterval;
            chart.ChartAreas[0].AxisY2.Interval = currentInterval;

            pointTime = new DateTime(2013, 4, 1, 0, 0, 0);
            // The energy share is drawn on the voltage axis, with 0% at its minimum and 100% at
            // its maximum. With an axis from 4.9 to 5.2 V, a 50% share is plotted at 5.05.
            for (int i = 0; i < CurrentReadRecordPointCount; i++)
            {
                double Energy_Proportion = EnergyRecordTab[i] / EnergyRecordTab[CurrentReadRecordPointCount - 1];
                chart.Series["能量占比"].Points.AddXY(pointTime, Energy_Proportion * (voltage_max_f - voltage_min_f) + voltage_min_f);

                pointTime = pointTime.AddSeconds(CurrentReadRecordHeader.RecordFrequency);
            }
            #endregion

            chart.ChartAreas[0].AxisX.IntervalType = DateTimeIntervalType.Seconds;
            // Five X grid intervals span the record. Integer division gives 719 s for a 3596 s
            // record.
            chart.ChartAreas[0].AxisX.Interval = captureTimeInSec / 5;
            chart.ChartAreas[0].AxisX.IsMarginVisible = false;
            // Records up to one day label the X axis with clock time; longer ones use day and
            // hour.
            if (captureTimeInSec <= 86400)
            {
                chart.ChartAreas[0].AxisX.LabelStyle.Format = "HH:mm:ss";
            }
            else
            {
                chart.ChartAreas[0].AxisX.LabelStyle.Format = "dd HH:mm";
            }
            UpdateRecordMetaData(CurrentReadRecordHeader.RecordFrequency, locationIndexInSec);
            UpdateRecordSummaryData(Capacity, Energy, captureTimeInSec);
            // Marks the chart as offline data, so the cursor, save and export read
            // CurrentReadRecord and its tables.
            IsChartPrintedByOnlineRecord = false;
        }

        /// <summary>
        /// Wheel up halves the visible X range around the mouse: a view of 0 to 100 with the mouse
        /// at 40 becomes 15 to 65. Wheel down resets zoom on both axes. Exceptions from the zoom
        /// calls are swallowed.
        /// </summary>
        private void chData_MouseWheel(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Delta < 0)
                {
                    chart.ChartAreas[0].AxisX.ScaleView.ZoomReset();
                    chart.ChartAreas[0].AxisY.ScaleView.ZoomReset();
                }
                if (e.Delta > 0)
                {
                    double xMin = chart.ChartAreas[0].AxisX.ScaleView.ViewMinimum;
                    double xMax = chart.ChartAreas[0].AxisX.ScaleView.ViewMaximum;
                    double posXStart = chart.ChartAreas[0].AxisX.PixelPositionToValue(e.Location.X) - (xMax - xMin) / 4;
                    double posXFinish = chart.ChartAreas[0].AxisX.PixelPositionToValue(e.Location.X) + (xMax - xMin) / 4;
                    chart.ChartAreas[0].AxisX.ScaleView.Zoom(posXStart, posXFinish);
                }
            }
            catch { }
        }
        #endregion

        /// <summary>
        /// Transfers the selected slot's full 15360-byte record and redraws the chart. It needs a
        /// selected item, which listView1_DoubleClick checks, and returns early for an empty slot.
        /// It runs on the UI thread and keeps the window responsive with Application.DoEvents
        /// between 20 ms reads, while holding serialPortsSemaphore the whole time. The loop ends
        /// only when exactly 15360 bytes have arrived or a read throws.
        /// </summary>
        private void GetSelectedRecord()
        {
            int SelectedIndex = listView1.SelectedItems[0].Index;
            int CurrentSwapSize = 0;
            if (RecordExistingTab[SelectedIndex] == 0)
                return;

            CurrentReadRecordIndex = SelectedIndex;
            // The header saved during the list load supplies the sample interval for the new
            // chart.
            CurrentReadRecordHeader = RecordHeaders[CurrentReadRecordIndex];
            progressForm.label1.ForeColor = Color.Gray;
            progressForm.label1.Text = resourceManager.GetString("TransferringRecordx") + (SelectedIndex + 1).ToString() + "...";
            progressForm.progressBar1.Maximum = Constants.RecordMaxLength;
            progressForm.progressBar1.Value = 0;
            progressForm.progressBar1.ForeColor = Color.Blue;
            progressForm.PercentLbl.Text = "   0%";
            progressForm.Opacity = 0.9;
            progressForm.Show();

            serialPortsSemaphore.WaitOne();
            try
            {
                serialPort1.Write("Get Data Rec" + SelectedIndex.ToString());
                while (true)
                {
                    // Each read is capped at the bytes still missing, so the buffer never
                    // overruns. At 7680 bytes the progress shows 50%.
                    int readLength = Math.Min(serialPort1.BytesToRead, Constants.RecordMaxLength - CurrentSwapSize);
                    for (int i = 0; i < readLength; i++)
                    {
                        CurrentReadRecord[CurrentSwapSize + i] = (byte)serialPort1.ReadByte();
                    }
                    CurrentSwapSize += readLength;
                    var percentage = (int)(100.0f * ((float)(CurrentSwapSize) / Constants.RecordMaxLength));
                    progressForm.PercentLbl.Text = string.Format("{0:  0}%", percentage);
                    progressForm.progressBar1.Value = CurrentSwapSize;
                    // DoEvents repaints the progress form, since this loop occupies the UI thread.
                    Application.DoEvents();
                    Thread.Sleep(20);
                    if (CurrentSwapSize == Constants.RecordMaxLength)
                        break;
                }
            }
            catch (Exception)
            {
                SerialCommunicationErrorHandler();
                progressForm.Hide();
                // The buffer holds part of this record and part of the last one: nothing to show
                // or save.
                RecordOpen = false;
                serialPortsSemaphore.Release();
                return;
            }
            serialPortsSemaphore.Release();
            progressForm.label1.Text = resourceManager.GetString("GeneratingDiagram");
            Application.DoEvents();

            // The chart is built after the semaphore is released. RecordOpen becomes true only
            // after a complete transfer.
            ShowCurrentChart();
            RecordOpen = true;
            progressForm.Hide();
            Focus();
        }

        #region View for Captured Data
        /// <summary>
        /// RecordTransferring is set around the transfer so the status machine disables conflicting
        /// controls. It is cleared before the final pass, which re-enables them. The transfer runs
        /// synchronously on the UI thread.
        /// </summary>
        private void listView1_DoubleClick(object sender, EventArgs e)
        {
            if (RecordTransferring || RecordTransferForbidden)
                return;
            if (listView1.SelectedItems.Count == 0)
                return;
            GetOfflineDataList_Button.Enabled = false;
            RecordTransferring = true;
            Run_Threads_Status_Machine();
            GetSelectedRecord();
            RecordTransferring = false;

            GetOfflineDataList_Button.Enabled = true;
            Run_Threads_Status_Machine();
        }

        private void listView1_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Shows readings for the data point under the mouse. HitTest gives the point's index
        /// within its series. Offline curves hold one point per sample in every series, so the same
        /// index reads voltage and current. Online data maps the index through onlineRecord first;
        /// offline data uses the running-total tables.
        /// </summary>
        private void chart_MouseMove(object sender, MouseEventArgs e)
        {
            var pos = e.Location;
            prevPosition = pos;

            int index = chart.HitTest(pos.X, pos.Y, ChartElementType.DataPoint).PointIndex;
            // A miss (-1) takes the N/A branch.
            if(index>=0)
            {
                chart.ChartAreas[0].CursorX.Interval = 0d;
                chart.ChartAreas[0].CursorX.LineColor = Color.DarkCyan;
                chart.ChartAreas[0].CursorX.LineWidth = 2;
                chart.ChartAreas[0].CursorX.Interval = 0d;
                chart.ChartAreas[0].CursorX.SetCursorPixelPosition(pos, false);
                chart.ChartAreas[0].CursorY.Interval = 0d;

                double voltage = chart.Series["电压"].Points[index].YValues[0];
                double current = chart.Series["电流"].Points[index].YValues[0];
                double energy_proportion;
                double capacity_proportion;
                int time_in_sec;
                string temp;
                if (IsChartPrintedByOnlineRecord == true)
                {
                    // The calibrated index, not the raw series index, selects the online
                    // percentages and time, and it is also the point number shown.
                    int calibratedIndex = onlineRecord.GetCalibratedIndex(index);
                    energy_proportion = onlineRecord.GetEnergyPercentageAtIndex(calibratedIndex);
                    capacity_proportion = onlineRecord.GetCapacityPercentageAtIndex(calibratedIndex);
                    time_in_sec = onlineRecord.GetTimeInSecAtIndex(calibratedIndex);
                    ThisPointDataLabel.Text = string.Format(resourceManager.GetString("CursorPointx"), calibratedIndex); ;
                }
                else
                {
                    // Shares are relative to the final totals, so the last point reads 100%.
                    energy_proportion = EnergyRecordTab[index] / Energy;
                    capacity_proportion = CapacityRecordTab[index] / Capacity;
                    // Elapsed time counts from the first sample: at 2 s per point, index 45 is 90
                    // s and shows as 00:01:30 after a day count of 0.
                    time_in_sec = CurrentReadRecordHeader.RecordFrequency * index;
                    ThisPointDataLabel.Text = string.Format(resourceManager.GetString("CursorPointx"), index);
                }
                temp = PrintDoubleWithLength7(voltage, "V");
                ThisPointVoltageLabel.Text = temp;
                temp = PrintDoubleWithLength7(current, "A");
                ThisPontCurrentLabel.Text = temp;
                temp = PrintDoubleWithLength7(current * voltage, "W");
                ThisPointPowerLabel.Text = temp;
                temp = string.Format(resourceManager.GetString("CursorPointOfxPercentCapacity"), capacity_proportion * 100);
                ThisPointOfCapacityLabel.Text = temp;
                temp = string.Format(resourceManager.GetString("CursorPointOfxPercentEnergy"), energy_proportion * 100);
                ThisPointOfEnergyLabel.Text = temp; int sec = time_in_sec % 60;
                int days = time_in_sec / 86400;
                int hour = time_in_sec / 3600 - days * 24;
                int mins = time_in_sec / 60 - hour * 60 - days * 1440;
                ThisPointTimeLabel.Text = string.Format("{0}", days) + resourceManager.GetString("DayUnit") + string.Format("{0:00}:{1:00}:{2:00}", hour, mins, sec);
            }
            else//Set all labels to N/A
            {
                ThisPointDataLabel.Text = resourceManager.GetString("CursorNotAtPoint");
                ThisPointVoltageLabel.Text = "N/A";
                ThisPontCurrentLabel.Text = "N/A";
                ThisPointPowerLabel.Text = "N/A";
                ThisPointTimeLabel.Text = "N/A";
                ThisPointOfCapacityLabel.Text = "N/A";
                ThisPointOfEnergyLabel.Text = "N/A";

                // Only the cursor line's color is changed here; its position is left as it was.
                chart.ChartAreas[0].CursorX.LineColor = Color.Transparent;
            }
        }
        #endregion

        #region PD Listener

        private void ThisPointOfEnergyLabel_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// PDListen_Exit_Flag is how the listener thread is told to stop; it checks the flag
        /// between reads and then runs the exit handshake. PDListen_Running feeds the status
        /// machine.
        /// </summary>
        private bool PDListen_Exit_Flag = false;
        private bool PDListen_Running = false;
        /// <summary>
        /// Most recent Source Capability message seen, live or from a loaded stream. It is cleared
        /// when the list is cleared or when listening ends.
        /// </summary>
        public PDPacket LstSrcCapabilityMsg;

        //The Thread Funcrion For Parsing the Packet Received
        private void PDListen_Thread_Exit_Context()
        {
            // Tells the meter to leave PD mode, then waits with no time limit for the exact reply
            // "Exited". Input is discarded right after the command, so buffered packet bytes are
            // not mistaken for the reply. On a serial error it releases the semaphore itself and
            // returns early.
            try
            {
                serialPort1.DiscardOutBuffer();
                serialPort1.Write("Exit PD Listen");
                serialPort1.DiscardInBuffer();
            }
            catch (Exception e)
            {
                SerialCommunicationErrorHandler();
                serialPortsSemaphore.Release();
                this.Hide();
                return;
            }
            while (true)
            {
                string RespondStr = null;
                try
                {
                    Serial_Read_Packet(ref RespondStr);
                }
                catch(Exception e)
                {
                    SerialCommunicationErrorHandler();
                    serialPortsSemaphore.Release();
                    this.Hide();
                    return;
                }
                if (String.Compare(RespondStr, "Exited") == 0)
                    break;
                Application.DoEvents();
                Thread.Sleep(10);
            }
            // The release on a normal exit, matching the WaitOne in PDListen_Thread.
            // PDListen_Running is cleared only after it, so the status machine re-enables controls
            // once the port is free.
            serialPortsSemaphore.Release();
            PDListen_Running = false;
            // The listener forms are closed on the UI thread through Invoke.
            Action closePDForm = () =>
            {
                pdListenerForm.Close();
                pdListenerDiagramForm.Close();
            };
            RunOnUIThread(closePDForm);
            LstSrcCapabilityMsg = null;
        }

        private void Serial_Send_Roger()
        {
            serialPort1.Write("Roger");
        }
        /// <summary>
        /// Leaves buff unchanged when nothing is pending. Otherwise it waits 2 ms so the rest of a
        /// short reply can arrive, then takes everything buffered. Callers compare the whole reply,
        /// so a reply split across two reads or joined to another is not recognized.
        /// </summary>
        private void Serial_Read_Packet(ref string buff)
        {
            if (serialPort1.BytesToRead > 0)
            {
                Thread.Sleep(2);
                buff = serialPort1.ReadExisting();
            }
        }
        /// <summary>
        /// Invoke blocks the calling thread until the delegate has run on the UI thread.
        /// </summary>
        public void RunOnUIThread(Action del)
        {
            mainForm.Invoke(del);
        }
        /// <summary>
        /// Runs one listening session. It prepares the listener form, takes serialPortsSemaphore
        /// and keeps it until the session ends, then goes through three phases: wait for "Entered",
        /// wait for the CC pin report, then read 40-byte frames until asked to exit. Each reply in
        /// the first two phases is acknowledged with "Roger". Every error path releases the
        /// semaphore and clears PDListen_Running.
        /// </summary>
        private void PDListen_Thread()
        {
            //Init a few resources
            Action a1 = () =>
            {
                //因为开的是新线程，当访问GUI的时候，弹出异常：“线程间操作无效: 从不是创建控件“chart1”的线程访问它”。
                //在Main线程中强制设定线程语言格式等价于.CHS，但是子线程需要重新设定
                if (SystemForceLanguageEnable == true)
                {
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo(SystemForceLanguage);
                }
                pdListenerForm.PDPacketListView_Init();
                if (ShowGoodCRCMessage)
                    pdListenerForm.ShowGoodCRCMessageCheckBox.Checked = true;
                else
                    pdListenerForm.ShowGoodCRCMessageCheckBox.Checked = false;
                DoubleBufferListView.DoubleBufferedListView(pdListenerForm.PDPacketsListView, true);
            };
            RunOnUIThread(a1);
            // Taken after the form setup, which goes through Invoke, and held across all three
            // phases.
            serialPortsSemaphore.WaitOne();
            try
            {
                serialPort1.DiscardOutBuffer();
                serialPort1.Write("Enter PD Listen");
            }
            catch (Exception e)
            {
                SerialCommunicationErrorHandler();
                serialPortsSemaphore.Release();
                PDListen_Running = false;
                return;
            }
            Action CCStatusLabelResetAction = () =>
            {
                pdListenerForm.CCStatusLabel.ForeColor = Color.Red;
                pdListenerForm.CCStatusLabel.Text = resourceManager.GetString("CCStatusNotConncted");
                pdListenerForm.DrabetorRogerStatusLabel.ForeColor = Color.Red;
                pdListenerForm.DrabetorRogerStatusLabel.Text = resourceManager.GetString("DrabetorStatusWaiting");
            };
            RunOnUIThread(CCStatusLabelResetAction);
            // Countdown of 20 ms polls. Every 50 polls without "Entered", about a second or more,
            // a hint box is shown on the UI thread and the count restarts. The box blocks this
            // thread until it is dismissed.
            int index = 50;

            //Wait for entering
            while (true)
            {
                string rx = null;
                try
                {
                    Serial_Read_Packet(ref rx);
                }
                catch (Exception e)
                {
                    SerialCommunicationErrorHandler();
                    serialPortsSemaphore.Release();
                    PDListen_Running = false;
                    return;
                }
                if (String.Compare(rx, "Entered") == 0)
                {
                    // Input is discarded before the acknowledgement, so leftovers from the enter
                    // exchange do not misalign the frame stream.
                    serialPort1.DiscardInBuffer();
                    Serial_Send_Roger();
                    break;
                }
                else if (PDListen_Exit_Flag == true)
                {
                    PDListen_Thread_Exit_Context();
                    return;
                }
                Thread.Sleep(20);
                index--;
                if (index == 0)
                {
                    index = 50;
                    Action b = () =>
                    {
                        System.Windows.Forms.MessageBox.Show(resourceManager.GetString("PDLisnterEnterTimeoutHint"), resourceManager.GetString("Hint"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    };
                    RunOnUIThread(b);
                }
            }
            //成功开启PD监听

            Action drabetorRoger = () =>
            {
                pdListenerForm.DrabetorRogerStatusLabel.ForeColor = Color.DarkCyan;
                pdListenerForm.DrabetorRogerStatusLabel.Text = resourceManager.GetString("DrabetorStatusEntered");
            };
            RunOnUIThread(drabetorRoger);

            #region 获取CC引脚状态
            while (true)
            {
                string rx = null;
                try
                {
                    Serial_Read_Packet(ref rx);
                }
                catch (Exception e)
                {
                    SerialCommunicationErrorHandler();
                    serialPortsSemaphore.Release();
                    PDListen_Running = false;
                    return;
                }
                // Only the exact replies "CC1" or "CC2" move the session on, and the label shows
                // which pin is attached.
                if (String.Compare(rx, "CC1") == 0)
                {
                    Action a2 = () =>
                    {
                        pdListenerForm.CCStatusLabel.ForeColor = Color.DarkCyan;
                        pdListenerForm.CCStatusLabel.Text = resourceManager.GetString("CCStatusCC1Attached");
                    };
                    RunOnUIThread(a2);
                    Serial_Send_Roger();
                    break;
                }
                else if (String.Compare(rx, "CC2") == 0)
                {
                    Action a2 = () =>
                    {
                        pdListenerForm.CCStatusLabel.ForeColor = Color.DarkCyan;
                        pdListenerForm.CCStatusLabel.Text = resourceManager.GetString("CCStatusCC2Attached");
                    };
                    RunOnUIThread(a2);
                    Serial_Send_Roger();
                    break;
                }
                else if (PDListen_Exit_Flag == true)
                {
                    PDListen_Thread_Exit_Context();
                    return;
                }
                Thread.Sleep(5);
            }
            #endregion

            // Counts listed packets and is also the slot in PacketsBuff where the next frame is
            // written.
            int totalPacketCount = 0;
            //Recive Routine
            while (true)
            {
                try
                {
                    // Drains every frame already buffered before checking the flags. Each frame is
                    // exactly 40 bytes, and the inner loop spins until a whole frame is present.
                    while (serialPort1.BytesToRead > 0)
                    {
                        //循环直到接收到40个字节（表示PD消息+BusInfo）
                        while (serialPort1.BytesToRead < 40) { };
                        PacketsBuff[totalPacketCount] = new byte[40];
                        for (int i = 0; i < 40; i++)
                            PacketsBuff[totalPacketCount][i] = (byte)serialPort1.ReadByte();


                        PDPacket pdPacket = new PDPacket(PacketsBuff[totalPacketCount], resourceManager);
                        // A message header of 0xFFFF marks a bus-info frame. Bytes 2 to 31 are
                        // marshalled as USBMeterData_t, which sets the voltage and current
                        // attached to following packets. Such frames are neither listed nor
                        // counted.
                        if (pdPacket.MessageHeader == 0xFFFF)
                        {//Bus Info Packet
                            //Update BusInfo

                            byte[] buff = new byte[30];
                            ByteStructConverter bsc = new ByteStructConverter();
                            Buffer.BlockCopy(PacketsBuff[totalPacketCount], 2, buff, 0, 30);
                            USBMeterData = (USBMeterData_t)bsc.BytesToStruct(buff, USBMeterData.GetType());
                        }
                        else if ((pdPacket.MessageType != PDMessageType.PD_CONTROL_MESSAGE_GOODCRC) || ShowGoodCRCMessage)
                        {
                            if (pdPacket.MessageType == PDMessageType.PD_DATA_MESSAGE_SOURCE_CAPABILITY)
                            {
                                LstSrcCapabilityMsg = new PDPacket(PacketsBuff[totalPacketCount], resourceManager);
                            }
                            // The row and the bus info are written inside the UI delegate, and the
                            // count increases only after Invoke returns, so the delegate sees this
                            // frame's index. With BeginInvoke the count could move on before the
                            // delegate runs.
                            Action b = () =>
                            {
                                ListViewItem rowList = new ListViewItem();
                                rowList.Text = string.Format("{0}", totalPacketCount + 1);
                                rowList.SubItems.Add(pdPacket.MessageTypeString);
                                rowList.SubItems.Add(pdPacket.MessageBrief);
                                string busInfo = string.Format("{0:0.000}V {1:0.000}A", USBMeterData.Voltage, USBMeterData.Current);


                                PacketsBusInfo[totalPacketCount] = new PD_Packet_BusInfo_t();
                                PacketsBusInfo[totalPacketCount].Voltage = USBMeterData.Voltage;
                                PacketsBusInfo[totalPacketCount].Current = USBMeterData.Current;

                                rowList.SubItems.Add(busInfo);
                                rowList.SubItems.Add(pdPacket.MessageTime);
                                rowList.BackColor = pdPacket.MessageIdentifyColor;
                                pdListenerForm.PDPacketListView_Add_Item(rowList);
                                pdListenerDiagramForm.AddDataPoint(totalPacketCount + 1, USBMeterData.Voltage, USBMeterData.Current);
                            };
                            mainForm.Invoke(b);
                            totalPacketCount++;
                        }
                    }
                }
                catch (Exception e)
                {
                    SerialCommunicationErrorHandler();
                    serialPortsSemaphore.Release();
                    PDListen_Running = false;
                    break;
                }

                //Check for exit
                if (PDListen_Exit_Flag == true)
                {
                    PDListen_Thread_Exit_Context();
                    return;
                }

                // The clear and save requests are public flags polled here between drains, so they
                // are served on this thread between frames.
                if (PD_Listen_Clear_Flag == true)
                {
                    PD_Listen_Clear_Flag = false;
                    totalPacketCount = 0;
                    LstSrcCapabilityMsg = null;
                    Action b = () =>
                    {
                        pdListenerForm.PDPacketListView_Init();
                        pdListenerDiagramForm.ClearAllPoints();
                    };
                    mainForm.Invoke(b);
                }

                if (PD_Listen_SaveAs_Flag == true)
                {
                    PD_Listen_SaveAs_Flag = false;
                    // Each packet takes 48 bytes: the 40-byte frame followed by the first 8 bytes
                    // of its bus-info struct. OpenPDStreamToolStripMenuItem_Click reads the same
                    // layout. BeginInvoke lets the listener keep reading while the dialog is open,
                    // and totalPacketCount is read when the delegate runs.
                    Action b = () =>
                    {
                        string fileName = ShowSaveFileDialog("PD Stream(*.PDStream)|*.PDStream");
                        if (fileName == null)
                            return;

                        byte[] buff;
                        System.IO.FileStream fs = null;
                        BinaryWriter bw;
                        ByteStructConverter bsc;
                        try
                        {
                            fs = new System.IO.FileStream(fileName, System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite);
                        }
                        catch (System.Exception error)
                        {
                            System.Windows.Forms.MessageBox.Show(resourceManager.GetString("ErrorIoccerredDuringCreatingTheFile") + error.ToString(), resourceManager.GetString("Error"));
                            return;
                        }
                        bw = new BinaryWriter(fs);
                        bsc = new ByteStructConverter();
                        try
                        {
                            for (int i = 0; i < totalPacketCount; i++)
                            {
                                bw.Write(PacketsBuff[i], 0, 40);
                                buff = bsc.StructToBytes(PacketsBusInfo[i]);
                                bw.Write(buff, 0, 8);
                            }
                        }
                        catch (System.Exception error)
                        {
                            // The handle is freed even when the last flush fails again.
                            try { fs.Close(); } catch { }
                            System.Windows.Forms.MessageBox.Show(resourceManager.GetString("ErrorIoccerredDuringWritingTheFile"), resourceManager.GetString("Error"));
                            return;
                        }
                        bw.Close();
                        fs.Close();
                    };
                    mainForm.BeginInvoke(b);
                }

                // The count and the live bus readings refresh once per loop pass, about every 20
                // ms plus drain time.
                Action Packetcount = () =>
                {
                    pdListenerForm.TotalPacketCountLabel.Text = string.Format(resourceManager.GetString("TotalPacketCountx"), totalPacketCount);
                };
                RunOnUIThread(Packetcount);

                Action BusVolandCur = () =>
                {
                    string temp;

                    temp = PrintDoubleWithLength7(USBMeterData.Voltage, "V");
                    pdListenerForm.VoltageLabel.Text = temp;
                    temp = PrintDoubleWithLength7(USBMeterData.Current, "A");
                    pdListenerForm.CurrentLabel.Text = temp;
                    temp = PrintDoubleWithLength7(USBMeterData.Power, "W");
                    pdListenerForm.PowerLabel.Text = temp;
                };
                RunOnUIThread(BusVolandCur);
                Thread.Sleep(20);
            }
        }



        /// <summary>
        /// Only sets the flag. The listener thread sees it after its current drain and performs the
        /// exit handshake.
        /// </summary>
        public void PDListen_Exit_Handler()
        {
            PDListen_Exit_Flag = true;
        }

        #endregion
        #region Button Click Routine
        /// <summary>
        /// Changes the live filter and stores it in AppSettings. Frames skipped while the filter
        /// was off are not brought back by turning it on.
        /// </summary>
        public void Set_ShowGoodCRC(bool set)
        {
            ShowGoodCRCMessage = set;
            AppSettings.IsGoodCRCEnabled = set;
        }

        public bool PD_Listen_Clear_Flag = false;
        public bool PD_Listen_SaveAs_Flag = false;
        /// <summary>
        /// The flags are set before the thread starts, so the status machine disables conflicting
        /// controls at once. Both listener forms are created anew for each session and must exist
        /// before Start, because the thread uses them right away.
        /// </summary>
        private void PDListenButton_Click(object sender, EventArgs e)
        {
            PDListen_Running = true;
            PDListen_Exit_Flag = false;
            PDListenButton.Enabled = false;
            GetOfflineDataList_Button.Enabled = false;
            USBMeterUpdate = false;
            Run_Threads_Status_Machine();
            pdListenerForm = new PDListenerForm(mainForm);
            pdListenerDiagramForm = new PDListenerDiagramForm();
            pdListenerDiagramForm.StartPosition = FormStartPosition.CenterScreen;
            pdListenerForm.StartPosition = FormStartPosition.CenterScreen;
            pdListenerDiagramForm.Show();
            pdListenerForm.Show();
            PD_Listener_Thread = new Thread(new ThreadStart(this.PDListen_Thread));
            PD_Listener_Thread.Start();
        }

        /// <summary>
        /// Killing the process ends every worker thread. They loop forever and are not background
        /// threads, so a normal form close would leave them running.
        /// </summary>
        private void MainForm_FormClosing_1(object sender, FormClosingEventArgs e)
        {
            System.Diagnostics.Process.GetCurrentProcess().Kill();
        }

        /// <summary>
        /// Returns null when the dialog is cancelled. The filter uses the standard
        /// "description|pattern" form.
        /// </summary>
        public string ShowSaveFileDialog(string filter)
        {
            string fileName = null;
            using (SaveFileDialog saveFileDialog1 = new SaveFileDialog())
            {
                saveFileDialog1.Title = resourceManager.GetString("SaveAs");
                saveFileDialog1.Filter = filter;
                saveFileDialog1.FilterIndex = 1;
                saveFileDialog1.RestoreDirectory = true;
                if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    fileName = saveFileDialog1.FileName;
                }
            }
            return fileName;
        }
        /// <summary>
        /// Offline records are saved as the 15360 raw bytes followed by the first 8 bytes of the
        /// header struct, which is the layout the opener reads back. Online data is saved by
        /// onlineRecord. The dialog filter also depends on the data source.
        /// </summary>
        private void 另存为ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (RecordOpen == false)
            {
                ShowErrorDialogueNoOpenRecord();
                return;
            }

            string fileName;
            if (IsChartPrintedByOnlineRecord == false)
            {
                fileName = ShowSaveFileDialog(resourceManager.GetString("DrabetorRecordDescriptor"));
            }
            else
            {
                fileName = ShowSaveFileDialog(resourceManager.GetString("DrabetorOnlineRecordDescriptor"));
            }
            if (fileName == null)
                return;

            if (IsChartPrintedByOnlineRecord == false)
            {
                System.IO.FileStream fs = null;
                BinaryWriter bw;
                ByteStructConverter bsc;
                try
                {
                    fs = new System.IO.FileStream(fileName, System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite);
                }
                catch (System.Exception error)
                {
                    System.Windows.Forms.MessageBox.Show(resourceManager.GetString("ErrorIoccerredDuringCreatingTheFile") + error.ToString(), resourceManager.GetString("Error"));
                    return;
                }
                bw = new BinaryWriter(fs);
                bsc = new ByteStructConverter();
                try
                {
                    // The whole buffer is written regardless of the point count, so a short record
                    // keeps its end marker on disk.
                    bw.Write(CurrentReadRecord, 0, Constants.RecordMaxLength);
                    byte[] buff = bsc.StructToBytes(CurrentReadRecordHeader);
                    bw.Write(buff, 0, 8);
                }
                catch (System.Exception error)
                {
                    // The handle is freed even when the last flush fails again.
                    try { fs.Close(); } catch { }
                    System.Windows.Forms.MessageBox.Show(resourceManager.GetString("ErrorIoccerredDuringWritingTheFile"), resourceManager.GetString("Error"));
                    return;
                }
                bw.Close();
                fs.Close();
            }
            else
            {
                onlineRecord.SaveRecordTo(fileName);
            }
        }

        /// <summary>
        /// Multiselect is on, but only the first chosen file is returned; the result is null on
        /// cancel.
        /// </summary>
        public string SelectFile(string filter)
        {
            string vFileName = null;
            using (System.Windows.Forms.OpenFileDialog op = new System.Windows.Forms.OpenFileDialog())
            {
                op.Multiselect = true;
                op.Title = resourceManager.GetString("PleaseSelectFile");
                op.Filter = filter;
                if (op.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    vFileName = op.FileName;
                }
            }
            return vFileName;
        }

        /// <summary>
        /// Chooses the loader by extension, using an exact, case-sensitive match; any other
        /// extension does nothing. The offline branch reads 15360 bytes, then 8 header bytes,
        /// redraws the chart and marks a record as open. Online record files go to onlineRecord.
        /// </summary>
        private void 打开离线数据文件ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string vFileName = SelectFile(resourceManager.GetString("DrabetorOpenRecordFilter"));

            if (vFileName == null)
                return;

            string extension = Path.GetExtension(vFileName);
            if(string.Compare(extension, ".DrabetorRecord") == 0)
            {
                FileStream rc_fs = null;
                try
                {
                    rc_fs = new System.IO.FileStream(vFileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                }
                catch
                {
                    System.Windows.Forms.MessageBox.Show(resourceManager.GetString("FileNotExist"));
                    return;
                }
                BinaryReader rc_br = new BinaryReader(rc_fs);
                ByteStructConverter rc_bsc = new ByteStructConverter();
                rc_br.Read(CurrentReadRecord, 0, Constants.RecordMaxLength);
                // The 20-byte buffer gives BytesToStruct spare bytes beyond the 8 read from the
                // file.
                byte[] buff = new byte[20];
                rc_br.Read(buff, 0, 8);
                CurrentReadRecordIndex = 0;
                CurrentReadRecordHeader = (OfflineRecordHeader_t)rc_bsc.BytesToStruct(buff, CurrentReadRecordHeader.GetType());
                ShowCurrentChart();
                RecordOpen = true;
                rc_br.Close();
                rc_fs.Close();
            }
            else if(string.Compare(extension, ".DrabetorRecordOL") == 0)
            {
                onlineRecord.LoadRecord(vFileName);
            }
        }
        /// <summary>
        /// Picks the installer by OS bitness from the driver folder under the working directory. A
        /// missing or failing installer shows the error box.
        /// </summary>
        private void 安装驱动程序ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string path = System.Environment.CurrentDirectory;
            if (Environment.Is64BitOperatingSystem)
            {
                path += "\\driver\\amd64.exe";
            }
            else
            {
                path += "\\driver\\x86.exe";
            }
            try
            {
                Process.Start(path);
            }
            catch
            {
                MessageBox.Show(resourceManager.GetString("ErrorOccurredDuringRunningDriverInstaller"), resourceManager.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Lists the software version with its build tag, the firmware version reported at
        /// handshake (or a not-connected text), and the language setting.
        /// </summary>
        private void 版本信息ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string temp = resourceManager.GetString("VersionInfoMessageBox_SoftwareVersion") + ": " + System.Windows.Forms.Application.ProductVersion + " Build" + Constants.BuildDate + "\n";
            temp += resourceManager.GetString("VersionInfoMessageBox_TagetVersion") + ": ";
            if (FWVersion == null)
            {
                temp += resourceManager.GetString("VersionInfoMessageBox_TagetVersionNotConnected") + "\n";
            }
            else
            {
                temp += FWVersion + "\n";
            }
            temp += "Language: " + SystemForceLanguage;
            MessageBox.Show(temp, resourceManager.GetString("VersionInfoMessageBox_Title_Str"), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        /// <summary>
        /// After confirmation, it tells a connected meter to enter boot mode. It then polls all
        /// drives every 50 ms for a FAT volume with a total size of exactly 503808 bytes, and
        /// copies the firmware file from the fw folder to that drive's root. The poll has no time
        /// limit and keeps the UI responsive with DoEvents.
        /// </summary>
        private void 固件升级ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string temp = resourceManager.GetString("AboutToPerformFirmwareUpdate") + "\r\n";
            if (FWVersion == null)
            {
                temp += resourceManager.GetString("VersionInfoMessageBox_TagetVersionNotConnected");
            }
            else
            {
                temp += FWVersion;
            }
            temp = temp + "-->" + System.Windows.Forms.Application.ProductVersion + "\r\n";
            temp = temp + resourceManager.GetString("Contine") + "?";

            if (MessageBox.Show(temp, resourceManager.GetString("FirmwareUpdate"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                return;
            string fileName = null, TargetOrgVer = null;

            FirmwareUpdateForm ef = new FirmwareUpdateForm();
            ef.StartPosition = FormStartPosition.CenterScreen;
            ef.Text = resourceManager.GetString("FirmwareUpdate");
            ef.Show();
            FirmwareUpdateRunning = true;
            Run_Threads_Status_Machine();

            // Without a connected meter, no boot command is sent and the drive wait starts
            // directly.
            if (DeviceConnected)
            {
                serialPortsSemaphore.WaitOne();
                try
                {
                    serialPort1.Write("Enter Boot");
                }
                catch (Exception)
                {
                    SerialCommunicationErrorHandler();
                }
                serialPortsSemaphore.Release();
                TargetOrgVer = FWVersion;
            }
            else
            {
                TargetOrgVer = "Unknown";
            }

            ef.TargetOringinalVersionLabel.Text = resourceManager.GetString("FirmwareUpdateTargetOriginalVersion") + ": " + TargetOrgVer;
            ef.VersionToBeFlashedLabel.Text = resourceManager.GetString("FirmwareUpdateTo") + ": " + System.Windows.Forms.Application.ProductVersion;
            ef.StatusLabel.Text = resourceManager.GetString("FirmwareUpdateStatusWaitingForBoot");
            System.Windows.Forms.Application.DoEvents();
            
            while (true)
            {
                DriveInfo[] drives = DriveInfo.GetDrives();
                foreach (DriveInfo d in drives)
                {
                    try
                    {
                        // DriveInfo throws for drives that are not ready; the catch skips them and
                        // the scan continues.
                        if (d.DriveFormat == "FAT" && d.TotalSize == 503808)
                        {
                            fileName = d.Name;
                            break;
                        }
                    }
                    catch (Exception) { }
                }
                if (fileName != null)
                    break;
                Thread.Sleep(50);
                System.Windows.Forms.Application.DoEvents();
            }

            try
            {
                FileInfo fi = new FileInfo(Environment.CurrentDirectory+"\\fw\\FW.DrabetorPremium");
                ef.StatusLabel.Text = resourceManager.GetString("FirmwareUpdateStatusFlashing");
                System.Windows.Forms.Application.DoEvents();
                // fileName holds the drive root, for example "E:\", so the file lands at the root
                // of that volume and replaces any file of the same name.
                fi.CopyTo(fileName + "Drabetor.DrabetorPremium", true);
                ef.StatusLabel.Text = resourceManager.GetString("FirmwareUpdateStatusFlashDone");
                System.Windows.Forms.Application.DoEvents();
                Thread.Sleep(1000);
            }
            catch(Exception ex)
            {
                MessageBox.Show(resourceManager.GetString("ErrorOccurredDuringFlashingFirmware") + "\n" + ex.ToString(), resourceManager.GetString("Error"));
            }

            ef.Hide();
            FirmwareUpdateRunning = false;
            Run_Threads_Status_Machine();
        }

        #endregion

        /// <summary>
        /// Opens a new log window, filled with the log text as it is at this moment.
        /// </summary>
        private void 日志ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var log_form = new AppLogForm();
            log_form.StartPosition = FormStartPosition.CenterScreen;
            log_form.AppLogTextBox.Text = applicationLog.GetLogString();
            log_form.Show();
        }

        /// <summary>
        /// Can be called from any thread; it marshals onto the UI thread. The flag is cleared and
        /// the status machine run before StopRecord, so controls are re-enabled in the same UI
        /// pass.
        /// </summary>
        public void MainForm_StopRecord_Routine()
        {
            Action action = () =>
            {
                StartRecordButton.Text = resourceManager.GetString("StartRecordButtonText");
                OnlineRecordRunning = false;
                Run_Threads_Status_Machine();
                onlineRecord.StopRecord();
            };
            if (mainForm.InvokeRequired)
            {
                mainForm.Invoke(action);
            }
            else
            {
                action();
            }
        }
        /// <summary>
        /// Parses four integers with Convert.ToInt32. Empty or non-numeric text shows an error and
        /// nothing starts. While recording, the button text switches to stop, and the next click
        /// goes to MainForm_StopRecord_Routine.
        /// </summary>
        private void StartRecordButton_Click(object sender, EventArgs e)
        {
            if(OnlineRecordRunning == false)
            {
                int start_current = 0, end_current = 0, timeout_stop = 0, low_current_cuttoff_delay = 0;
                try
                {
                    start_current = Convert.ToInt32(StartCurrentTextBox.Text);
                    end_current = Convert.ToInt32(StopCurrentTextBox.Text);
                    timeout_stop = Convert.ToInt32(TimeoutStopTextBox.Text);
                    low_current_cuttoff_delay = Convert.ToInt32(LowCurrentCuttOffDelayTextBox.Text);
                }
                catch
                {
                    MessageBox.Show(resourceManager.GetString("HintInvalidOnlineRecordSettings"), resourceManager.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                StartRecordButton.Text = resourceManager.GetString("StopRecordButtonText");
                OnlineRecordRunning = true;
                Run_Threads_Status_Machine();
                onlineRecord.StartRecord(start_current, end_current, timeout_stop, low_current_cuttoff_delay);
            }
            else
            {
                MainForm_StopRecord_Routine();
            }
        }

        /// <summary>
        /// Any status outside the four cases leaves the label empty. The label is updated on the UI
        /// thread.
        /// </summary>
        public void UpdateOnlineRecordStatus(OnlineRecordStatus status)
        {
            string temp = "";
            switch(status)
            {
                case OnlineRecordStatus.Waiting: temp = resourceManager.GetString("OnlineRecordStatusWaiting"); break;
                case OnlineRecordStatus.Running: temp = resourceManager.GetString("OnlineRecordStatusRunning"); break;
                case OnlineRecordStatus.None: temp = resourceManager.GetString("OnlineRecordStatusNone"); break;
                case OnlineRecordStatus.Stopped: temp = resourceManager.GetString("OnlineRecordStatusStopped"); break;
            }
            Action<string> del = x =>
            {
                OnlineRecordStatusLabel.Text = x;
            };
            if(OnlineRecordStatusLabel.InvokeRequired)
            {
                OnlineRecordStatusLabel.Invoke(del, temp);
            }
            else
            {
                del(temp);
            }

        }

        /// <summary>
        /// The semaphore is held until exactly 8192 bytes of screenshot data have arrived, or the
        /// wait is given up. ScreenshotConvert receives only the full buffer.
        /// </summary>
        private void ScreenshotButton_Click(object sender, EventArgs e)
        {
            serialPortsSemaphore.WaitOne();
            byte[] buff = new byte[8192];
            int index = 0;
            // The button is disabled during the read; the next status machine pass re-enables it.
            ScreenshotButton.Enabled = false;
            try
            {
                serialPort1.DiscardOutBuffer();
                serialPort1.Write("Get Screenshot");
            }
            catch (Exception ex)
            {
                SerialCommunicationErrorHandler();
                serialPortsSemaphore.Release();
                return;
            }
            // A meter that sends less than a whole screen is given up after two seconds.
            DateTime deadline = DateTime.Now.AddSeconds(2);
            while (true)
            {
                // Each read is capped at the space left, so any surplus bytes stay in the port
                // buffer.
                int length = Math.Min(serialPort1.BytesToRead, buff.Length - index);
                if (length > 0)
                {
                    for (int i = 0; i < length; i++)
                    {
                        buff[index++] = (byte)serialPort1.ReadByte();
                    }
                }
                Thread.Sleep(2);
                if (index == buff.Length)
                    break;
                if (DateTime.Now > deadline)
                {
                    serialPortsSemaphore.Release();
                    return;
                }
            }

            serialPortsSemaphore.Release();

            DeviceScreenShot.ScreenshotConvert(buff);
            DeviceScreenShot.OutputScreenShot();
        }

        /// <summary>
        /// Clicking the language parent item does nothing; its children do the work.
        /// </summary>
        private void ForceCOMPortToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Saves whatever bitmap DeviceScreenShot currently holds. Any failure shows a plain
        /// message.
        /// </summary>
        private void SaveScreenShot()
        {
            string fileName = ShowSaveFileDialog(resourceManager.GetString("ScreenshotFileDescriptor"));
            if (fileName != null)
            {
                try
                {
                    DeviceScreenShot.SaveBitmapTo(fileName);
                }
                catch(Exception ex)
                {
                    MessageBox.Show("Exception occurred while saving screenshot");
                }
            }
        }

        private void SaveSceeenShotToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveScreenShot();
        }

        /// <summary>
        /// Replays a saved stream read-only. The entry count is the file length divided by 48,
        /// capped at PacketsBuff's 100000, so a 4800-byte file gives 100 packets and a trailing
        /// partial entry is ignored. The controls that act on a live session are disabled. The main
        /// form is then disabled, and a DoEvents loop waits until the listener form is disposed,
        /// which works as a modal wait; the diagram form is closed after it.
        /// </summary>
        private void OpenPDStreamToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string fileName = SelectFile("PD Stream(*.PDStream)|*.PDStream");

            if (fileName == null) return;
            FileStream fs = null;
            try
            {
                fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
            }
            catch
            {
                MessageBox.Show(resourceManager.GetString("FileNotExist"));
                return;
            }

            BinaryReader br = new BinaryReader(fs);
            ByteStructConverter bsc = new ByteStructConverter();
            // Entries loaded earlier past this count stay in PacketsBuff but are never shown.
            int totalSize = (int)Math.Min(fs.Length / 48, PacketsBuff.Length);
            byte[] buff = new byte[20];
            for (int i = 0;i< totalSize;i++)
            {
                PacketsBuff[i] = new byte[40];
                br.Read(PacketsBuff[i], 0, 40);
                br.Read(buff, 0, 8);
                PacketsBusInfo[i] = (PD_Packet_BusInfo_t)bsc.BytesToStruct(buff, typeof(PD_Packet_BusInfo_t));
            }
            br.Close();
            fs.Close();

            pdListenerForm = new PDListenerForm(mainForm);
            pdListenerDiagramForm = new PDListenerDiagramForm();
            pdListenerDiagramForm.StartPosition = FormStartPosition.CenterScreen;
            pdListenerDiagramForm.Show();
            pdListenerForm.StartPosition = FormStartPosition.CenterScreen;
            pdListenerForm.Show();
            pdListenerForm.PDPacketListView_Init();
            
            pdListenerForm.CCStatusLabel.ForeColor = Color.Gray;
            pdListenerForm.CCStatusLabel.Text = "N/A";
            pdListenerForm.VoltageLabel.ForeColor = Color.Gray;
            pdListenerForm.VoltageLabel.Text = "N/A";
            pdListenerForm.CurrentLabel.ForeColor = Color.Gray;
            pdListenerForm.CurrentLabel.Text = "N/A";
            pdListenerForm.PowerLabel.ForeColor = Color.Gray;
            pdListenerForm.PowerLabel.Text = "N/A";
            pdListenerForm.DrabetorRogerStatusLabel.ForeColor = Color.Gray;
            pdListenerForm.DrabetorRogerStatusLabel.Text = "N/A";
            pdListenerForm.ControlBox = true;
            pdListenerForm.ShowGoodCRCMessageCheckBox.Enabled = false;
            pdListenerForm.ListenerExitButton.Enabled = false;
            pdListenerForm.SaveAsButton.Enabled = false;
            pdListenerForm.ClearListButton.Enabled = false;

            for (int i = 0; i < totalSize; i++)
            {
                ListViewItem rowList = new ListViewItem();
                PDPacket pdPacket = new PDPacket(PacketsBuff[i], resourceManager);
                if (pdPacket.MessageType == PDMessageType.PD_DATA_MESSAGE_SOURCE_CAPABILITY)
                {
                    LstSrcCapabilityMsg = new PDPacket(PacketsBuff[i], resourceManager);
                }
                rowList.Text = string.Format("{0}", i + 1);
                rowList.SubItems.Add(pdPacket.MessageTypeString);
                rowList.SubItems.Add(pdPacket.MessageBrief);
                string busInfo = string.Format("{0:0.000}V {1:0.000}A", PacketsBusInfo[i].Voltage,PacketsBusInfo[i].Current);
                rowList.SubItems.Add(busInfo);
                rowList.SubItems.Add(pdPacket.MessageTime);
                rowList.BackColor = pdPacket.MessageIdentifyColor;
                pdListenerForm.PDPacketListView_Add_Item(rowList);
                pdListenerDiagramForm.AddDataPoint(i + 1, PacketsBusInfo[i].Voltage, PacketsBusInfo[i].Current);
            }
            pdListenerForm.TotalPacketCountLabel.Text = string.Format(resourceManager.GetString("TotalPacketCountx"), totalSize);

            // Disabling the main form keeps the user from starting port operations while the
            // replay is open.
            mainForm.Enabled = false;
            while(pdListenerForm.IsDisposed == false)
            {
                Thread.Sleep(20);
                System.Windows.Forms.Application.DoEvents();
            }
            pdListenerDiagramForm.Close();
            mainForm.Enabled = true;
            mainForm.BringToFront();
        }

        /// <summary>
        /// A right-click builds a one-item menu each time.
        /// </summary>
        private void ScreenshotPictureBox_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                PublicContextMenuStrip.Items.Clear();
                PublicContextMenuStrip.Items.Add(resourceManager.GetString("SaveAs"));
                PublicContextMenuStrip.Show(Control.MousePosition);
            }
        }

        /// <summary>
        /// Any click on the strip saves, since Save As is its only item.
        /// </summary>
        private void PublicContextMenuStrip_MouseClick(object sender, MouseEventArgs e)
        {
            PublicContextMenuStrip.Hide();
            Application.DoEvents();
            SaveScreenShot();
        }

        /// <summary>
        /// Starts the given path or command string as a new process.
        /// </summary>
        private void run(object obj)
        {
            Process process = new Process();
            process.StartInfo.FileName = obj.ToString();
            process.Start();
        }
        /// <summary>
        /// Starts a new instance and kills this one. Language changes need it because the culture
        /// is applied only in the constructor, before the controls are built.
        /// </summary>
        private void Restart_Application()
        {
            System.Diagnostics.Process.Start(System.Reflection.Assembly.GetExecutingAssembly().Location);
            Process.GetCurrentProcess().Kill();
        }

        /// <summary>
        /// Each language item stores its culture name and restarts; Refresh_Language_Checking
        /// matches these exact strings.
        /// </summary>
        private void LanguageAutoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AppSettings.Language = "Auto";
            Restart_Application();
        }

        private void LanguageEnglishToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AppSettings.Language = "en-US";
            Restart_Application();
        }

        private void ChineseSimplifiedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AppSettings.Language = "zh-CN";
            Restart_Application();
        }

        private void LanguageTraditionalChineseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AppSettings.Language = "zh-TW";
            Restart_Application();
        }

        /// <summary>
        /// The dialog is modal and owned by this form; using disposes it after it closes.
        /// </summary>
        private void CustomizeLogoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (var CustomizeLogoForm = new CustomizeLogoForm(this))
            {
                CustomizeLogoForm.StartPosition = FormStartPosition.CenterScreen;
                CustomizeLogoForm.ShowDialog(this);
            }

        }

        private void CustomizeHomeScreenThemeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (var HomeScreenColorCustomForm = new HomeScreenColorCustomForm(this))
            {
                HomeScreenColorCustomForm.StartPosition = FormStartPosition.CenterScreen;
                HomeScreenColorCustomForm.ShowDialog(this);
            }
        }

        /// <summary>
        /// InitializeComponent creates it inside the components container, so Dispose also disposes
        /// it.
        /// </summary>
        public SerialPort serialPort1;

        private void LanguageJapaneseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AppSettings.Language = "ja-jp";
            Restart_Application();
        }

        private void UpdateAndSupportToolStripMenuItem_Click(object sender, EventArgs e)
        {     
            // Mono cannot shell-open a URL itself; on Linux the desktop's opener takes it.
            if (Environment.OSVersion.Platform == PlatformID.Unix)
                System.Diagnostics.Process.Start("xdg-open", AppSettings.OfficialWebsite);
            else
                System.Diagnostics.Process.Start(AppSettings.OfficialWebsite);
        }

        /// <summary>
        /// Keeps the gap between the form and the chart fixed. With an original form of 1000x700
        /// and chart of 800x500, the gap is 200x200; resizing the form to 1200x800 gives a 1000x600
        /// chart. Sizes that are zero or negative, as when minimized, are skipped.
        /// </summary>
        private void MainForm_SizeChanged(object sender, EventArgs e)
        {
            int delta_x = FormOriginalSize.Width - ChartOriginalSize.Width;
            int delta_y = FormOriginalSize.Height - ChartOriginalSize.Height;
            //获取当前窗体的尺寸
            FormCurrentSize = this.Size;
            //根据窗体的放缩比例求出chart1的现如今的尺寸
            ChartCurrentSize.Height = FormCurrentSize.Height - delta_y;
            ChartCurrentSize.Width = FormCurrentSize.Width - delta_x;
            //若窗体是最小化，则不进行赋值，因为已经被最小化没有尺寸，会报错
            if (ChartCurrentSize.Height > 0 && ChartCurrentSize.Width > 0)
            {
                chart.Size = ChartCurrentSize;
            }
        }

        /// <summary>
        /// The button is disabled here and nothing in this form enables it again. DiagramSettings
        /// receives this form, and the button is public.
        /// </summary>
        private void DiagramSettingsButton_Click(object sender, EventArgs e)
        {
            DiagramSettingsButton.Enabled = false;
            var form = new DiagramSettings(this);
            form.StartPosition = FormStartPosition.CenterScreen;
            form.Show();
        }

        private void ShowErrorDialogueNoOpenRecord()
        {
            MessageBox.Show(resourceManager.GetString("NoOpenRecord"), resourceManager.GetString("InvalidCommand"), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Writes a description line and a header line, then one row per sample: elapsed time,
        /// volts, amps, running Wh, running Ah, and the energy and capacity shares in percent of
        /// the record totals. Online data is exported by onlineRecord instead.
        /// </summary>
        private void ExportAsCSVToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if(RecordOpen == false)
            {
                ShowErrorDialogueNoOpenRecord();
                return;
            }
            string fileName = ShowSaveFileDialog(resourceManager.GetString("ExportFileDescriptor"));
            if (fileName == null)
                return;

            if (IsChartPrintedByOnlineRecord == false)
            {

                System.IO.FileStream exp_fs = null;
                StreamWriter exp_bw = null;
                try
                {
                    exp_fs = new System.IO.FileStream(fileName, System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite);
                    exp_bw = new StreamWriter(exp_fs, Encoding.UTF8);
                }
                catch (System.Exception error)
                {
                    System.Windows.Forms.MessageBox.Show(resourceManager.GetString("ErrorIoccerredDuringCreatingTheFile") + error.ToString(), resourceManager.GetString("Error"));
                    return;
                }
                try
                {
                    exp_bw.WriteLine(resourceManager.GetString("ExportCSVDescription"));
                    exp_bw.WriteLine(resourceManager.GetString("ExportCSVHeader"));

                    // At 1 s per point, sample 60 starts with a day count of 0, the localized day
                    // unit and "00:01:00," before its values.
                    for (int i = 0; i < CurrentReadRecordPointCount; i++)
                    {
                        string datetime = null;
                        int timeInSecs = i * CurrentReadRecordHeader.RecordFrequency;
                        int sec = timeInSecs % 60;
                        int days = timeInSecs / 86400;
                        int hour = timeInSecs / 3600 - days * 24;
                        int mins = timeInSecs / 60 - hour * 60 - days * 1440;
                        datetime = string.Format("{0}", days) + resourceManager.GetString("DayUnit") + string.Format("{0:00}:{1:00}:{2:00},", hour, mins, sec);
                        exp_bw.WriteLine(datetime + string.Format(
                            "{0:0.0000},{1:0.0000},{2:0.0000},{3:0.0000},{4:0.00},{5:0.00}",
                            ((CurrentReadRecord[i * 4]) + (CurrentReadRecord[i * 4 + 1] << 8)) * 0.001,
                            ((CurrentReadRecord[i * 4 + 2]) + (CurrentReadRecord[i * 4 + 3] << 8)) * 0.0001,
                            EnergyRecordTab[i], CapacityRecordTab[i], (EnergyRecordTab[i] / Energy) * 100,
                            (CapacityRecordTab[i] / Capacity) * 100));
                    }
                    exp_bw.Close();
                    exp_fs.Close();
                }
                catch (System.Exception error)
                {
                    // The handle is freed even when the last flush fails again.
                    try { exp_fs.Close(); } catch { }
                    System.Windows.Forms.MessageBox.Show(resourceManager.GetString("ErrorIoccerredDuringWritingTheFile"), resourceManager.GetString("Error"));
                    return;
                }
            }
            else
            {
                onlineRecord.ExportRecordTo(fileName);
            }
        }

        /// <summary>
        /// Opens the export dialog modally with this form as owner, so it can read the current
        /// chart.
        /// </summary>
        private void ExportAsImageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (RecordOpen == false)
            {
                ShowErrorDialogueNoOpenRecord();
                return;
            }
            using (ExportAsImageForm eif = new ExportAsImageForm(this))
            {
                eif.StartPosition = FormStartPosition.CenterScreen;
                eif.ShowDialog(this);
            }
        }

        private void MainForm_Load(object sender, EventArgs e)
        {

        }
    }
}
