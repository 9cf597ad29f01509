namespace UVpadViewer2_0.PupUpForms
{
    using System.Drawing;
    using System.Threading;
    using System.Windows.Forms;

    /// <summary>
    /// A checklist of measurements with OK and Cancel. The caller fills cLB_Import and reads its
    /// checked items after ShowDialog; the items keep their insertion order.
    /// </summary>
    public class MeasCheckListDialog : Form
    {
        public CheckedListBox cLB_Import = new CheckedListBox();

        public MeasCheckListDialog(string title)
        {
            bool de = Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName == "de";
            Button b_OK = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Right };
            Button b_Cancel = new Button { Text = de ? "Abbrechen" : "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
            this.Text = title;
            this.ClientSize = new Size(380, 320);
            this.MinimumSize = new Size(260, 200);
            this.StartPosition = FormStartPosition.CenterParent;
            this.ShowInTaskbar = false;
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.cLB_Import.Dock = DockStyle.Fill;
            this.cLB_Import.CheckOnClick = true;
            Panel buttons = new Panel { Dock = DockStyle.Bottom, Height = 32, Padding = new Padding(4) };
            buttons.Controls.Add(b_OK);
            buttons.Controls.Add(b_Cancel);
            this.Controls.Add(this.cLB_Import);
            this.Controls.Add(buttons);
            this.AcceptButton = b_OK;
            this.CancelButton = b_Cancel;
        }
    }

    /// <summary>
    /// Chooses which measurements of a CSV file holding several are imported.
    /// </summary>
    public class SelectImportMeas : MeasCheckListDialog
    {
        public SelectImportMeas() : base("Import")
        {
        }
    }

    /// <summary>
    /// Chooses which reference measurements are removed. The caller reads only the checked items,
    /// so leaving the dialog other than with OK unchecks them all.
    /// </summary>
    public class DeleteImportMeas : MeasCheckListDialog
    {
        public DeleteImportMeas() : base("Ref.")
        {
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            if (this.DialogResult != DialogResult.OK)
            {
                for (int i = 0; i < this.cLB_Import.Items.Count; i++)
                    this.cLB_Import.SetItemChecked(i, false);
            }
            base.OnFormClosed(e);
        }
    }
}
