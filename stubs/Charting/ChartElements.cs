// Stand-in for the framework's chart (System.Windows.Forms.DataVisualization.Charting) for Mono,
// drawing through ZedGraph. Chart areas, axes, cursors, legends and titles: a model that
// Chart.cs turns into a ZedGraph pane at paint time. Properties that the drawing uses
// invalidate the chart when set; the others are plain style properties.
using System.Collections.ObjectModel;
using System.Drawing;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public abstract class ChartElement
    {
        internal ChartElement ParentElement;
        internal Chart OwnerChart;

        internal Chart GetChart()
        {
            for (ChartElement e = this; e != null; e = e.ParentElement)
                if (e.OwnerChart != null) return e.OwnerChart;
            return null;
        }

        internal void Changed()
        {
            Chart chart = GetChart();
            if (chart != null) chart.OnModelChanged();
        }

        internal void Set<T>(ref T field, T value)
        {
            field = value;
            Changed();
        }

        /// <summary>Repaints without a new layout (cursor changes).</summary>
        internal void Repaint()
        {
            Chart chart = GetChart();
            if (chart != null) chart.Invalidate();
        }
    }

    public abstract class ChartNamedElement : ChartElement
    {
        private string name = "";
        public string Name { get { return name; } set { Set(ref name, value ?? ""); } }
    }

    /// <summary>A list of chart elements, also looked up by name (chart.Series["电压"]).</summary>
    public class ChartNamedElementCollection<T> : Collection<T> where T : ChartNamedElement
    {
        private readonly Chart owner;

        internal ChartNamedElementCollection(Chart owner) { this.owner = owner; }

        public T this[string name]
        {
            get
            {
                T item = FindByName(name);
                if (item == null)
                    throw new ArgumentException("A chart element with the name '" + name + "' could not be found.", nameof(name));
                return item;
            }
        }

        internal T FindByName(string name)
        {
            foreach (T item in this)
                if (item.Name == name) return item;
            return null;
        }

        protected override void InsertItem(int index, T item)
        {
            if (item == null) throw new ArgumentNullException(nameof(item));
            base.InsertItem(index, item);
            item.OwnerChart = owner;
            owner.OnModelChanged();
        }

    }

    /// <summary>Position and size in percent of the chart; Auto (the default) fills the chart.</summary>
    public class ElementPosition
    {
        internal ElementPosition() { Auto = true; }

        public ElementPosition(float x, float y, float width, float height)
        {
            X = x; Y = y; Width = width; Height = height;
        }

        public bool Auto { get; private set; }
        public float X { get; private set; }
        public float Y { get; private set; }
        public float Width { get; private set; }
        public float Height { get; private set; }
    }

    public class ChartArea : ChartNamedElement
    {
        private ElementPosition position = new ElementPosition();

        public ChartArea()
        {
            AxisX = new Axis(this, true, false);
            AxisX2 = new Axis(this, true, false);
            AxisY = new Axis(this, false, false);
            AxisY2 = new Axis(this, false, true);
            CursorX = new Cursor(AxisX);
            CursorY = new Cursor(AxisY);
        }

        public Axis AxisX { get; }
        /// <summary>Style only: no series is drawn on the top axis.</summary>
        public Axis AxisX2 { get; }
        public Axis AxisY { get; }
        public Axis AxisY2 { get; }
        public Cursor CursorX { get; }
        public Cursor CursorY { get; }
        public AreaAlignmentOrientations AlignmentOrientation { get; set; }

        public ElementPosition Position
        {
            get { return position; }
            set { Set(ref position, value ?? new ElementPosition()); }
        }

        /// <summary>Plot rectangle in chart pixels from the last layout.</summary>
        internal RectangleF PlotRect;
    }

    public class Axis : ChartElement
    {
        private double minimum = double.NaN, maximum = double.NaN, interval;
        private DateTimeIntervalType intervalType;
        private bool isMarginVisible = true;
        private Color lineColor = Color.Black;

        internal readonly bool IsHorizontal, IsSecondary;
        /// <summary>Range actually drawn in the last layout (the zoomed view when zoomed).</summary>
        internal double LayoutMin = double.NaN, LayoutMax = double.NaN;

        internal Axis(ChartArea area, bool horizontal, bool secondary)
        {
            ParentElement = area;
            IsHorizontal = horizontal;
            IsSecondary = secondary;
            LabelStyle = new LabelStyle { ParentElement = this };
            MajorGrid = new Grid { ParentElement = this };
            MajorTickMark = new TickMark { ParentElement = this };
            ScaleView = new AxisScaleView(this);
            ScrollBar = new AxisScrollBar();
        }

        internal ChartArea Area { get { return (ChartArea)ParentElement; } }

        /// <summary>NaN (the default) means automatic, from the data.</summary>
        public double Minimum { get { return minimum; } set { Set(ref minimum, value); } }
        public double Maximum { get { return maximum; } set { Set(ref maximum, value); } }
        /// <summary>Distance between labels and grid lines; 0 (the default) means automatic.</summary>
        public double Interval { get { return interval; } set { Set(ref interval, value); } }
        /// <summary>Seconds makes Interval count seconds on a DateTime axis; otherwise it is in axis units (days there).</summary>
        public DateTimeIntervalType IntervalType { get { return intervalType; } set { Set(ref intervalType, value); } }
        /// <summary>When true (the default), an automatic range gets one Interval (5% without one) of room beyond the data on each side.</summary>
        public bool IsMarginVisible { get { return isMarginVisible; } set { Set(ref isMarginVisible, value); } }
        public Color LineColor { get { return lineColor; } set { Set(ref lineColor, value); } }
        public int LineWidth { get; set; } = 1;
        public LabelStyle LabelStyle { get; }
        public Grid MajorGrid { get; }
        public TickMark MajorTickMark { get; }
        public AxisScaleView ScaleView { get; }
        public AxisScrollBar ScrollBar { get; }
        public bool IsLabelAutoFit { get; set; } = true;
        public Color InterlacedColor { get; set; }
        public TextOrientation TextOrientation { get; set; }
        public StringAlignment TitleAlignment { get; set; } = StringAlignment.Center;
        public Font TitleFont { get; set; }
        public Color TitleForeColor { get; set; } = Color.Black;

        /// <summary>
        /// The axis value at a pixel position of the chart (X for horizontal axes, Y for vertical
        /// ones), from the last layout. DateTime axes give OADate values.
        /// </summary>
        public double PixelPositionToValue(double position)
        {
            Chart chart = GetChart();
            if (chart != null) chart.EnsureLayout();
            RectangleF r = Area.PlotRect;
            double span = LayoutMax - LayoutMin;
            if (IsHorizontal)
                return r.Width > 0 ? LayoutMin + (position - r.Left) / r.Width * span : double.NaN;
            return r.Height > 0 ? LayoutMin + (r.Bottom - position) / r.Height * span : double.NaN;
        }

        internal float ValueToPixelPosition(double value)
        {
            RectangleF r = Area.PlotRect;
            double f = (value - LayoutMin) / (LayoutMax - LayoutMin);
            return IsHorizontal ? (float)(r.Left + f * r.Width) : (float)(r.Bottom - f * r.Height);
        }

        internal bool IsDate
        {
            get
            {
                if (!IsHorizontal) return false;
                Chart chart = GetChart();
                if (chart == null) return false;
                foreach (Series s in chart.SeriesOf(Area))
                    if (s.XValueType == ChartValueType.DateTime) return true;
                return false;
            }
        }

        /// <summary>Interval in axis units (days on a DateTime axis), 0 when automatic.</summary>
        internal double IntervalInAxisUnits
        {
            get
            {
                if (!(interval > 0) || double.IsInfinity(interval)) return 0;
                return IsDate && intervalType == DateTimeIntervalType.Seconds ? interval / 86400.0 : interval;
            }
        }

        /// <summary>The unzoomed range: Minimum/Maximum where set, the data (plus margin) elsewhere. Always finite with max > min.</summary>
        internal void GetFullRange(out double min, out double max)
        {
            double dataMin = double.PositiveInfinity, dataMax = double.NegativeInfinity;
            bool autoMin = !IsFinite(minimum), autoMax = !IsFinite(maximum);
            Chart chart = GetChart();
            if ((autoMin || autoMax) && chart != null)
            {
                foreach (Series s in chart.SeriesOf(Area))
                {
                    if (!s.Enabled || (!IsHorizontal && (s.YAxisType == AxisType.Secondary) != IsSecondary)) continue;
                    foreach (DataPoint p in s.Points)
                    {
                        double v = IsHorizontal ? p.XValue : p.YValue0;
                        if (!IsFinite(v)) continue;
                        if (v < dataMin) dataMin = v;
                        if (v > dataMax) dataMax = v;
                    }
                }
            }
            bool hasData = dataMin <= dataMax;
            if (!hasData) { dataMin = 0; dataMax = 1; }
            double step = IntervalInAxisUnits;
            double pad = !isMarginVisible || !hasData ? 0 : step > 0 ? step : (dataMax - dataMin) * 0.05;
            min = autoMin ? dataMin - pad : minimum;
            max = autoMax ? dataMax + pad : maximum;
            if (!(max > min))
            {
                // A single X value or a flat line: one unit of room (a minute on DateTime axes).
                double unit = IsDate ? 60 / 86400.0 : 1;
                if (autoMax) max = min + unit;
                else min = max - unit;
            }
        }

        /// <summary>The range to draw: the zoomed view if any, else the full range.</summary>
        internal void GetViewRange(out double min, out double max)
        {
            GetFullRange(out min, out max);
            double size = ScaleView.Size;
            if (!(size > 0) || double.IsInfinity(size)) return;
            double pos = ScaleView.Position;
            if (!IsFinite(pos)) pos = min;
            if (pos + size > max) pos = max - size;
            if (pos < min) pos = min;
            min = pos;
            max = pos + size;
        }

        internal static bool IsFinite(double v) { return !double.IsNaN(v) && !double.IsInfinity(v); }
    }

    public class LabelStyle : ChartElement
    {
        private Font font;
        private Color foreColor = Color.Black;
        private string format = "";

        public Font Font { get { return font; } set { Set(ref font, value); } }
        public Color ForeColor { get { return foreColor; } set { Set(ref foreColor, value); } }
        /// <summary>.NET format string: a DateTime format on DateTime axes ("HH:mm:ss"), a number format elsewhere ("0.##").</summary>
        public string Format { get { return format; } set { Set(ref format, value ?? ""); } }
        public bool TruncatedLabels { get; set; }
    }

    public class Grid : ChartElement
    {
        private Color lineColor = Color.Black;
        private int lineWidth = 1;

        public Color LineColor { get { return lineColor; } set { Set(ref lineColor, value); } }
        public int LineWidth { get { return lineWidth; } set { Set(ref lineWidth, value); } }
        public DateTimeIntervalType IntervalType { get; set; }
    }

    public class TickMark : Grid
    {
    }

    public class AxisScrollBar
    {
        public bool Enabled { get; set; } = true;
    }

    /// <summary>
    /// The visible part of an axis. Zoomed when Size is a positive number: the view is then
    /// Position to Position + Size, kept inside the full range when drawn.
    /// </summary>
    public class AxisScaleView : ChartElement
    {
        private double position = double.NaN, size = double.NaN;

        internal AxisScaleView(Axis axis) { ParentElement = axis; }

        private Axis Axis { get { return (Axis)ParentElement; } }

        public double Position { get { return position; } set { Set(ref position, value); } }
        public double Size { get { return size; } set { Set(ref size, value); } }
        public bool Zoomable { get; set; } = true;
        public double SmallScrollMinSize { get; set; } = 1;
        public DateTimeIntervalType SmallScrollMinSizeType { get; set; }
        public DateTimeIntervalType SmallScrollSizeType { get; set; }

        public double ViewMinimum { get { double min, max; Axis.GetViewRange(out min, out max); return min; } }
        public double ViewMaximum { get { double min, max; Axis.GetViewRange(out min, out max); return max; } }

        public void Zoom(double viewStart, double viewEnd)
        {
            position = viewStart;
            size = viewEnd - viewStart;
            Changed();
        }

        public void ZoomReset()
        {
            position = double.NaN;
            size = double.NaN;
            Changed();
        }

        /// <summary>Last moves the view to the end of the full range.</summary>
        public void Scroll(ScrollType scrollType)
        {
            if (!(size > 0)) return;
            double min, max;
            Axis.GetFullRange(out min, out max);
            position = Math.Max(min, max - size);
            Changed();
        }
    }

    /// <summary>A line across the plot at Position on its axis: CursorX draws a vertical line. A transparent LineColor hides it.</summary>
    public class Cursor : ChartElement
    {
        private Color lineColor = Color.Red;
        private int lineWidth = 1;
        internal double Position = double.NaN;

        internal Cursor(Axis axis) { ParentElement = axis; }

        internal Axis Axis { get { return (Axis)ParentElement; } }

        public Color LineColor { get { return lineColor; } set { lineColor = value; Repaint(); } }
        public int LineWidth { get { return lineWidth; } set { lineWidth = value; Repaint(); } }
        public double Interval { get; set; } = 1;
        public bool AutoScroll { get; set; } = true;
        public bool IsUserEnabled { get; set; }
        public bool IsUserSelectionEnabled { get; set; }

        public void SetCursorPixelPosition(PointF point, bool roundToBoundary)
        {
            Position = Axis.PixelPositionToValue(Axis.IsHorizontal ? point.X : point.Y);
            Repaint();
        }
    }

    public class Legend : ChartNamedElement
    {
        private Color backColor = Color.Empty, foreColor = Color.Black;
        private Docking docking = Docking.Right;
        private Font font;

        public Color BackColor { get { return backColor; } set { Set(ref backColor, value); } }
        public Color ForeColor { get { return foreColor; } set { Set(ref foreColor, value); } }
        public Docking Docking { get { return docking; } set { Set(ref docking, value); } }
        public Font Font { get { return font; } set { Set(ref font, value); } }
        /// <summary>Name of the chart area the legend is drawn with; the first area when empty or unknown.</summary>
        public string DockedToChartArea { get; set; } = "";
        public bool IsTextAutoFit { get; set; } = true;
        public int TextWrapThreshold { get; set; } = 25;
        public Font TitleFont { get; set; }
        public Color TitleForeColor { get; set; } = Color.Black;
    }

    public class Title : ChartNamedElement
    {
        private string text = "";
        private bool visible = true;
        private Font font;

        public string Text { get { return text; } set { Set(ref text, value ?? ""); } }
        public bool Visible { get { return visible; } set { Set(ref visible, value); } }
        public Font Font { get { return font; } set { Set(ref font, value); } }
        /// <summary>Name of the chart area the title is drawn above; the first area when empty or unknown.</summary>
        public string DockedToChartArea { get; set; } = "";
        public Color BackColor { get; set; }
        public int BorderWidth { get; set; } = 1;
    }
}
