// Stand-in for the framework's chart (System.Windows.Forms.DataVisualization.Charting) for Mono,
// drawing through ZedGraph. Only the types and members the program uses are here.
namespace System.Windows.Forms.DataVisualization.Charting
{
    public enum SeriesChartType { FastLine }

    public enum ChartValueType { Auto, DateTime }

    /// <summary>Primary is the left Y axis (AxisY), Secondary the right one (AxisY2).</summary>
    public enum AxisType { Primary, Secondary }

    public enum DateTimeIntervalType { Auto, Seconds }

    public enum ScrollType { Last }

    public enum ChartElementType { Nothing, DataPoint }

    public enum Docking { Right, Left }

    public enum TextOrientation { Stacked }

    [Flags]
    public enum AreaAlignmentOrientations { None = 0, Vertical = 1, Horizontal = 2, All = 3 }

    /// <summary>Result of Chart.HitTest: PointIndex is -1 when no data point is under the position.</summary>
    public class HitTestResult
    {
        public int PointIndex { get; internal set; } = -1;
    }
}
