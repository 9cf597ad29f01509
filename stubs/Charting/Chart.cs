// Stand-in for the framework's chart control, used where Mono's is a skeleton: the Chart control and its collections.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace System.Windows.Forms.DataVisualization.Charting
{
    /// <summary>
    /// Plain GDI+ chart: chart areas stacked top to bottom, line and column series, legends and
    /// annotations.
    /// </summary>
    public class Chart : Control, ISupportInitialize
    {
        /// <summary>
        /// Neither the colours nor their order match the framework's default BrightPastel palette,
        /// so a series without its own Color is drawn in another colour than the framework would
        /// give it.
        /// </summary>
        static readonly Color[] palette = { Color.RoyalBlue, Color.DarkOrange, Color.SeaGreen, Color.Firebrick, Color.MediumPurple, Color.SaddleBrown };

        public Chart()
        {
            this.ChartAreas = new ChartAreaCollection(this);
            this.Series = new ChartNamedElementCollection<Series>(this);
            this.Legends = new ChartNamedElementCollection<Legend>(this);
            this.Annotations = new ChartNamedElementCollection<Annotation>(this);
            this.BackColor = Color.White;
            this.DoubleBuffered = true;
            this.ResizeRedraw = true;
        }

        public ChartAreaCollection ChartAreas { get; }

        public ChartNamedElementCollection<Series> Series { get; }

        public ChartNamedElementCollection<Legend> Legends { get; }

        public ChartNamedElementCollection<Annotation> Annotations { get; }

        public void BeginInit() { }

        public void EndInit() { }

        /// <summary>
        /// The area a series is drawn in: the one named by Series.ChartArea, else the first.
        /// </summary>
        internal ChartArea AreaOf(Series s)
        {
            if (this.ChartAreas.Count == 0)
                return null;
            return this.ChartAreas.Find(s.ChartArea) ?? this.ChartAreas[0];
        }

        internal Color ColorOf(Series s)
        {
            return s.Color.IsEmpty ? palette[Math.Max(0, this.Series.IndexOf(s)) % palette.Length] : s.Color;
        }

        /// <summary>
        /// Places legends and areas in the client rectangle and computes every axis range. Drawing
        /// and the pixel/value conversions both use this result.
        /// </summary>
        internal void Recalc()
        {
            Rectangle rest = this.ClientRectangle;
            rest.Inflate(-4, -4);
            int rowH = this.Font.Height + 4;
            foreach (Legend legend in this.Legends)
            {
                legend.Items.Clear();
                List<Series> entries = new List<Series>();
                foreach (Series s in this.Series)
                {
                    if (s.IsVisibleInLegend && (this.Legends.Find(s.Legend) ?? this.Legends[0]) == legend)
                        entries.Add(s);
                }
                if (entries.Count == 0)
                    continue;
                bool vertical = legend.Docking == Docking.Left || legend.Docking == Docking.Right;
                int[] widths = entries.ConvertAll(s => 26 + TextRenderer.MeasureText(s.Name ?? "", this.Font).Width).ToArray();
                int w = 0, h = rowH, x = 0;
                foreach (int iw in widths)
                {
                    if (vertical)
                    {
                        w = Math.Max(w, iw);
                    }
                    else if (x > 0 && x + iw > rest.Width)
                    {
                        x = 0;
                        h += rowH;
                    }
                    x += iw;
                    w = Math.Max(w, x);
                }
                if (vertical)
                    h = rowH * entries.Count;
                Rectangle r;
                switch (legend.Docking)
                {
                    case Docking.Left: r = new Rectangle(rest.Left, rest.Top, w, h); rest.X += w + 4; rest.Width -= w + 4; break;
                    case Docking.Top: r = new Rectangle(rest.Left + (rest.Width - w) / 2, rest.Top, w, h); rest.Y += h + 4; rest.Height -= h + 4; break;
                    case Docking.Bottom: r = new Rectangle(rest.Left + (rest.Width - w) / 2, rest.Bottom - h, w, h); rest.Height -= h + 4; break;
                    default: r = new Rectangle(rest.Right - w, rest.Top, w, h); rest.Width -= w + 4; break;
                }
                x = 0;
                int y = 0;
                for (int i = 0; i < entries.Count; i++)
                {
                    if (!vertical && x > 0 && x + widths[i] > r.Width)
                    {
                        x = 0;
                        y += rowH;
                    }
                    legend.Items.Add(new KeyValuePair<Series, Rectangle>(entries[i], new Rectangle(r.Left + x, r.Top + y, widths[i], rowH)));
                    if (vertical)
                        y += rowH;
                    else
                        x += widths[i];
                }
            }
            int n = this.ChartAreas.Count;
            for (int i = 0; i < n; i++)
            {
                int top = rest.Top + rest.Height * i / n;
                this.ChartAreas[i].Layout(new Rectangle(rest.Left, top, rest.Width, rest.Top + rest.Height * (i + 1) / n - top), this.Font);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            this.Recalc();
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            foreach (ChartArea area in this.ChartAreas)
                area.Draw(g, this.Font);
            foreach (Legend legend in this.Legends)
            {
                foreach (KeyValuePair<Series, Rectangle> item in legend.Items)
                {
                    Rectangle r = item.Value;
                    using (SolidBrush b = new SolidBrush(this.ColorOf(item.Key)))
                        g.FillRectangle(b, r.Left + 2, r.Top + r.Height / 2 - 4, 18, 8);
                    using (SolidBrush t = new SolidBrush(this.ForeColor))
                        g.DrawString(item.Key.Name, this.Font, t, r.Left + 24, r.Top + 2);
                }
            }
            foreach (Annotation a in this.Annotations)
            {
                if (!a.Visible)
                    continue;
                ChartArea clip = this.ChartAreas.Find(a.ClipToChartArea);
                if (clip != null)
                    g.SetClip(clip.Plot);
                a.Draw(g, this);
                g.ResetClip();
            }
        }
    }

    /// <summary>
    /// Elements held by a Chart's collections; changes through Set repaint the chart.
    /// </summary>
    public abstract class ChartElement
    {
        internal Chart owner;

        internal virtual Chart Owner => this.owner;

        public object Tag { get; set; }

        protected void Set<T>(ref T field, T value)
        {
            field = value;
            this.Owner?.Invalidate();
        }
    }

    public abstract class ChartNamedElement : ChartElement
    {
        string name = "";

        public virtual string Name { get => this.name; set => this.Set(ref this.name, value); }
    }

    /// <summary>
    /// Element list of a chart: names must be unique (ArgumentException otherwise), and every
    /// change repaints.
    /// </summary>
    public class ChartNamedElementCollection<T> : Collection<T> where T : ChartNamedElement
    {
        readonly Chart chart;

        internal ChartNamedElementCollection(Chart chart)
        {
            this.chart = chart;
        }

        public T this[string name] => this.Find(name) ?? throw new ArgumentException("No chart element named '" + name + "'.");

        internal T Find(string name)
        {
            if (string.IsNullOrEmpty(name))
                return null;
            foreach (T item in this)
            {
                if (item.Name == name)
                    return item;
            }
            return null;
        }

        protected override void InsertItem(int index, T item)
        {
            if (this.Find(item.Name) != null)
                throw new ArgumentException("A chart element named '" + item.Name + "' already exists.");
            item.owner = this.chart;
            base.InsertItem(index, item);
            this.chart.Invalidate();
        }

        protected override void SetItem(int index, T item)
        {
            this.Release(this[index]);
            item.owner = this.chart;
            base.SetItem(index, item);
            this.chart.Invalidate();
        }

        protected override void RemoveItem(int index)
        {
            this.Release(this[index]);
            base.RemoveItem(index);
            this.chart.Invalidate();
        }

        protected override void ClearItems()
        {
            foreach (T item in this)
                this.Release(item);
            base.ClearItems();
            this.chart.Invalidate();
        }

        void Release(T item)
        {
            if (item.owner == this.chart)
                item.owner = null;
        }
    }

    public class ChartAreaCollection : ChartNamedElementCollection<ChartArea>
    {
        internal ChartAreaCollection(Chart chart) : base(chart) { }

        public ChartArea Add(string name)
        {
            ChartArea area = new ChartArea { Name = name };
            this.Add(area);
            return area;
        }
    }
}
