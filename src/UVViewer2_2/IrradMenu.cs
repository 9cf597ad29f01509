/*
 * A user control that wraps the designer-built panel and keeps the dose table's rows and heights
 * consistent. dGV_DoseMaxRefrech rebuilds the table as five placeholder rows, one per band. It
 * then calls dGV_DoseMax_SizeChanged, which the grid's Resize event also calls, so row heights
 * always follow the current row count and grid height. changeLanguage refills the band list and
 * then rebuilds the table, so both read their first label from LanguageR.GUITexte again. The
 * CellPainting handler draws header cells part by part and adds its own separator lines.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace UVpadViewer2_0
{
    public partial class IrradMenu : UserControl
    {
        public IrradMenu()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Rows.Count - 1 is the row just added only because AllowUserToAddRows is false; otherwise
        /// the last row would be the empty new-row entry.
        /// </summary>
        public void dGV_DoseMaxRefrech()
        {
            dGV_DoseMax.Rows.Clear();
            dGV_DoseMax.Rows.Add("-", "-");
            dGV_DoseMax.Rows[dGV_DoseMax.Rows.Count - 1].HeaderCell.Value = LanguageR.GUITexte.s_Ges;
            dGV_DoseMax.Rows.Add("-", "-");
            dGV_DoseMax.Rows[dGV_DoseMax.Rows.Count - 1].HeaderCell.Value = "UVA";
            dGV_DoseMax.Rows.Add("-", "-");
            dGV_DoseMax.Rows[dGV_DoseMax.Rows.Count - 1].HeaderCell.Value = "UVB";
            dGV_DoseMax.Rows.Add("-", "-");
            dGV_DoseMax.Rows[dGV_DoseMax.Rows.Count - 1].HeaderCell.Value = "UVC";
            dGV_DoseMax.Rows.Add("-", "-");
            dGV_DoseMax.Rows[dGV_DoseMax.Rows.Count - 1].HeaderCell.Value = "VIS";

            // Must run after the rows are added, since it divides by the row count and sets each
            // row's height.
            dGV_DoseMax_SizeChanged();
        }

        public void changeLanguage()
        {
            this.SuspendLayout();

            // The items are rebuilt in the same band order as the table rows: total, UVA, UVB,
            // UVC, VIS.
            cB_SpectralCurve.Items.Clear();
            cB_SpectralCurve.Items.Add(LanguageR.GUITexte.s_Total);
            cB_SpectralCurve.Items.Add("UVA");
            cB_SpectralCurve.Items.Add("UVB");
            cB_SpectralCurve.Items.Add("UVC");
            cB_SpectralCurve.Items.Add("VIS");
            dGV_DoseMaxRefrech();

            this.ResumeLayout();
        }

        private void GB_Spec_Click(object sender, EventArgs e)
        {

        }

        private void gB_Spec_Paint(object sender, PaintEventArgs e)
        {

        }

        private void dGV_DoseMax_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {

            // A negative column index means a row header cell. ContentBackground is not painted
            // here, and Handled stops the default painting.
            if (e.ColumnIndex < 0)
            {
                e.Paint(e.CellBounds, DataGridViewPaintParts.Background);
                e.Paint(e.CellBounds, DataGridViewPaintParts.Border);
                e.Paint(e.CellBounds, DataGridViewPaintParts.ContentForeground);
                e.Paint(e.CellBounds, DataGridViewPaintParts.ErrorIcon);
                e.Paint(e.CellBounds, DataGridViewPaintParts.Focus);
                e.Paint(e.CellBounds, DataGridViewPaintParts.SelectionBackground);
                // Puts a line under the last row header. With no rows, Count - 1 is -1, so the
                // top-left corner cell gets the line.
                if (e.RowIndex == dGV_DoseMax.Rows.Count - 1)
                {
                    using (Pen pen = new Pen(SystemColors.ControlDarkDark))
                    {
                        e.Graphics.DrawLine(pen, e.CellBounds.X, e.CellBounds.Bottom - 1, e.CellBounds.Width, e.CellBounds.Bottom - 1);
                    }
                }
                e.Handled = true;
            }

            // A negative row index here means a column header. This draws a line on the right edge
            // of the first header, with its X and Y taken from CellBounds.
            if (e.RowIndex < 0 && e.ColumnIndex == 0)
            {
                e.Paint(e.CellBounds, DataGridViewPaintParts.Background);
                e.Paint(e.CellBounds, DataGridViewPaintParts.Border);
                e.Paint(e.CellBounds, DataGridViewPaintParts.ContentBackground);
                e.Paint(e.CellBounds, DataGridViewPaintParts.ContentForeground);
                e.Paint(e.CellBounds, DataGridViewPaintParts.ErrorIcon);
                e.Paint(e.CellBounds, DataGridViewPaintParts.Focus);
                e.Paint(e.CellBounds, DataGridViewPaintParts.SelectionBackground);

                using (Pen pen = new Pen(SystemColors.ControlDarkDark))
                {
                    e.Graphics.DrawLine(pen, e.CellBounds.X + e.CellBounds.Width - 1, e.CellBounds.Y, e.CellBounds.X + e.CellBounds.Width - 1, e.CellBounds.Bottom - 1);
                }
                e.Handled = true;
            }

            // Same as the first column header.
            if (e.RowIndex < 0 && e.ColumnIndex == 1)
            {
                e.Paint(e.CellBounds, DataGridViewPaintParts.Background);
                e.Paint(e.CellBounds, DataGridViewPaintParts.Border);
                e.Paint(e.CellBounds, DataGridViewPaintParts.ContentBackground);
                e.Paint(e.CellBounds, DataGridViewPaintParts.ContentForeground);
                e.Paint(e.CellBounds, DataGridViewPaintParts.ErrorIcon);
                e.Paint(e.CellBounds, DataGridViewPaintParts.Focus);
                e.Paint(e.CellBounds, DataGridViewPaintParts.SelectionBackground);

                using (Pen pen = new Pen(SystemColors.ControlDarkDark))
                {
                    e.Graphics.DrawLine(pen, e.CellBounds.X + e.CellBounds.Width - 1, e.CellBounds.Y, e.CellBounds.X + e.CellBounds.Width - 1, e.CellBounds.Bottom - 1);
                }
                e.Handled = true;
            }
        }

        private void dGV_DoseMax_Resize(object sender, EventArgs e)
        {
            dGV_DoseMax_SizeChanged();
        }

        private void dGV_DoseMax_SizeChanged()
        {
            // Count + 1 leaves room for the header row. Worked example: height 574 with 5 rows
            // gives 574 / 6 = 95, minus 1 = 94, clamped to 35. Height 50 gives 8, minus 1 = 7,
            // raised to 10. With zero rows it divides by 1.
            int rowHeight = dGV_DoseMax.Height / (dGV_DoseMax.Rows.Count + 1);
            rowHeight -= 1;
            if (rowHeight > 35) rowHeight = 35;
            if (rowHeight < 10) rowHeight = 10;
            dGV_DoseMax.ColumnHeadersHeight = rowHeight;
            foreach (DataGridViewRow row in dGV_DoseMax.Rows)
            {
                row.MinimumHeight = rowHeight;
                row.Height = rowHeight;
            }
            // With FullRowSelect, this keeps any row from showing as highlighted after resizing.
            dGV_DoseMax.ClearSelection();
        }

        private void l_Spec_Paint(object sender, PaintEventArgs e)
        {
            // Draws a 2-pixel line across the middle of the label, whatever part of it is repainted.
            Control label = (Control)sender;
            using (Pen pen = new Pen(SystemBrushes.ControlDark, 2.0F))
            {
                e.Graphics.DrawLine(pen, 0, label.Height / 2, label.Width, label.Height / 2);
            }
        }

        private void dropDownMenuItem1_Load(object sender, EventArgs e)
        {

        }
    }
}
