namespace UVpadViewer2_0
{
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// A flat progress bar for the live window: the part from d_MIN to d_Value of the range up to
    /// d_MAX is filled; a label of the window lies on top of it.
    /// </summary>
    public class ProgressBarSimple : Control
    {
        private double d_min;

        private double d_max = 100.0;

        private double d_value;

        public ProgressBarSimple()
        {
            this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            this.BackColor = SystemColors.ControlLight;
            this.ForeColor = Color.SteelBlue;
        }

        public double d_MIN
        {
            get { return this.d_min; }
            set { this.d_min = value; this.Invalidate(); }
        }

        public double d_MAX
        {
            get { return this.d_max; }
            set { this.d_max = value; this.Invalidate(); }
        }

        public double d_Value
        {
            get { return this.d_value; }
            set { this.d_value = value; this.Invalidate(); }
        }

        /// <summary>
        /// One step forward, never past d_MAX.
        /// </summary>
        public void Step()
        {
            this.d_Value = this.d_value + 1.0 > this.d_max ? this.d_max : this.d_value + 1.0;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            double span = this.d_max - this.d_min;
            double part = span > 0.0 ? (this.d_value - this.d_min) / span : 0.0;
            part = part < 0.0 ? 0.0 : (part > 1.0 ? 1.0 : part);
            using (Brush b = new SolidBrush(this.ForeColor))
                e.Graphics.FillRectangle(b, 0, 0, (int)(this.Width * part), this.Height);
            ControlPaint.DrawBorder(e.Graphics, this.ClientRectangle, SystemColors.ControlDark, ButtonBorderStyle.Solid);
        }
    }
}
