// Stand-in for the framework's chart control, used where Mono's is a skeleton: chart areas, axes and the enums.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public enum SeriesChartType { Line, Spline, FastLine, Column }

    public enum ChartValueType { Auto, Double, Single, Int32, String, DateTime }

    public enum Docking { Top, Right, Bottom, Left }

    public enum IntervalAutoMode { FixedCount, VariableCount }

    public enum LightStyle { None, Simplistic, Realistic }

    public enum ChartImageAlignmentStyle { TopLeft, Top, TopRight, Right, BottomRight, Bottom, BottomLeft, Left, Center }

    public enum ChartDashStyle { NotSet, Dash, DashDot, DashDotDot, Dot, Solid }

    public enum LabelOutsidePlotAreaStyle { Yes, No, Partial }

    /// <summary>
    /// One plot: an X and a Y axis, the series that name it (or all, for the first area) and the
    /// X cursor line.
    /// </summary>
    public class ChartArea : ChartNamedElement
    {
        Color backColor = Color.Empty;
        internal Rectangle Plot;
        double slot = 1;
        int columns, yLabelWidth;

        public ChartArea()
        {
            this.AxisX = new Axis(this, false);
            this.AxisY = new Axis(this, true);
            this.AxisX2 = new Axis(this, false);
            this.CursorX = new Cursor(this);
        }

        public Axis AxisX { get; }

        public Axis AxisY { get; }

        /// <summary>Stored only; the secondary axis is not drawn.</summary>
        public Axis AxisX2 { get; }

        public Cursor CursorX { get; }

        public Color BackColor { get => this.backColor; set => this.Set(ref this.backColor, value); }

        // Designer settings kept without effect.
        public ChartArea3DStyle Area3DStyle { get; } = new ChartArea3DStyle();
        public ChartImageAlignmentStyle BackImageAlignment { get; set; }
        public Color BackImageTransparentColor { get; set; }
        public Color BackSecondaryColor { get; set; }
        public Color ShadowColor { get; set; }
        public int ShadowOffset { get; set; }

        List<Series> SeriesHere()
        {
            List<Series> list = new List<Series>();
            foreach (Series s in this.owner.Series)
            {
                if (this.owner.AreaOf(s) == this)
                    list.Add(s);
            }
            return list;
        }

        /// <summary>
        /// Finds the data ranges, fixes the plot rectangle inside r and computes both axes.
        /// </summary>
        internal void Layout(Rectangle r, Font font)
        {
            double x0 = double.MaxValue, x1 = double.MinValue, y0 = double.MaxValue, y1 = double.MinValue;
            SortedSet<double> columnXs = new SortedSet<double>();
            this.columns = 0;
            foreach (Series s in this.SeriesHere())
            {
                bool column = s.ChartType == SeriesChartType.Column;
                if (column)
                    this.columns++;
                s.Indexed = s.IsXValueIndexed || s.Points.TrueForAll(p => p.XValue == 0);
                for (int i = 0; i < s.Points.Count; i++)
                {
                    double x = s.XOf(i), y = s.Points[i].YValues[0];
                    if (!IsFinite(x) || !IsFinite(y))
                        continue;
                    x0 = Math.Min(x0, x);
                    x1 = Math.Max(x1, x);
                    y0 = Math.Min(y0, y);
                    y1 = Math.Max(y1, y);
                    if (column)
                        columnXs.Add(x);
                }
            }
            // Bars are as wide as the smallest step between their X values; the X range gets half
            // a step on either side.
            this.slot = double.MaxValue;
            double last = double.NaN;
            foreach (double x in columnXs)
            {
                if (x > last)
                    this.slot = Math.Min(this.slot, x - last);
                last = x;
            }
            if (this.slot == double.MaxValue)
                this.slot = 1;
            if (columnXs.Count > 0)
            {
                x0 -= this.slot / 2;
                x1 += this.slot / 2;
            }

            int fh = font.Height;
            int top = fh / 2 + 4;
            int bottom = fh + 8 + (string.IsNullOrEmpty(this.AxisX.Title) ? 0 : fh + 4);
            int plotH = Math.Max(1, r.Height - top - bottom);
            this.AxisY.Compute(y0, y1, plotH);
            int labelW = 0;
            foreach (KeyValuePair<double, string> label in this.AxisY.Labels)
                labelW = Math.Max(labelW, TextRenderer.MeasureText(label.Value, font).Width);
            this.yLabelWidth = labelW;
            int left = labelW + 8 + (string.IsNullOrEmpty(this.AxisY.Title) ? 0 : fh + 4);
            this.Plot = new Rectangle(r.Left + left, r.Top + top, Math.Max(1, r.Width - left - 2 * fh), plotH);
            this.AxisX.Compute(x0, x1, this.Plot.Width);
            this.AxisX.SetPixels(this.Plot.Left, this.Plot.Width);
            this.AxisY.SetPixels(this.Plot.Bottom, -this.Plot.Height);
        }

        internal static bool IsFinite(double v)
        {
            return !double.IsNaN(v) && !double.IsInfinity(v);
        }

        internal void Draw(Graphics g, Font font)
        {
            Rectangle p = this.Plot;
            if (!this.backColor.IsEmpty)
            {
                using (SolidBrush b = new SolidBrush(this.backColor))
                    g.FillRectangle(b, p);
            }
            using (Pen grid = new Pen(Color.LightGray))
            using (Pen axis = new Pen(Color.Gray))
            using (SolidBrush text = new SolidBrush(this.owner.ForeColor))
            using (StringFormat right = new StringFormat { Alignment = StringAlignment.Far, LineAlignment = StringAlignment.Center })
            using (StringFormat center = new StringFormat { Alignment = StringAlignment.Center })
            {
                foreach (KeyValuePair<double, string> label in this.AxisY.Labels)
                {
                    float y = (float)this.AxisY.ValueToPixelPosition(label.Key);
                    if (y < p.Top - 1 || y > p.Bottom + 1)
                        continue;
                    if (this.AxisY.MajorGrid.Enabled)
                        g.DrawLine(grid, p.Left, y, p.Right, y);
                    g.DrawLine(axis, p.Left - 4, y, p.Left, y);
                    g.DrawString(label.Value, font, text, p.Left - 5, y, right);
                }
                foreach (KeyValuePair<double, string> label in this.AxisX.Labels)
                {
                    float x = (float)this.AxisX.ValueToPixelPosition(label.Key);
                    if (x < p.Left - 1 || x > p.Right + 1)
                        continue;
                    if (this.AxisX.MajorGrid.Enabled)
                        g.DrawLine(grid, x, p.Top, x, p.Bottom);
                    g.DrawLine(axis, x, p.Bottom, x, p.Bottom + 4);
                    g.DrawString(label.Value, font, text, x, p.Bottom + 5, center);
                }
                g.DrawLine(axis, p.Left, p.Top, p.Left, p.Bottom);
                g.DrawLine(axis, p.Left, p.Bottom, p.Right, p.Bottom);
                if (!string.IsNullOrEmpty(this.AxisX.Title))
                    g.DrawString(this.AxisX.Title, font, text, p.Left + p.Width / 2f, p.Bottom + font.Height + 10, center);
                if (!string.IsNullOrEmpty(this.AxisY.Title))
                {
                    GraphicsState state = g.Save();
                    g.TranslateTransform(p.Left - this.yLabelWidth - 10 - font.Height, p.Top + p.Height / 2f);
                    g.RotateTransform(-90);
                    g.DrawString(this.AxisY.Title, font, text, 0, 0, center);
                    g.Restore(state);
                }
            }

            g.SetClip(p);
            int column = 0;
            foreach (Series s in this.SeriesHere())
            {
                Color color = this.owner.ColorOf(s);
                if (s.ChartType == SeriesChartType.Column)
                {
                    // Bars of several column series at one X stand side by side in 80 % of a slot.
                    double barW = 0.8 * this.slot / this.columns;
                    double baseY = Math.Max(this.AxisY.Min, Math.Min(this.AxisY.Max, 0));
                    float py0 = (float)this.AxisY.ValueToPixelPosition(baseY);
                    for (int i = 0; i < s.Points.Count; i++)
                    {
                        double x = s.XOf(i) - 0.4 * this.slot + column * barW, y = s.Points[i].YValues[0];
                        if (!IsFinite(x) || !IsFinite(y))
                            continue;
                        float px0 = Axis.Px(this.AxisX.ValueToPixelPosition(x)), px1 = Axis.Px(this.AxisX.ValueToPixelPosition(x + barW));
                        float py = Axis.Px(this.AxisY.ValueToPixelPosition(y));
                        using (SolidBrush b = new SolidBrush(color))
                            g.FillRectangle(b, Math.Min(px0, px1), Math.Min(py, py0), Math.Max(1, Math.Abs(px1 - px0)), Math.Abs(py - py0));
                    }
                    column++;
                    continue;
                }
                using (Pen pen = new Pen(color, s.BorderWidth))
                {
                    // Lines, splines and fast lines are all polylines; a non-finite value breaks
                    // the line.
                    List<PointF> line = new List<PointF>();
                    // Here a Spline is drawn with straight segments like a Line, unlike the
                    // framework, which draws a Spline as a smoothed curve through its points.
                    for (int i = 0; i <= s.Points.Count; i++)
                    {
                        double x = i < s.Points.Count ? s.XOf(i) : double.NaN, y = i < s.Points.Count ? s.Points[i].YValues[0] : double.NaN;
                        if (IsFinite(x) && IsFinite(y))
                        {
                            line.Add(new PointF(Axis.Px(this.AxisX.ValueToPixelPosition(x)), Axis.Px(this.AxisY.ValueToPixelPosition(y))));
                            continue;
                        }
                        if (line.Count > 1)
                            g.DrawLines(pen, line.ToArray());
                        line.Clear();
                    }
                }
            }
            double cursor = this.CursorX.Position;
            if (cursor >= this.AxisX.Min && cursor <= this.AxisX.Max)
            {
                float x = (float)this.AxisX.ValueToPixelPosition(cursor);
                using (Pen pen = new Pen(this.CursorX.LineColor))
                    g.DrawLine(pen, x, p.Top, x, p.Bottom);
            }
            g.ResetClip();
        }
    }

    /// <summary>
    /// An axis: fixed or automatic range (NaN) and interval (0 or NaN), numeric or custom labels,
    /// and the conversion between axis values and chart pixels of the last layout.
    /// </summary>
    public class Axis : ChartElement
    {
        readonly bool vertical;
        double minimum = double.NaN, maximum = double.NaN, interval, pixStart, pixLen;
        string title = "";
        bool isStartedFromZero = true;
        internal double Min, Max;
        internal readonly List<KeyValuePair<double, string>> Labels = new List<KeyValuePair<double, string>>();

        internal Axis(ChartArea area, bool vertical)
        {
            this.Area = area;
            this.vertical = vertical;
        }

        internal ChartArea Area { get; }

        internal override Chart Owner => this.Area.owner;

        public double Minimum { get => this.minimum; set => this.Set(ref this.minimum, value); }

        public double Maximum { get => this.maximum; set => this.Set(ref this.maximum, value); }

        public double Interval { get => this.interval; set => this.Set(ref this.interval, value); }

        public string Title { get => this.title; set => this.Set(ref this.title, value); }

        /// <summary>For a Y axis with an automatic range: the range includes 0.</summary>
        public bool IsStartedFromZero { get => this.isStartedFromZero; set => this.Set(ref this.isStartedFromZero, value); }

        public IntervalAutoMode IntervalAutoMode { get; set; }

        public Grid MajorGrid { get; } = new Grid();

        public LabelStyle LabelStyle { get; } = new LabelStyle();

        public CustomLabelsCollection CustomLabels { get; } = new CustomLabelsCollection();

        public double ValueToPixelPosition(double axisValue)
        {
            this.Ensure();
            return this.pixStart + (axisValue - this.Min) / (this.Max - this.Min) * this.pixLen;
        }

        public double PixelPositionToValue(double position)
        {
            this.Ensure();
            return this.Min + (position - this.pixStart) / this.pixLen * (this.Max - this.Min);
        }

        void Ensure()
        {
            if (this.pixLen == 0)
                this.Owner?.Recalc();
        }

        internal static float Px(double v)
        {
            return (float)Math.Max(-1e6, Math.Min(1e6, v));
        }

        internal void SetPixels(double start, double length)
        {
            this.pixStart = start;
            this.pixLen = length;
        }

        /// <summary>
        /// Effective range and labels from the data range lo..hi (lo > hi: no data) and the axis
        /// length in pixels. Automatic bounds are rounded out to the interval.
        /// </summary>
        internal void Compute(double lo, double hi, int length)
        {
            if (lo > hi)
            {
                lo = 0;
                hi = 1;
            }
            bool autoMin = double.IsNaN(this.minimum), autoMax = double.IsNaN(this.maximum);
            lo = autoMin ? (this.vertical && this.isStartedFromZero ? Math.Min(lo, 0) : lo) : this.minimum;
            hi = autoMax ? (this.vertical && this.isStartedFromZero ? Math.Max(hi, 0) : hi) : this.maximum;
            if (hi <= lo)
            {
                double d = lo == 0 ? 1 : Math.Abs(lo) * 0.1;
                if (autoMax)
                    hi = lo + d;
                else
                    lo = hi - d;
            }
            bool fixedStep = this.interval > 0;
            double step = fixedStep ? this.interval : Nice((hi - lo) / Math.Max(2, length / (this.vertical ? 40 : 80)));
            if ((hi - lo) / step > 500)
            {
                step = Nice((hi - lo) / 10);
                fixedStep = false;
            }
            if (autoMin)
                lo = Math.Floor(lo / step) * step;
            if (autoMax)
                hi = Math.Ceiling(hi / step) * step;
            this.Min = lo;
            this.Max = hi;

            this.Labels.Clear();
            if (this.CustomLabels.Count > 0)
            {
                foreach (CustomLabel label in this.CustomLabels)
                    this.Labels.Add(new KeyValuePair<double, string>((label.FromPosition + label.ToPosition) / 2, label.Text));
                return;
            }
            double start = fixedStep ? lo : Math.Ceiling(lo / step - 1e-9) * step;
            for (int k = 0; start + k * step <= hi + step * 1e-9; k++)
            {
                double v = start + k * step;
                if (Math.Abs(v) < step * 1e-9)
                    v = 0;
                this.Labels.Add(new KeyValuePair<double, string>(v, string.IsNullOrEmpty(this.LabelStyle.Format) ? v.ToString("G10") : v.ToString(this.LabelStyle.Format)));
            }
        }

        /// <summary>1, 2 or 5 times a power of ten, at least raw.</summary>
        static double Nice(double raw)
        {
            if (!(raw > 0) || double.IsInfinity(raw))
                return 1;
            double mag = Math.Pow(10, Math.Floor(Math.Log10(raw)));
            double n = raw / mag;
            return (n <= 1 ? 1 : n <= 2 ? 2 : n <= 5 ? 5 : 10) * mag;
        }
    }

    public class Grid
    {
        public bool Enabled { get; set; } = true;
    }

    public class LabelStyle
    {
        /// <summary>.NET number format of the tick labels; empty: up to ten significant digits.</summary>
        public string Format { get; set; } = "";
    }

    public class CustomLabel
    {
        public double FromPosition { get; set; }

        public double ToPosition { get; set; }

        public string Text { get; set; }
    }

    /// <summary>When it holds labels, each is shown at the centre of its range instead of numbers.</summary>
    public class CustomLabelsCollection : Collection<CustomLabel>
    {
        public CustomLabel Add(double fromPosition, double toPosition, string text)
        {
            CustomLabel label = new CustomLabel { FromPosition = fromPosition, ToPosition = toPosition, Text = text };
            this.Add(label);
            return label;
        }
    }

    /// <summary>The X cursor: a vertical line at Position while it lies inside the axis range.</summary>
    public class Cursor : ChartElement
    {
        readonly ChartArea area;
        double position = double.NaN;

        internal Cursor(ChartArea area)
        {
            this.area = area;
        }

        internal override Chart Owner => this.area.owner;

        public double Position { get => this.position; set => this.Set(ref this.position, value); }

        public Color LineColor { get; set; } = Color.Red;

        /// <summary>Stored only; positions are not snapped.</summary>
        public double Interval { get; set; } = 1;

        public void SetCursorPixelPosition(PointF point, bool roundToBoundary)
        {
            // roundToBoundary is ignored in this stub, and the position is not clamped to the axis
            // range. A point outside the plot therefore gives a position outside the range, and
            // the cursor line is then not drawn. In the framework, true places such a point on the
            // chart area's boundary instead.
            this.Position = this.area.AxisX.PixelPositionToValue(point.X);
        }
    }

    /// <summary>Stored only; nothing is drawn in 3D.</summary>
    public class ChartArea3DStyle
    {
        public int Inclination { get; set; }

        public LightStyle LightStyle { get; set; }

        public int Rotation { get; set; }
    }
}
