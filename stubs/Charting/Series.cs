// Stand-in for the framework's chart (System.Windows.Forms.DataVisualization.Charting) for Mono,
// drawing through ZedGraph. Series and their data points; each series becomes a ZedGraph
// line curve when the chart is drawn.
using System.Collections.ObjectModel;
using System.Drawing;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class Series : ChartNamedElement
    {
        private Color color = Color.Empty;
        private int borderWidth = 1;
        private bool enabled = true;
        private string legendText = "", chartArea = "";
        private AxisType yAxisType = AxisType.Primary;
        private ChartValueType xValueType = ChartValueType.Auto;

        public Series() { Points = new DataPointCollection(this); }

        public DataPointCollection Points { get; }
        /// <summary>Line colour; Color.Empty draws in SteelBlue.</summary>
        public Color Color { get { return color; } set { Set(ref color, value); } }
        /// <summary>Line width in pixels.</summary>
        public int BorderWidth { get { return borderWidth; } set { Set(ref borderWidth, value); } }
        /// <summary>A disabled series is neither drawn nor listed in the legend.</summary>
        public bool Enabled { get { return enabled; } set { Set(ref enabled, value); } }
        /// <summary>Legend entry; the series Name when empty.</summary>
        public string LegendText { get { return legendText; } set { Set(ref legendText, value ?? ""); } }
        /// <summary>Secondary draws the series against AxisY2, on the right.</summary>
        public AxisType YAxisType { get { return yAxisType; } set { Set(ref yAxisType, value); } }
        /// <summary>DateTime puts the X axis of the series' chart area on time (X values are OADates).</summary>
        public ChartValueType XValueType { get { return xValueType; } set { Set(ref xValueType, value); } }
        /// <summary>Name of the chart area to draw in; the first area when empty or unknown.</summary>
        public string ChartArea { get { return chartArea; } set { Set(ref chartArea, value ?? ""); } }
        public SeriesChartType ChartType { get; set; } = SeriesChartType.FastLine;
        public string Legend { get; set; } = "";
        public Font Font { get; set; }
        public int YValuesPerPoint { get; set; } = 1;
    }

    public class DataPoint
    {
        internal DataPoint(double xValue, double yValue)
        {
            XValue = xValue;
            YValues = new[] { yValue };
        }

        public double XValue { get; private set; }
        public double[] YValues { get; private set; }

        internal double YValue0 { get { return YValues != null && YValues.Length > 0 ? YValues[0] : double.NaN; } }
    }

    public class DataPointCollection : Collection<DataPoint>
    {
        private readonly Series series;

        internal DataPointCollection(Series series) { this.series = series; }

        /// <summary>Adds a point and returns its index.</summary>
        public int AddXY(double xValue, double yValue)
        {
            Add(new DataPoint(xValue, yValue));
            return Count - 1;
        }

        /// <summary>Adds a point at a time, stored as xValue.ToOADate().</summary>
        public int AddXY(DateTime xValue, double yValue)
        {
            return AddXY(xValue.ToOADate(), yValue);
        }

        protected override void InsertItem(int index, DataPoint item)
        {
            if (item == null) throw new ArgumentNullException(nameof(item));
            base.InsertItem(index, item);
            series.Changed();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            series.Changed();
        }
    }
}
