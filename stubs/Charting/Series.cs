// Stand-in for the framework's chart control, used where Mono's is a skeleton: series, data points and legends.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class Series : ChartNamedElement
    {
        Color color = Color.Empty;
        int borderWidth = 1;
        SeriesChartType chartType = SeriesChartType.Column;
        string chartArea = "", legend = "";
        bool isVisibleInLegend = true, isXValueIndexed;
        internal bool Indexed;

        public Series()
        {
            this.Points = new DataPointCollection(this);
        }

        public DataPointCollection Points { get; }

        /// <summary>Empty: a palette colour by the series' position in the chart.</summary>
        public Color Color { get => this.color; set => this.Set(ref this.color, value); }

        public int BorderWidth { get => this.borderWidth; set => this.Set(ref this.borderWidth, value); }

        public SeriesChartType ChartType { get => this.chartType; set => this.Set(ref this.chartType, value); }

        /// <summary>Name of the chart area; empty or unknown: the first area.</summary>
        public string ChartArea { get => this.chartArea; set => this.Set(ref this.chartArea, value); }

        /// <summary>Name of the legend; empty or unknown: the first legend.</summary>
        public string Legend { get => this.legend; set => this.Set(ref this.legend, value); }

        public bool IsVisibleInLegend { get => this.isVisibleInLegend; set => this.Set(ref this.isVisibleInLegend, value); }

        /// <summary>Points are placed at 1, 2, 3 ... (also when every XValue is 0, as after AddY).</summary>
        public bool IsXValueIndexed { get => this.isXValueIndexed; set => this.Set(ref this.isXValueIndexed, value); }

        // Stored only.
        public ChartValueType XValueType { get; set; }
        public ChartValueType YValueType { get; set; }
        public int MarkerStep { get; set; } = 1;
        public Color BackSecondaryColor { get; set; }
        public Color BorderColor { get; set; }
        public ChartDashStyle BorderDashStyle { get; set; }

        internal double XOf(int i)
        {
            return this.Indexed ? i + 1 : this.Points[i].XValue;
        }
    }

    public class DataPoint
    {
        public DataPoint() : this(0, 0) { }

        public DataPoint(double xValue, double yValue) : this(xValue, new[] { yValue }) { }

        public DataPoint(double xValue, double[] yValues)
        {
            this.XValue = xValue;
            this.YValues = (double[])yValues.Clone();
        }

        public double XValue { get; set; }

        public double[] YValues { get; set; }

        public void SetValueXY(object xValue, params object[] yValue)
        {
            this.XValue = Convert.ToDouble(xValue);
            this.YValues = Array.ConvertAll(yValue, Convert.ToDouble);
        }
    }

    /// <summary>Points of a series; adding or removing repaints the chart that shows the series.</summary>
    public class DataPointCollection : Collection<DataPoint>
    {
        readonly Series series;

        internal DataPointCollection(Series series) : base(new List<DataPoint>())
        {
            this.series = series;
        }

        public int AddXY(double xValue, double yValue)
        {
            this.Add(new DataPoint(xValue, yValue));
            return this.Count - 1;
        }

        /// <summary>The first point with the largest "X", "Y" or "Yn" value; null when empty.</summary>
        public DataPoint FindMaxByValue(string valueName = "Y")
        {
            int y = valueName.Length > 1 && valueName[0] == 'Y' ? int.Parse(valueName.Substring(1)) - 1 : 0;
            DataPoint best = null;
            foreach (DataPoint p in this)
            {
                double v = valueName == "X" ? p.XValue : p.YValues[y];
                if (best == null || v > (valueName == "X" ? best.XValue : best.YValues[y]))
                    best = p;
            }
            return best;
        }

        internal bool TrueForAll(Predicate<DataPoint> match)
        {
            return ((List<DataPoint>)this.Items).TrueForAll(match);
        }

        protected override void InsertItem(int index, DataPoint item) { base.InsertItem(index, item); this.series.Owner?.Invalidate(); }

        protected override void SetItem(int index, DataPoint item) { base.SetItem(index, item); this.series.Owner?.Invalidate(); }

        protected override void RemoveItem(int index) { base.RemoveItem(index); this.series.Owner?.Invalidate(); }

        protected override void ClearItems() { base.ClearItems(); this.series.Owner?.Invalidate(); }
    }

    /// <summary>Lists the series shown in the legend with a colour swatch, docked at one chart side.</summary>
    public class Legend : ChartNamedElement
    {
        Docking docking = Docking.Right;
        internal readonly List<KeyValuePair<Series, Rectangle>> Items = new List<KeyValuePair<Series, Rectangle>>();

        public Docking Docking { get => this.docking; set => this.Set(ref this.docking, value); }
    }
}
