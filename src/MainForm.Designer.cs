using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.IO.Ports;
using System.Resources;
using System.Timers;

namespace MiriLia
{
    public partial class MainForm : Form
    {

        #region Declaration

        private System.ComponentModel.IContainer components = null;
        private FolderBrowserDialog folderBrowserDialog1;
        private Label VoltageLabel;
        private Label CurrentLabel;
        private Label PowerLabel;
        private ListView listView1;
        private Button GetOfflineDataList_Button;
        public Chart chart;//开放权限，让onlineRecord定时刷新曲线
        private Label RecordInfoPointIntervalLabel;
        private Label RecordInfolabel;
        private Label RecordSummaryLabel;
        private Label RecordSummaryCapacityLabel;
        private Label RecordSummaryEnergyLabel;
        private Label RecordSummaryLastingTimeLabel;
        private Label RecordSummaryPlatformVoltageLabel;
        private Label DPLabel;
        private Label DMLabel;
        private Label ThisPointPowerLabel;
        private Label ThisPontCurrentLabel;
        private Label ThisPointVoltageLabel;
        private Label ThisPointDataLabel;
        private Label ThisPointOfCapacityLabel;
        private Label ThisPointOfEnergyLabel;
        private Label ThisPointTimeLabel;
        private Button PDListenButton;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem 记录ToolStripMenuItem;
        private ToolStripMenuItem 另存为ToolStripMenuItem;
        private ToolStripMenuItem 打开离线数据文件ToolStripMenuItem;
        private ToolStripMenuItem 驱动程序ToolStripMenuItem;
        private ToolStripMenuItem 安装驱动程序ToolStripMenuItem;
        private ToolStripMenuItem 关于ToolStripMenuItem;
        private ToolStripMenuItem 版本信息ToolStripMenuItem;
        private ToolStripMenuItem 固件升级ToolStripMenuItem;
        private ToolStripMenuItem toolStripMenuItem1;
        private ToolStripMenuItem toolStripMenuItem2;
        private ToolStripMenuItem toolStripMenuItem3;
        private ToolStripMenuItem toolStripMenuItem4;
        private ToolStripMenuItem toolStripMenuItem5;
        private ToolStripMenuItem toolStripMenuItem6;
        private ToolStripMenuItem toolStripMenuItem7;
        private ToolStripMenuItem toolStripMenuItem8;
        private ToolStripMenuItem 日志ToolStripMenuItem;
        private Label OnlineRecordStatusLabel;
        private TextBox StartCurrentTextBox;
        private Label StartCurrentLabel;
        private Label OnlineRecordSettingsLabel;
        private Label StartCurrentUnitLabel;
        private Label StopCurrentLabel;
        private TextBox StopCurrentTextBox;
        private Label StopCurrentUnitLabel;
        private Label TimeoutStopTimeLabel;
        private TextBox TimeoutStopTextBox;
        private Label label1;
        private Button StartRecordButton;
        private Label ControlLabel;
        private Label RecordInfoPointNumLabel;
        private PictureBox pictureBox1;
        private PictureBox ScreenshotPictureBox;
        private Button ScreenshotButton;
        private ToolStripMenuItem ForceLanguage;
        private ToolStripMenuItem SaveSceeenShotToolStripMenuItem;
        private ToolStripMenuItem OpenPDStreamToolStripMenuItem;
        private Label label2;
        private TextBox LowCurrentCuttOffDelayTextBox;
        private Label label3;
        private ContextMenuStrip PublicContextMenuStrip;
        private ToolStripMenuItem LanguageAutoToolStripMenuItem;
        private ToolStripMenuItem LanguageEnglishToolStripMenuItem;
        private ToolStripMenuItem ChineseSimplifiedToolStripMenuItem;
        private ToolStripMenuItem LanguageTraditionalChineseToolStripMenuItem;
        private ToolStripMenuItem CustomizeLogoToolStripMenuItem;
        private ToolStripMenuItem CustomizeHomeScreenThemeToolStripMenuItem;
        private ToolStripMenuItem LanguageJapaneseToolStripMenuItem;
        private ToolStripMenuItem ExportToolStripMenuItem;
        private ToolStripMenuItem UpdateAndSupportToolStripMenuItem;
        public Button DiagramSettingsButton;
        private ToolStripMenuItem ExportAsCSVToolStripMenuItem;
        private ToolStripMenuItem ExportAsImageToolStripMenuItem;
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Series series2 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Series series3 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Title title1 = new System.Windows.Forms.DataVisualization.Charting.Title();
            this.serialPort1 = new System.IO.Ports.SerialPort(this.components);
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.VoltageLabel = new System.Windows.Forms.Label();
            this.CurrentLabel = new System.Windows.Forms.Label();
            this.PowerLabel = new System.Windows.Forms.Label();
            this.listView1 = new System.Windows.Forms.ListView();
            this.GetOfflineDataList_Button = new System.Windows.Forms.Button();
            this.chart = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.RecordInfoPointIntervalLabel = new System.Windows.Forms.Label();
            this.RecordInfolabel = new System.Windows.Forms.Label();
            this.RecordSummaryLabel = new System.Windows.Forms.Label();
            this.RecordSummaryCapacityLabel = new System.Windows.Forms.Label();
            this.RecordSummaryEnergyLabel = new System.Windows.Forms.Label();
            this.RecordSummaryLastingTimeLabel = new System.Windows.Forms.Label();
            this.RecordSummaryPlatformVoltageLabel = new System.Windows.Forms.Label();
            this.DPLabel = new System.Windows.Forms.Label();
            this.DMLabel = new System.Windows.Forms.Label();
            this.ThisPointPowerLabel = new System.Windows.Forms.Label();
            this.ThisPontCurrentLabel = new System.Windows.Forms.Label();
            this.ThisPointVoltageLabel = new System.Windows.Forms.Label();
            this.ThisPointDataLabel = new System.Windows.Forms.Label();
            this.ThisPointOfCapacityLabel = new System.Windows.Forms.Label();
            this.ThisPointOfEnergyLabel = new System.Windows.Forms.Label();
            this.ThisPointTimeLabel = new System.Windows.Forms.Label();
            this.PDListenButton = new System.Windows.Forms.Button();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.记录ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.另存为ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ExportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ExportAsCSVToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ExportAsImageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.打开离线数据文件ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.OpenPDStreamToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.驱动程序ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.安装驱动程序ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.关于ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.版本信息ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.固件升级ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.日志ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ForceLanguage = new System.Windows.Forms.ToolStripMenuItem();
            this.LanguageAutoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.LanguageEnglishToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ChineseSimplifiedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.LanguageTraditionalChineseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.LanguageJapaneseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SaveSceeenShotToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CustomizeLogoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CustomizeHomeScreenThemeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.UpdateAndSupportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.OnlineRecordStatusLabel = new System.Windows.Forms.Label();
            this.StartCurrentTextBox = new System.Windows.Forms.TextBox();
            this.StartCurrentLabel = new System.Windows.Forms.Label();
            this.OnlineRecordSettingsLabel = new System.Windows.Forms.Label();
            this.StartCurrentUnitLabel = new System.Windows.Forms.Label();
            this.StopCurrentLabel = new System.Windows.Forms.Label();
            this.StopCurrentTextBox = new System.Windows.Forms.TextBox();
            this.StopCurrentUnitLabel = new System.Windows.Forms.Label();
            this.TimeoutStopTimeLabel = new System.Windows.Forms.Label();
            this.TimeoutStopTextBox = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.ControlLabel = new System.Windows.Forms.Label();
            this.RecordInfoPointNumLabel = new System.Windows.Forms.Label();
            this.ScreenshotButton = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.LowCurrentCuttOffDelayTextBox = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.PublicContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.DiagramSettingsButton = new System.Windows.Forms.Button();
            this.ScreenshotPictureBox = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.StartRecordButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.chart)).BeginInit();
            this.menuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ScreenshotPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // serialPort1
            // 
            this.serialPort1.ReadBufferSize = 16384;
            // 
            // VoltageLabel
            // 
            resources.ApplyResources(this.VoltageLabel, "VoltageLabel");
            this.VoltageLabel.ForeColor = System.Drawing.Color.Black;
            this.VoltageLabel.Name = "VoltageLabel";
            // 
            // CurrentLabel
            // 
            resources.ApplyResources(this.CurrentLabel, "CurrentLabel");
            this.CurrentLabel.ForeColor = System.Drawing.Color.Black;
            this.CurrentLabel.Name = "CurrentLabel";
            // 
            // PowerLabel
            // 
            resources.ApplyResources(this.PowerLabel, "PowerLabel");
            this.PowerLabel.ForeColor = System.Drawing.Color.Black;
            this.PowerLabel.Name = "PowerLabel";
            // 
            // listView1
            // 
            resources.ApplyResources(this.listView1, "listView1");
            this.listView1.BackColor = System.Drawing.Color.White;
            this.listView1.FullRowSelect = true;
            this.listView1.MultiSelect = false;
            this.listView1.Name = "listView1";
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
            this.listView1.DoubleClick += new System.EventHandler(this.listView1_DoubleClick);
            // 
            // GetOfflineDataList_Button
            // 
            resources.ApplyResources(this.GetOfflineDataList_Button, "GetOfflineDataList_Button");
            this.GetOfflineDataList_Button.Name = "GetOfflineDataList_Button";
            this.GetOfflineDataList_Button.UseVisualStyleBackColor = true;
            this.GetOfflineDataList_Button.Click += new System.EventHandler(this.GetOfflineDataList_Button_Click);
            // 
            // chart
            // 
            resources.ApplyResources(this.chart, "chart");
            chartArea1.AlignmentOrientation = System.Windows.Forms.DataVisualization.Charting.AreaAlignmentOrientations.All;
            chartArea1.AxisX.IsLabelAutoFit = false;
            chartArea1.AxisX.LabelStyle.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            chartArea1.AxisX.LabelStyle.ForeColor = System.Drawing.Color.DimGray;
            chartArea1.AxisX.LineColor = System.Drawing.Color.DarkGray;
            chartArea1.AxisX.LineWidth = 2;
            chartArea1.AxisX.MajorGrid.IntervalType = System.Windows.Forms.DataVisualization.Charting.DateTimeIntervalType.Auto;
            chartArea1.AxisX.MajorGrid.LineColor = System.Drawing.Color.DarkGray;
            chartArea1.AxisX.MajorGrid.LineWidth = 2;
            chartArea1.AxisX.MajorTickMark.LineColor = System.Drawing.Color.DarkGray;
            chartArea1.AxisX.MajorTickMark.LineWidth = 2;
            chartArea1.AxisX2.IsLabelAutoFit = false;
            chartArea1.AxisX2.LabelStyle.Font = new System.Drawing.Font("微软雅黑", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            chartArea1.AxisX2.LabelStyle.ForeColor = System.Drawing.Color.DimGray;
            chartArea1.AxisX2.MajorGrid.LineColor = System.Drawing.Color.DarkGray;
            chartArea1.AxisX2.MajorGrid.LineWidth = 3;
            chartArea1.AxisY.InterlacedColor = System.Drawing.Color.White;
            chartArea1.AxisY.IsLabelAutoFit = false;
            chartArea1.AxisY.LabelStyle.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            chartArea1.AxisY.LabelStyle.ForeColor = System.Drawing.Color.DodgerBlue;
            chartArea1.AxisY.LabelStyle.TruncatedLabels = true;
            chartArea1.AxisY.LineColor = System.Drawing.Color.DarkGray;
            chartArea1.AxisY.LineWidth = 2;
            chartArea1.AxisY.MajorGrid.IntervalType = System.Windows.Forms.DataVisualization.Charting.DateTimeIntervalType.Auto;
            chartArea1.AxisY.MajorGrid.LineColor = System.Drawing.Color.DarkGray;
            chartArea1.AxisY.MajorGrid.LineWidth = 2;
            chartArea1.AxisY.MajorTickMark.LineColor = System.Drawing.Color.DarkGray;
            chartArea1.AxisY.MajorTickMark.LineWidth = 2;
            chartArea1.AxisY.TextOrientation = System.Windows.Forms.DataVisualization.Charting.TextOrientation.Stacked;
            chartArea1.AxisY.TitleAlignment = System.Drawing.StringAlignment.Near;
            chartArea1.AxisY.TitleFont = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            chartArea1.AxisY.TitleForeColor = System.Drawing.Color.DodgerBlue;
            chartArea1.AxisY2.IsLabelAutoFit = false;
            chartArea1.AxisY2.LabelStyle.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            chartArea1.AxisY2.LabelStyle.ForeColor = System.Drawing.Color.Tomato;
            chartArea1.AxisY2.LineColor = System.Drawing.Color.DarkGray;
            chartArea1.AxisY2.LineWidth = 2;
            chartArea1.AxisY2.MajorGrid.LineColor = System.Drawing.Color.DarkGray;
            chartArea1.AxisY2.MajorGrid.LineWidth = 2;
            chartArea1.AxisY2.MajorTickMark.LineColor = System.Drawing.Color.DarkGray;
            chartArea1.AxisY2.MajorTickMark.LineWidth = 2;
            chartArea1.Name = "ChartArea1";
            this.chart.ChartAreas.Add(chartArea1);
            this.chart.Cursor = System.Windows.Forms.Cursors.Default;
            this.chart.IsSoftShadows = false;
            legend1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(20)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            legend1.DockedToChartArea = "ChartArea1";
            legend1.Docking = System.Windows.Forms.DataVisualization.Charting.Docking.Left;
            legend1.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            legend1.ForeColor = System.Drawing.Color.DimGray;
            legend1.IsTextAutoFit = false;
            legend1.Name = "Legend1";
            legend1.TextWrapThreshold = 4;
            legend1.TitleFont = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            legend1.TitleForeColor = System.Drawing.Color.DimGray;
            this.chart.Legends.Add(legend1);
            this.chart.Name = "chart";
            series1.BorderWidth = 2;
            series1.ChartArea = "ChartArea1";
            series1.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastLine;
            series1.Color = System.Drawing.Color.DodgerBlue;
            series1.Font = new System.Drawing.Font("微软雅黑", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            series1.Legend = "Legend1";
            series1.LegendText = "电压(V)";
            series1.Name = "电压";
            series1.YValuesPerPoint = 2;
            series2.BorderWidth = 2;
            series2.ChartArea = "ChartArea1";
            series2.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastLine;
            series2.Color = System.Drawing.Color.Tomato;
            series2.Legend = "Legend1";
            series2.LegendText = "电流(A)";
            series2.Name = "电流";
            series2.YAxisType = System.Windows.Forms.DataVisualization.Charting.AxisType.Secondary;
            series3.BorderWidth = 2;
            series3.ChartArea = "ChartArea1";
            series3.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastLine;
            series3.Color = System.Drawing.Color.Green;
            series3.Legend = "Legend1";
            series3.Name = "能量占比";
            this.chart.Series.Add(series1);
            this.chart.Series.Add(series2);
            this.chart.Series.Add(series3);
            title1.BackColor = System.Drawing.Color.Transparent;
            title1.BorderWidth = 2;
            title1.DockedToChartArea = "ChartArea1";
            title1.Font = new System.Drawing.Font("微软雅黑", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            title1.Name = "Title1";
            this.chart.Titles.Add(title1);
            this.chart.MouseMove += new System.Windows.Forms.MouseEventHandler(this.chart_MouseMove);
            // 
            // RecordInfoPointIntervalLabel
            // 
            resources.ApplyResources(this.RecordInfoPointIntervalLabel, "RecordInfoPointIntervalLabel");
            this.RecordInfoPointIntervalLabel.ForeColor = System.Drawing.Color.DimGray;
            this.RecordInfoPointIntervalLabel.Name = "RecordInfoPointIntervalLabel";
            // 
            // RecordInfolabel
            // 
            resources.ApplyResources(this.RecordInfolabel, "RecordInfolabel");
            this.RecordInfolabel.ForeColor = System.Drawing.Color.DarkCyan;
            this.RecordInfolabel.Name = "RecordInfolabel";
            // 
            // RecordSummaryLabel
            // 
            resources.ApplyResources(this.RecordSummaryLabel, "RecordSummaryLabel");
            this.RecordSummaryLabel.ForeColor = System.Drawing.Color.DarkCyan;
            this.RecordSummaryLabel.Name = "RecordSummaryLabel";
            // 
            // RecordSummaryCapacityLabel
            // 
            resources.ApplyResources(this.RecordSummaryCapacityLabel, "RecordSummaryCapacityLabel");
            this.RecordSummaryCapacityLabel.ForeColor = System.Drawing.Color.DimGray;
            this.RecordSummaryCapacityLabel.Name = "RecordSummaryCapacityLabel";
            // 
            // RecordSummaryEnergyLabel
            // 
            resources.ApplyResources(this.RecordSummaryEnergyLabel, "RecordSummaryEnergyLabel");
            this.RecordSummaryEnergyLabel.ForeColor = System.Drawing.Color.DimGray;
            this.RecordSummaryEnergyLabel.Name = "RecordSummaryEnergyLabel";
            // 
            // RecordSummaryLastingTimeLabel
            // 
            resources.ApplyResources(this.RecordSummaryLastingTimeLabel, "RecordSummaryLastingTimeLabel");
            this.RecordSummaryLastingTimeLabel.ForeColor = System.Drawing.Color.DimGray;
            this.RecordSummaryLastingTimeLabel.Name = "RecordSummaryLastingTimeLabel";
            // 
            // RecordSummaryPlatformVoltageLabel
            // 
            resources.ApplyResources(this.RecordSummaryPlatformVoltageLabel, "RecordSummaryPlatformVoltageLabel");
            this.RecordSummaryPlatformVoltageLabel.ForeColor = System.Drawing.Color.DimGray;
            this.RecordSummaryPlatformVoltageLabel.Name = "RecordSummaryPlatformVoltageLabel";
            // 
            // DPLabel
            // 
            resources.ApplyResources(this.DPLabel, "DPLabel");
            this.DPLabel.ForeColor = System.Drawing.Color.Black;
            this.DPLabel.Name = "DPLabel";
            // 
            // DMLabel
            // 
            resources.ApplyResources(this.DMLabel, "DMLabel");
            this.DMLabel.ForeColor = System.Drawing.Color.Black;
            this.DMLabel.Name = "DMLabel";
            // 
            // ThisPointPowerLabel
            // 
            resources.ApplyResources(this.ThisPointPowerLabel, "ThisPointPowerLabel");
            this.ThisPointPowerLabel.BackColor = System.Drawing.Color.Transparent;
            this.ThisPointPowerLabel.ForeColor = System.Drawing.Color.DimGray;
            this.ThisPointPowerLabel.Name = "ThisPointPowerLabel";
            // 
            // ThisPontCurrentLabel
            // 
            resources.ApplyResources(this.ThisPontCurrentLabel, "ThisPontCurrentLabel");
            this.ThisPontCurrentLabel.ForeColor = System.Drawing.Color.DimGray;
            this.ThisPontCurrentLabel.Name = "ThisPontCurrentLabel";
            // 
            // ThisPointVoltageLabel
            // 
            resources.ApplyResources(this.ThisPointVoltageLabel, "ThisPointVoltageLabel");
            this.ThisPointVoltageLabel.BackColor = System.Drawing.Color.Transparent;
            this.ThisPointVoltageLabel.ForeColor = System.Drawing.Color.DimGray;
            this.ThisPointVoltageLabel.Name = "ThisPointVoltageLabel";
            // 
            // ThisPointDataLabel
            // 
            resources.ApplyResources(this.ThisPointDataLabel, "ThisPointDataLabel");
            this.ThisPointDataLabel.ForeColor = System.Drawing.Color.DarkCyan;
            this.ThisPointDataLabel.Name = "ThisPointDataLabel";
            // 
            // ThisPointOfCapacityLabel
            // 
            resources.ApplyResources(this.ThisPointOfCapacityLabel, "ThisPointOfCapacityLabel");
            this.ThisPointOfCapacityLabel.BackColor = System.Drawing.Color.Transparent;
            this.ThisPointOfCapacityLabel.ForeColor = System.Drawing.Color.DimGray;
            this.ThisPointOfCapacityLabel.Name = "ThisPointOfCapacityLabel";
            // 
            // ThisPointOfEnergyLabel
            // 
            resources.ApplyResources(this.ThisPointOfEnergyLabel, "ThisPointOfEnergyLabel");
            this.ThisPointOfEnergyLabel.BackColor = System.Drawing.Color.Transparent;
            this.ThisPointOfEnergyLabel.ForeColor = System.Drawing.Color.DimGray;
            this.ThisPointOfEnergyLabel.Name = "ThisPointOfEnergyLabel";
            this.ThisPointOfEnergyLabel.Click += new System.EventHandler(this.ThisPointOfEnergyLabel_Click);
            // 
            // ThisPointTimeLabel
            // 
            resources.ApplyResources(this.ThisPointTimeLabel, "ThisPointTimeLabel");
            this.ThisPointTimeLabel.BackColor = System.Drawing.Color.Transparent;
            this.ThisPointTimeLabel.ForeColor = System.Drawing.Color.DimGray;
            this.ThisPointTimeLabel.Name = "ThisPointTimeLabel";
            // 
            // PDListenButton
            // 
            resources.ApplyResources(this.PDListenButton, "PDListenButton");
            this.PDListenButton.Name = "PDListenButton";
            this.PDListenButton.UseVisualStyleBackColor = true;
            this.PDListenButton.Click += new System.EventHandler(this.PDListenButton_Click);
            // 
            // menuStrip1
            // 
            this.menuStrip1.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.menuStrip1, "menuStrip1");
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.记录ToolStripMenuItem,
            this.驱动程序ToolStripMenuItem,
            this.关于ToolStripMenuItem});
            this.menuStrip1.Name = "menuStrip1";
            // 
            // 记录ToolStripMenuItem
            // 
            this.记录ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.另存为ToolStripMenuItem,
            this.ExportToolStripMenuItem,
            this.打开离线数据文件ToolStripMenuItem,
            this.OpenPDStreamToolStripMenuItem});
            resources.ApplyResources(this.记录ToolStripMenuItem, "记录ToolStripMenuItem");
            this.记录ToolStripMenuItem.Name = "记录ToolStripMenuItem";
            // 
            // 另存为ToolStripMenuItem
            // 
            resources.ApplyResources(this.另存为ToolStripMenuItem, "另存为ToolStripMenuItem");
            this.另存为ToolStripMenuItem.Image = global::MiriLia.Properties.Resources.Save;
            this.另存为ToolStripMenuItem.Name = "另存为ToolStripMenuItem";
            this.另存为ToolStripMenuItem.Click += new System.EventHandler(this.另存为ToolStripMenuItem_Click);
            // 
            // ExportToolStripMenuItem
            // 
            this.ExportToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ExportAsCSVToolStripMenuItem,
            this.ExportAsImageToolStripMenuItem});
            resources.ApplyResources(this.ExportToolStripMenuItem, "ExportToolStripMenuItem");
            this.ExportToolStripMenuItem.Image = global::MiriLia.Properties.Resources.Export;
            this.ExportToolStripMenuItem.Name = "ExportToolStripMenuItem";
            // 
            // ExportAsCSVToolStripMenuItem
            // 
            this.ExportAsCSVToolStripMenuItem.Name = "ExportAsCSVToolStripMenuItem";
            resources.ApplyResources(this.ExportAsCSVToolStripMenuItem, "ExportAsCSVToolStripMenuItem");
            this.ExportAsCSVToolStripMenuItem.Click += new System.EventHandler(this.ExportAsCSVToolStripMenuItem_Click);
            // 
            // ExportAsImageToolStripMenuItem
            // 
            this.ExportAsImageToolStripMenuItem.Name = "ExportAsImageToolStripMenuItem";
            resources.ApplyResources(this.ExportAsImageToolStripMenuItem, "ExportAsImageToolStripMenuItem");
            this.ExportAsImageToolStripMenuItem.Click += new System.EventHandler(this.ExportAsImageToolStripMenuItem_Click);
            // 
            // 打开离线数据文件ToolStripMenuItem
            // 
            resources.ApplyResources(this.打开离线数据文件ToolStripMenuItem, "打开离线数据文件ToolStripMenuItem");
            this.打开离线数据文件ToolStripMenuItem.Image = global::MiriLia.Properties.Resources.Open;
            this.打开离线数据文件ToolStripMenuItem.Name = "打开离线数据文件ToolStripMenuItem";
            this.打开离线数据文件ToolStripMenuItem.Click += new System.EventHandler(this.打开离线数据文件ToolStripMenuItem_Click);
            // 
            // OpenPDStreamToolStripMenuItem
            // 
            resources.ApplyResources(this.OpenPDStreamToolStripMenuItem, "OpenPDStreamToolStripMenuItem");
            this.OpenPDStreamToolStripMenuItem.Image = global::MiriLia.Properties.Resources.Open;
            this.OpenPDStreamToolStripMenuItem.Name = "OpenPDStreamToolStripMenuItem";
            this.OpenPDStreamToolStripMenuItem.Click += new System.EventHandler(this.OpenPDStreamToolStripMenuItem_Click);
            // 
            // 驱动程序ToolStripMenuItem
            // 
            this.驱动程序ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.安装驱动程序ToolStripMenuItem});
            resources.ApplyResources(this.驱动程序ToolStripMenuItem, "驱动程序ToolStripMenuItem");
            this.驱动程序ToolStripMenuItem.Name = "驱动程序ToolStripMenuItem";
            // 
            // 安装驱动程序ToolStripMenuItem
            // 
            resources.ApplyResources(this.安装驱动程序ToolStripMenuItem, "安装驱动程序ToolStripMenuItem");
            this.安装驱动程序ToolStripMenuItem.Image = global::MiriLia.Properties.Resources.InstallDriver;
            this.安装驱动程序ToolStripMenuItem.Name = "安装驱动程序ToolStripMenuItem";
            this.安装驱动程序ToolStripMenuItem.Click += new System.EventHandler(this.安装驱动程序ToolStripMenuItem_Click);
            // 
            // 关于ToolStripMenuItem
            // 
            this.关于ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.版本信息ToolStripMenuItem,
            this.固件升级ToolStripMenuItem,
            this.日志ToolStripMenuItem,
            this.ForceLanguage,
            this.SaveSceeenShotToolStripMenuItem,
            this.CustomizeLogoToolStripMenuItem,
            this.CustomizeHomeScreenThemeToolStripMenuItem,
            this.UpdateAndSupportToolStripMenuItem});
            resources.ApplyResources(this.关于ToolStripMenuItem, "关于ToolStripMenuItem");
            this.关于ToolStripMenuItem.Name = "关于ToolStripMenuItem";
            // 
            // 版本信息ToolStripMenuItem
            // 
            resources.ApplyResources(this.版本信息ToolStripMenuItem, "版本信息ToolStripMenuItem");
            this.版本信息ToolStripMenuItem.Image = global::MiriLia.Properties.Resources.About;
            this.版本信息ToolStripMenuItem.Name = "版本信息ToolStripMenuItem";
            this.版本信息ToolStripMenuItem.Click += new System.EventHandler(this.版本信息ToolStripMenuItem_Click);
            // 
            // 固件升级ToolStripMenuItem
            // 
            resources.ApplyResources(this.固件升级ToolStripMenuItem, "固件升级ToolStripMenuItem");
            this.固件升级ToolStripMenuItem.Image = global::MiriLia.Properties.Resources.Firmware_Update;
            this.固件升级ToolStripMenuItem.Name = "固件升级ToolStripMenuItem";
            this.固件升级ToolStripMenuItem.Click += new System.EventHandler(this.固件升级ToolStripMenuItem_Click);
            // 
            // 日志ToolStripMenuItem
            // 
            resources.ApplyResources(this.日志ToolStripMenuItem, "日志ToolStripMenuItem");
            this.日志ToolStripMenuItem.Image = global::MiriLia.Properties.Resources.Log;
            this.日志ToolStripMenuItem.Name = "日志ToolStripMenuItem";
            this.日志ToolStripMenuItem.Click += new System.EventHandler(this.日志ToolStripMenuItem_Click);
            // 
            // ForceLanguage
            // 
            this.ForceLanguage.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.LanguageAutoToolStripMenuItem,
            this.LanguageEnglishToolStripMenuItem,
            this.ChineseSimplifiedToolStripMenuItem,
            this.LanguageTraditionalChineseToolStripMenuItem,
            this.LanguageJapaneseToolStripMenuItem});
            resources.ApplyResources(this.ForceLanguage, "ForceLanguage");
            this.ForceLanguage.Image = global::MiriLia.Properties.Resources.Langauge;
            this.ForceLanguage.Name = "ForceLanguage";
            this.ForceLanguage.Click += new System.EventHandler(this.ForceCOMPortToolStripMenuItem_Click);
            // 
            // LanguageAutoToolStripMenuItem
            // 
            this.LanguageAutoToolStripMenuItem.Name = "LanguageAutoToolStripMenuItem";
            resources.ApplyResources(this.LanguageAutoToolStripMenuItem, "LanguageAutoToolStripMenuItem");
            this.LanguageAutoToolStripMenuItem.Click += new System.EventHandler(this.LanguageAutoToolStripMenuItem_Click);
            // 
            // LanguageEnglishToolStripMenuItem
            // 
            this.LanguageEnglishToolStripMenuItem.Name = "LanguageEnglishToolStripMenuItem";
            resources.ApplyResources(this.LanguageEnglishToolStripMenuItem, "LanguageEnglishToolStripMenuItem");
            this.LanguageEnglishToolStripMenuItem.Click += new System.EventHandler(this.LanguageEnglishToolStripMenuItem_Click);
            // 
            // ChineseSimplifiedToolStripMenuItem
            // 
            this.ChineseSimplifiedToolStripMenuItem.Name = "ChineseSimplifiedToolStripMenuItem";
            resources.ApplyResources(this.ChineseSimplifiedToolStripMenuItem, "ChineseSimplifiedToolStripMenuItem");
            this.ChineseSimplifiedToolStripMenuItem.Click += new System.EventHandler(this.ChineseSimplifiedToolStripMenuItem_Click);
            // 
            // LanguageTraditionalChineseToolStripMenuItem
            // 
            this.LanguageTraditionalChineseToolStripMenuItem.Name = "LanguageTraditionalChineseToolStripMenuItem";
            resources.ApplyResources(this.LanguageTraditionalChineseToolStripMenuItem, "LanguageTraditionalChineseToolStripMenuItem");
            this.LanguageTraditionalChineseToolStripMenuItem.Click += new System.EventHandler(this.LanguageTraditionalChineseToolStripMenuItem_Click);
            // 
            // LanguageJapaneseToolStripMenuItem
            // 
            this.LanguageJapaneseToolStripMenuItem.Name = "LanguageJapaneseToolStripMenuItem";
            resources.ApplyResources(this.LanguageJapaneseToolStripMenuItem, "LanguageJapaneseToolStripMenuItem");
            this.LanguageJapaneseToolStripMenuItem.Click += new System.EventHandler(this.LanguageJapaneseToolStripMenuItem_Click);
            // 
            // SaveSceeenShotToolStripMenuItem
            // 
            resources.ApplyResources(this.SaveSceeenShotToolStripMenuItem, "SaveSceeenShotToolStripMenuItem");
            this.SaveSceeenShotToolStripMenuItem.Image = global::MiriLia.Properties.Resources.SaveScreenShot;
            this.SaveSceeenShotToolStripMenuItem.Name = "SaveSceeenShotToolStripMenuItem";
            this.SaveSceeenShotToolStripMenuItem.Click += new System.EventHandler(this.SaveSceeenShotToolStripMenuItem_Click);
            // 
            // CustomizeLogoToolStripMenuItem
            // 
            resources.ApplyResources(this.CustomizeLogoToolStripMenuItem, "CustomizeLogoToolStripMenuItem");
            this.CustomizeLogoToolStripMenuItem.Image = global::MiriLia.Properties.Resources.CustomizeStartupImage;
            this.CustomizeLogoToolStripMenuItem.Name = "CustomizeLogoToolStripMenuItem";
            this.CustomizeLogoToolStripMenuItem.Click += new System.EventHandler(this.CustomizeLogoToolStripMenuItem_Click);
            // 
            // CustomizeHomeScreenThemeToolStripMenuItem
            // 
            resources.ApplyResources(this.CustomizeHomeScreenThemeToolStripMenuItem, "CustomizeHomeScreenThemeToolStripMenuItem");
            this.CustomizeHomeScreenThemeToolStripMenuItem.Image = global::MiriLia.Properties.Resources.CustromizeTheme;
            this.CustomizeHomeScreenThemeToolStripMenuItem.Name = "CustomizeHomeScreenThemeToolStripMenuItem";
            this.CustomizeHomeScreenThemeToolStripMenuItem.Click += new System.EventHandler(this.CustomizeHomeScreenThemeToolStripMenuItem_Click);
            // 
            // UpdateAndSupportToolStripMenuItem
            // 
            resources.ApplyResources(this.UpdateAndSupportToolStripMenuItem, "UpdateAndSupportToolStripMenuItem");
            this.UpdateAndSupportToolStripMenuItem.Image = global::MiriLia.Properties.Resources.SupportAndUpdate;
            this.UpdateAndSupportToolStripMenuItem.Name = "UpdateAndSupportToolStripMenuItem";
            this.UpdateAndSupportToolStripMenuItem.Click += new System.EventHandler(this.UpdateAndSupportToolStripMenuItem_Click);
            // 
            // OnlineRecordStatusLabel
            // 
            resources.ApplyResources(this.OnlineRecordStatusLabel, "OnlineRecordStatusLabel");
            this.OnlineRecordStatusLabel.ForeColor = System.Drawing.Color.DimGray;
            this.OnlineRecordStatusLabel.Name = "OnlineRecordStatusLabel";
            // 
            // StartCurrentTextBox
            // 
            resources.ApplyResources(this.StartCurrentTextBox, "StartCurrentTextBox");
            this.StartCurrentTextBox.Name = "StartCurrentTextBox";
            // 
            // StartCurrentLabel
            // 
            resources.ApplyResources(this.StartCurrentLabel, "StartCurrentLabel");
            this.StartCurrentLabel.ForeColor = System.Drawing.Color.DimGray;
            this.StartCurrentLabel.Name = "StartCurrentLabel";
            // 
            // OnlineRecordSettingsLabel
            // 
            resources.ApplyResources(this.OnlineRecordSettingsLabel, "OnlineRecordSettingsLabel");
            this.OnlineRecordSettingsLabel.ForeColor = System.Drawing.Color.DarkCyan;
            this.OnlineRecordSettingsLabel.Name = "OnlineRecordSettingsLabel";
            // 
            // StartCurrentUnitLabel
            // 
            resources.ApplyResources(this.StartCurrentUnitLabel, "StartCurrentUnitLabel");
            this.StartCurrentUnitLabel.ForeColor = System.Drawing.Color.DimGray;
            this.StartCurrentUnitLabel.Name = "StartCurrentUnitLabel";
            // 
            // StopCurrentLabel
            // 
            resources.ApplyResources(this.StopCurrentLabel, "StopCurrentLabel");
            this.StopCurrentLabel.ForeColor = System.Drawing.Color.DimGray;
            this.StopCurrentLabel.Name = "StopCurrentLabel";
            // 
            // StopCurrentTextBox
            // 
            resources.ApplyResources(this.StopCurrentTextBox, "StopCurrentTextBox");
            this.StopCurrentTextBox.Name = "StopCurrentTextBox";
            // 
            // StopCurrentUnitLabel
            // 
            resources.ApplyResources(this.StopCurrentUnitLabel, "StopCurrentUnitLabel");
            this.StopCurrentUnitLabel.ForeColor = System.Drawing.Color.DimGray;
            this.StopCurrentUnitLabel.Name = "StopCurrentUnitLabel";
            // 
            // TimeoutStopTimeLabel
            // 
            resources.ApplyResources(this.TimeoutStopTimeLabel, "TimeoutStopTimeLabel");
            this.TimeoutStopTimeLabel.ForeColor = System.Drawing.Color.DimGray;
            this.TimeoutStopTimeLabel.Name = "TimeoutStopTimeLabel";
            // 
            // TimeoutStopTextBox
            // 
            resources.ApplyResources(this.TimeoutStopTextBox, "TimeoutStopTextBox");
            this.TimeoutStopTextBox.Name = "TimeoutStopTextBox";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.ForeColor = System.Drawing.Color.DimGray;
            this.label1.Name = "label1";
            // 
            // ControlLabel
            // 
            resources.ApplyResources(this.ControlLabel, "ControlLabel");
            this.ControlLabel.ForeColor = System.Drawing.Color.DimGray;
            this.ControlLabel.Name = "ControlLabel";
            // 
            // RecordInfoPointNumLabel
            // 
            resources.ApplyResources(this.RecordInfoPointNumLabel, "RecordInfoPointNumLabel");
            this.RecordInfoPointNumLabel.ForeColor = System.Drawing.Color.DimGray;
            this.RecordInfoPointNumLabel.Name = "RecordInfoPointNumLabel";
            // 
            // ScreenshotButton
            // 
            resources.ApplyResources(this.ScreenshotButton, "ScreenshotButton");
            this.ScreenshotButton.Name = "ScreenshotButton";
            this.ScreenshotButton.UseVisualStyleBackColor = true;
            this.ScreenshotButton.Click += new System.EventHandler(this.ScreenshotButton_Click);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.ForeColor = System.Drawing.Color.DimGray;
            this.label2.Name = "label2";
            // 
            // LowCurrentCuttOffDelayTextBox
            // 
            resources.ApplyResources(this.LowCurrentCuttOffDelayTextBox, "LowCurrentCuttOffDelayTextBox");
            this.LowCurrentCuttOffDelayTextBox.Name = "LowCurrentCuttOffDelayTextBox";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.ForeColor = System.Drawing.Color.DimGray;
            this.label3.Name = "label3";
            // 
            // PublicContextMenuStrip
            // 
            this.PublicContextMenuStrip.Name = "PublicContextMenuStrip";
            resources.ApplyResources(this.PublicContextMenuStrip, "PublicContextMenuStrip");
            this.PublicContextMenuStrip.MouseClick += new System.Windows.Forms.MouseEventHandler(this.PublicContextMenuStrip_MouseClick);
            // 
            // DiagramSettingsButton
            // 
            resources.ApplyResources(this.DiagramSettingsButton, "DiagramSettingsButton");
            this.DiagramSettingsButton.Name = "DiagramSettingsButton";
            this.DiagramSettingsButton.UseVisualStyleBackColor = true;
            this.DiagramSettingsButton.Click += new System.EventHandler(this.DiagramSettingsButton_Click);
            // 
            // ScreenshotPictureBox
            // 
            resources.ApplyResources(this.ScreenshotPictureBox, "ScreenshotPictureBox");
            this.ScreenshotPictureBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ScreenshotPictureBox.Name = "ScreenshotPictureBox";
            this.ScreenshotPictureBox.TabStop = false;
            this.ScreenshotPictureBox.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ScreenshotPictureBox_MouseClick);
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // StartRecordButton
            // 
            resources.ApplyResources(this.StartRecordButton, "StartRecordButton");
            this.StartRecordButton.Name = "StartRecordButton";
            this.StartRecordButton.UseVisualStyleBackColor = true;
            this.StartRecordButton.Click += new System.EventHandler(this.StartRecordButton_Click);
            // 
            // MainForm
            // 
            this.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.DiagramSettingsButton);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.LowCurrentCuttOffDelayTextBox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.ScreenshotButton);
            this.Controls.Add(this.ScreenshotPictureBox);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.RecordInfoPointNumLabel);
            this.Controls.Add(this.ControlLabel);
            this.Controls.Add(this.StartRecordButton);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.TimeoutStopTextBox);
            this.Controls.Add(this.TimeoutStopTimeLabel);
            this.Controls.Add(this.StopCurrentUnitLabel);
            this.Controls.Add(this.StopCurrentTextBox);
            this.Controls.Add(this.StopCurrentLabel);
            this.Controls.Add(this.StartCurrentUnitLabel);
            this.Controls.Add(this.OnlineRecordSettingsLabel);
            this.Controls.Add(this.StartCurrentLabel);
            this.Controls.Add(this.StartCurrentTextBox);
            this.Controls.Add(this.OnlineRecordStatusLabel);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.PDListenButton);
            this.Controls.Add(this.ThisPointTimeLabel);
            this.Controls.Add(this.ThisPointOfEnergyLabel);
            this.Controls.Add(this.ThisPointOfCapacityLabel);
            this.Controls.Add(this.ThisPointDataLabel);
            this.Controls.Add(this.ThisPointPowerLabel);
            this.Controls.Add(this.ThisPontCurrentLabel);
            this.Controls.Add(this.ThisPointVoltageLabel);
            this.Controls.Add(this.GetOfflineDataList_Button);
            this.Controls.Add(this.DMLabel);
            this.Controls.Add(this.DPLabel);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.RecordSummaryPlatformVoltageLabel);
            this.Controls.Add(this.RecordSummaryLastingTimeLabel);
            this.Controls.Add(this.RecordSummaryEnergyLabel);
            this.Controls.Add(this.RecordSummaryCapacityLabel);
            this.Controls.Add(this.RecordSummaryLabel);
            this.Controls.Add(this.RecordInfolabel);
            this.Controls.Add(this.RecordInfoPointIntervalLabel);
            this.Controls.Add(this.PowerLabel);
            this.Controls.Add(this.CurrentLabel);
            this.Controls.Add(this.VoltageLabel);
            this.Controls.Add(this.chart);
            this.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "MainForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing_1);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.SizeChanged += new System.EventHandler(this.MainForm_SizeChanged);
            ((System.ComponentModel.ISupportInitialize)(this.chart)).EndInit();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ScreenshotPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
