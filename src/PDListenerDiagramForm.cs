/*
 * Shows voltage and current against a sample index in a chart that scrolls to follow the newest
 * points. ClearAllPoints empties both series. Each AddDataPoint appends one pair and reapplies
 * fixed axis ranges and the scroll view.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace MiriLia
{
    public partial class PDListenerDiagramForm : Form
    {
        public PDListenerDiagramForm()
        {
            InitializeComponent();
        }

        public void ClearAllPoints()
        {
            chart.Series["电压"].Points.Clear();
            chart.Series["电流"].Points.Clear();
        }

        /// <summary>
        /// Axis ranges are fixed, not fitted to the data: voltage 0–30 in steps of 5, and current
        /// 0–6 in steps of 1 on the secondary axis set for that series in the designer.
        /// </summary>
        public void AddDataPoint(int index, double voltage, double current)
        {
            chart.Series["电压"].Points.AddXY(index, voltage);
            chart.Series["电流"].Points.AddXY(index, current);

            chart.ChartAreas[0].AxisY.Maximum = 30;
            chart.ChartAreas[0].AxisY2.Maximum = 6;
            chart.ChartAreas[0].AxisY.Minimum = 0;
            chart.ChartAreas[0].AxisY2.Minimum = 0;
            chart.ChartAreas[0].AxisY.Interval = 5;
            chart.ChartAreas[0].AxisY2.Interval = 1;

            //设置图表显示样式
            this.chart.ChartAreas["ChartArea1"].CursorX.AutoScroll = true;
            this.chart.ChartAreas["ChartArea1"].AxisX.ScrollBar.Enabled = true;
            
            //设置自动放大与缩小 
            this.chart.ChartAreas["ChartArea1"].CursorX.IsUserEnabled = false;
            this.chart.ChartAreas["ChartArea1"].CursorX.IsUserSelectionEnabled = false;

            // 分隔符
            this.chart.ChartAreas["ChartArea1"].AxisX.Interval = 1;
            // 是否启动滚动条
            this.chart.ChartAreas["ChartArea1"].AxisX.ScaleView.Zoomable = true;

            // Sets a window 19 X units wide. With the interval of 1 above, about 19 indexes are in
            // view at once.
            this.chart.ChartAreas["ChartArea1"].AxisX.ScaleView.Position = 0;
            this.chart.ChartAreas["ChartArea1"].AxisX.ScaleView.Size = 19;

            // Moves the window to the end of the data after every addition, so the newest point
            // stays in view.
            this.chart.ChartAreas["ChartArea1"].AxisX.ScaleView.Scroll(ScrollType.Last);
        }

    }
}
