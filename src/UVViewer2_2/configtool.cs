/*
 * Lets the user view and edit six measurement profiles stored on the connected device, one grid
 * row per profile, and sends back only the rows that were edited. Load creates the six UVPadAnlage
 * objects and their rows. Shown then calls LoadAnlagen, which checks the port, fills each column's
 * choice list through TabelleSetzeb and reads every profile through getHoleAnlage into cell text.
 * CellEndEdit turns edited cell text back into stored numbers on the profile with the same row
 * index, flags it as changed and reapplies the read-only rules through lockTable. b_set_Click
 * writes each flagged profile and reads it back. Stored values are positions in the combo lists,
 * so the order of those lists is the contract between grid and device.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.IO.Ports;

namespace UVViewer2_2
{
    public partial class ConfigTool : Form
    {
        /// <summary>
        /// Element i backs grid row i and carries AnlagenIndex i + 1; the elements are only created
        /// in Form1_Load, so every handler that runs before Load would find null entries.
        /// </summary>
        private UVPadAnlage[] _UVPadAnlagen = new UVPadAnlage[6];
        /// <summary>
        /// Only the Software field is filled here, from the running assembly's version.
        /// </summary>
        private DeviceInfo _DeviceInfo = new DeviceInfo();
        private string s_antw = "";
        private byte[] aktuelleAntwortB = new byte[500];
        /// <summary>
        /// Set by changeTabSize and cleared by dGV_Anlagen_Paint, so the header and dropdown
        /// fitting runs once after each resize instead of on every repaint.
        /// </summary>
        private bool b_resizeDGV;

        /// <summary>
        /// One-based index of the profile most recently read into the grid by getHoleAnlage.
        /// </summary>
        private int i_aktAnlage ;

        /// <summary>
        /// Split characters for device answer text; every read in the shown code goes through
        /// _UVPadControll instead.
        /// </summary>
        private char[] splitChar = { ':', '\n', '\r' };
        /// <summary>
        /// Timestamped history of every logged status message, shown as the status strip tooltip
        /// and cut back once it exceeds 20 lines.
        /// </summary>
        private string s_ToolTipStatusText = "";
        private string[] toolTipLines;
        /// <summary>
        /// Semicolon-separated list of duration choices, picked in Form1_Load by device variant; it
        /// feeds C_Messd's items and the Messdauer mapping in getHoleAnlage.
        /// </summary>
        private string s_MessdauerValues = "";

        /// <summary>
        /// Device description shared with the caller: name, serial number and the list of weighting
        /// functions the device offers.
        /// </summary>
        private PadInfos _PadInfos;
        /// <summary>
        /// Controller that owns the serial connection and reads and writes single profiles; this
        /// form never opens the port itself.
        /// </summary>
        private UVPadControll _UVPadControll;

        /// <summary>
        /// Leaves _PadInfos and _UVPadControll null, and Form1_Load and LoadAnlagen dereference
        /// both, so a working dialog needs the two-argument constructor.
        /// </summary>
        public ConfigTool()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Runtime constructor; it only stores the shared device objects, and nothing is read from
        /// the device until the form is shown.
        /// </summary>
        internal ConfigTool(
            PadInfos _padInfos,
            UVPadControll _uVPadControll)
        {
            InitializeComponent();

            _PadInfos = _padInfos;
            _UVPadControll = _uVPadControll;
        }
        /// <summary>
        /// neue Anlage anlegen
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            // The last-read marker starts at the first profile until getHoleAnlage moves it.
            i_aktAnlage = 1;
            _DeviceInfo.Software = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();

            this.Text = "Config Tool ";

            // The logo is shown only when the reported device name contains "UVpad"; for any other
            // name the picture is cleared and hidden so it takes no visible space.
            if (_PadInfos.geraeteName.Contains("UVpad"))
            {
                pictureBox1.Image = UVViewer2_2.Properties.Resources.logo_Seldalix_Dr_Jalvevan_gr_b;
                pictureBox1.Visible = true;
            }
            else
            {
                pictureBox1.Image = null;
                pictureBox1.Visible = false;
            }

            // Builds profiles numbered 1 to 6 and one row each, with the number in column 0; rows
            // must exist here because changeTabSize, getHoleAnlage and lockTable all address rows
            // by profile index minus one.
            for (int i = 0; i < 6; i++)
            {
                _UVPadAnlagen[i] = new UVPadAnlage(i + 1);
                dGV_Anlagen.Rows.Add();
                dGV_Anlagen[0, i].Value = i + 1;
            }

            // The duration list has to be chosen here, before Shown calls TabelleSetzeb and
            // getHoleAnlage, which both split s_MessdauerValues.
            if (SGlobals.IS_PAD_3_3)
            {
                s_MessdauerValues = LanguageR.ConfigToolText.s_RecTimeValues_3_0;
            }
            else
            {
                s_MessdauerValues = LanguageR.ConfigToolText.s_RecTimeValues_2_0;
            }

        }
        private void ConfigTool_Shown(object sender, EventArgs e)
        {
            // Shown fires after Load, so the rows and s_MessdauerValues are ready, and the form is
            // already visible, which lets the progress bar and status text appear while the
            // blocking device reads run.
            this.LoadAnlagen();

        }
        /// <summary>
        /// Fills the choice lists and then reads all six profiles in order; the Save button and the
        /// lower panel are only enabled once every read has finished.
        /// </summary>
        public void LoadAnlagen()
        {
            // When the port test fails, the user gets a modal notice, the form closes and the
            // method returns before any list is filled or any profile read.
            if (!(_UVPadControll.TestComPort(_UVPadControll.COMPort)))
            {
                NotConnectedMessage notConnectedMessage = new UVViewer2_2.PupUpForms.NotConnectedMessage();
                notConnectedMessage.StartPosition = FormStartPosition.CenterParent;
                notConnectedMessage.ShowDialog();

                set_StatusStripText(LanguageR.ConfigToolText.Fehler4, false);
                Close();
                return;
            }

            // TabelleSetzeb appends items to every list, so it must run once per form instance; a
            // second call would double each dropdown.
            TabelleSetzeb();
            setTollTip();

            // The read loop only runs when the controller reports a connection; the button area is
            // disabled meanwhile so no edit can start in the middle of a read.
            if (_UVPadControll.isComConnect)
            {
                this.tableLayoutPanel1.Enabled = false;

                this.tSSL_SerN.Text = _PadInfos.geraeteName + " [" + _PadInfos.uvpad_Serienummer + "]";
                this.tSSL_SerN.BackColor = Color.LightGreen;
                this.tSSL_Comport.Visible = false;
                this.tSSL_SerN.Visible = true;

                this.tSPB_Load.Visible = true;
                this.tSPB_Load.Style = ProgressBarStyle.Blocks;
                // Maximum is 6 and the start value is 1 with Step 1 from the designer, so after
                // six PerformStep calls the value is clamped at the maximum.
                this.tSPB_Load.Maximum = _UVPadAnlagen.Length;
                this.tSPB_Load.Value = 1;

                // Reads run one after another on the UI thread; each getHoleAnlage blocks until
                // the controller returns.
                foreach (UVPadAnlage pA_Anlage in _UVPadAnlagen)
                {
                    getHoleAnlage(pA_Anlage);
                    this.tSPB_Load.PerformStep();
                }
                this.tSPB_Load.Visible = false;

                //Anlagen laden abgeschlossen
                this.splitContainer2.Panel2.Enabled = true;
                this.set_StatusStripText(LanguageR.ConfigToolText.Mesldung2, false);
                // Saving is allowed only after all rows hold device values, since b_set_Click
                // writes the profile objects those reads filled.
                this.b_set.Enabled = true;

                this.tableLayoutPanel1.Enabled = true;

            }

        }
        private void Form1_Resize(object sender, EventArgs e)
        {
            // changeTabSize does nothing while the form is hidden, so resize events raised during
            // construction are ignored.
            changeTabSize();
        }
        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
        }
        /// <summary>
        /// Column tooltips are looked up by column name; the three extra columns get theirs only
        /// for the IS_PAD_3_3 or IS_PAD_3_X variants.
        /// </summary>
        private void setTollTip()
        {

            dGV_Anlagen.Columns["C_Name"].ToolTipText = LanguageR.ConfigToolText.Tip0;
            dGV_Anlagen.Columns["C_Empf"].ToolTipText = LanguageR.ConfigToolText.Tip1;
            dGV_Anlagen.Columns["C_Tint"].ToolTipText = LanguageR.ConfigToolText.Tip2;
            dGV_Anlagen.Columns["C_WF"].ToolTipText = LanguageR.ConfigToolText.Tip3;
            dGV_Anlagen.Columns["C_Delay"].ToolTipText = LanguageR.ConfigToolText.Tip4;
            dGV_Anlagen.Columns["C_Messd"].ToolTipText = LanguageR.ConfigToolText.Tip5;
            dGV_Anlagen.Columns["C_Gain"].ToolTipText = LanguageR.ConfigToolText.Tip6;

            if (SGlobals.IS_PAD_3_3 || SGlobals.IS_PAD_3_X)
            {
                dGV_Anlagen.Columns["C_Band_Modus"].ToolTipText = LanguageR.ConfigToolText.Tip7;
                dGV_Anlagen.Columns["C_Mittelung"].ToolTipText = LanguageR.ConfigToolText.Tip8;
                dGV_Anlagen.Columns["C_Triggerschwelle"].ToolTipText = LanguageR.ConfigToolText.Tip9;
            }
        }

        /// <summary>
        /// Fills every combo column from semicolon-separated resource strings and sets the headers.
        /// The position of each item in its list is the number stored in the profile, so
        /// getHoleAnlage and CellEndEdit depend on exactly this order. Sensitivity, weighting
        /// function and duration use one-based positions; integration time, delay, band mode,
        /// averaging and gain use zero-based ones.
        /// </summary>
        public void TabelleSetzeb()
        {
            string[] entries;
            #region Tint


            entries = LanguageR.ConfigToolText.s_TintValues.Split(';');
            // The resource header may hold "- " as a hyphenation point; here it is removed, and
            // dGV_Anlagen_Paint restores it when the column is too narrow.
            C_Tint.HeaderText = (LanguageR.ConfigToolText.s_Itime.Replace("- ", ""));
            C_Tint.ToolTipText = C_Tint.HeaderText;
            // Entries are left-padded to eight characters so they line up in the monospaced
            // dropdown: a five-character entry gets three spaces, six gets two, seven gets one,
            // and any other length is added unchanged. CellEndEdit looks values up by these padded
            // strings.
            for (int i = 0; i < entries.Length; i++)
            {
                if (entries[i].Length == 5)
                {
                    C_Tint.Items.Add("   " + entries[i]);
                }
                else if (entries[i].Length == 6)
                {
                    C_Tint.Items.Add("  " + entries[i]);
                }
                else if (entries[i].Length == 7)
                {
                    C_Tint.Items.Add(" " + entries[i]);
                }
                else
                {
                    C_Tint.Items.Add(entries[i] ?? "");
                }
            }

            // Every entry is shown without a scroll bar.
            C_Tint.MaxDropDownItems = entries.Length;
            #endregion Tint

            #region Empfindlichkeit
            C_Empf.HeaderText = (LanguageR.ConfigToolText.s_Sensitivity.Replace("- ", ""));
            C_Empf.ToolTipText = C_Empf.HeaderText;

            // Item i stands for a stored sensitivity of i + 1, the one-based mapping used in
            // getHoleAnlage and CellEndEdit.
            entries = LanguageR.ConfigToolText.s_SensValues.Split(';');

            for (int i = 0; i < entries.Length; i++)
            {
                C_Empf.Items.Add(entries[i]);
            }

            C_Empf.MaxDropDownItems = entries.Length;

            #endregion Empfindlichkeit

            #region Wirkfunktion
            C_WF.HeaderText = (LanguageR.ConfigToolText.s_MeasModeWF.Replace("- ", ""));
            C_WF.ToolTipText = C_WF.HeaderText;
            // Clear removes the designer placeholders "1", "2" and "3"; the list is then built
            // from the first anzahlVorhandeneWirkfunktionen entries the device reports, and stored
            // weighting functions are one-based positions in it.
            C_WF.Items.Clear();
            for (int i = 0; i < _PadInfos.anzahlVorhandeneWirkfunktionen; i++)
            {
                C_WF.Items.Add(_PadInfos.wirkfunktionALLE[i]);
            }
            C_WF.MaxDropDownItems = _PadInfos.anzahlVorhandeneWirkfunktionen;
            #endregion Wirkfunktion

            #region Maximale Verzögerung
            // entries holds 120 steps of 10 seconds, so w runs 0, 10, … 1200 and gives 121 entries,
            // each padded to six characters, for example "   0 s", "  10 s", " 100 s" and "1200
            // s". The stored delay is the zero-based position, so a stored 3 means 30 s.
            entries = new string[] { "120", "10" };
            C_Delay.HeaderText = (LanguageR.ConfigToolText.s_DelayMax.Replace("- ", ""));
            C_Delay.ToolTipText = C_Delay.HeaderText;
            for (int w = 0; w <= (Convert.ToInt32(entries[0]) * Convert.ToInt32(entries[1])); w = w + Convert.ToInt32(entries[1]))
            {
                if (w < 10)
                {
                    C_Delay.Items.Add("   " + w.ToString() + " s");
                }
                else if (w < 100)
                {
                    C_Delay.Items.Add("  " + w.ToString() + " s");
                }
                else if (w < 1000)
                {
                    C_Delay.Items.Add(" " + w.ToString() + " s");
                }
                else
                {
                    C_Delay.Items.Add(w.ToString() + " s");
                }
            }
            #endregion Maximale Verzögerungs
            #region Band_Modus

            // Position 0 is the band mode that disables the trigger threshold and position 1 is
            // the trigger mode; CellEndEdit, getHoleAnlage and lockTable all rely on this order.
            entries = LanguageR.ConfigToolText.s_Band_Modus_Value.Split(';');
            C_Band_Modus.HeaderText = (LanguageR.ConfigToolText.s_Band_Modus.Replace("- ", ""));
            C_Band_Modus.ToolTipText = C_Band_Modus.HeaderText;

            for (int i = 0; i < entries.Length; i++)
            {
                C_Band_Modus.Items.Add((entries[i]));
            }
            C_Band_Modus.MaxDropDownItems = entries.Length;

            #endregion Band_Modus

            #region Mittelung

            entries = LanguageR.ConfigToolText.s_Mittelung_Values.Split(';');
            C_Mittelung.HeaderText = (LanguageR.ConfigToolText.s_Mitteilung.Replace("- ", ""));
            C_Mittelung.ToolTipText = C_Mittelung.HeaderText;

            // Every segment except the last becomes an item, while MaxDropDownItems uses the full
            // segment count.
            for (int i = 0; i < entries.Length - 1; i++)
            {
                C_Mittelung.Items.Add((entries[i]));
            }

            C_Mittelung.MaxDropDownItems = entries.Length;

            #endregion Mittelung

            #region Trigger
            // The threshold is a free text column with no choice list; CellEndEdit clamps and
            // formats whatever is typed.
            C_Triggerschwelle.HeaderText = (LanguageR.ConfigToolText.s_Trigger.Replace("- ", ""));
            C_Triggerschwelle.ToolTipText = C_Triggerschwelle.HeaderText;
            #endregion Trigger

            #region Gain
            // Stored gain is the zero-based position in this list.
            entries = LanguageR.ConfigToolText.s_GainValue.Split(';');
            C_Gain.HeaderText = (LanguageR.ConfigToolText.s_Gain.Replace("- ", ""));
            C_Gain.ToolTipText = C_Gain.HeaderText;

            for (int i = 0; i < entries.Length; i++)
            {
                C_Gain.Items.Add(entries[i]);
            }
            C_Gain.MaxDropDownItems = entries.Length;

            #endregion Gain

            #region Messdauer
            // Duration entries come from the variant list chosen in Form1_Load; stored durations
            // are one-based positions.
            entries = s_MessdauerValues.Split(';');
            C_Messd.HeaderText = (LanguageR.ConfigToolText.s_RecTime.Replace("- ", ""));
            C_Messd.ToolTipText = C_Messd.HeaderText;

            for (int i = 0; i < entries.Length; i++)
            {
                C_Messd.Items.Add(entries[i]);
            }
            C_Messd.MaxDropDownItems = entries.Length;


            #endregion Messdauer

            #region Name
            C_Name.HeaderText = LanguageR.ConfigToolText.s_Name.Replace("- ", "");
            C_Name.ToolTipText = C_Name.HeaderText;
            #endregion Name

            #region Index
            C_Index.HeaderText = string.Empty;
            C_Index.ToolTipText = C_Index.HeaderText;
            #endregion Index

            // Row heights are set here because the rows and headers now exist; this has effect
            // only when the form is already visible, as it is when Shown calls in.
            changeTabSize();

            // Variants other than IS_PAD_3_3 and IS_PAD_3_2_3 never see the band mode, averaging
            // and trigger columns; Paint and CellEndEdit hide them again as well.
            if (!SGlobals.IS_PAD_3_3 && !SGlobals.IS_PAD_3_2_3)
            {
                //Keine Settings
                C_Band_Modus.Visible = false;
                C_Mittelung.Visible = false;
                C_Triggerschwelle.Visible = false;
            }
        }
        /// <summary>
        /// Splits the grid height over the six rows plus the header, clamped to 30–60 pixels. For
        /// example, a height of 400 gives 2 % = 8 and (400 − 8) / 7 = 56, so rows are 56 and the
        /// header is 64. A height of 200 gives 196 / 7 = 28, which is raised to 30, with a header
        /// of 34.
        /// </summary>
        private void changeTabSize()
        {
            int rowCounter = 0;
            if (this.Visible)
            {
                int sizeHeigt = 0;
                sizeHeigt = (dGV_Anlagen.Size.Height - (int)(dGV_Anlagen.Size.Height * 0.02)) / (dGV_Anlagen.Rows.Count + 1);

                if (sizeHeigt < 30)
                {
                    sizeHeigt = 30;
                }
                if (sizeHeigt > 60)
                {
                    sizeHeigt = 60;
                }

                dGV_Anlagen.RowTemplate.Resizable = DataGridViewTriState.True;
                rowCounter = 0;
                foreach (DataGridViewRow rW in dGV_Anlagen.Rows)
                {
                    rW.MinimumHeight = sizeHeigt;
                    rW.Height = sizeHeigt;
                    rowCounter++;
                }
                dGV_Anlagen.ColumnHeadersHeight = sizeHeigt + (int)(dGV_Anlagen.Size.Height * 0.02);

                // Requests one header and dropdown refit on the next Paint, which needs a Graphics
                // object to measure text.
                b_resizeDGV = true;

            }
        }
        /// <summary>
        /// On the first paint after a resize, each header's hyphenated resource text is measured.
        /// If it fits the column, the joined text without "- " is shown; if it is wider, the
        /// hyphenated text is used so the wrapping header can break there; an exact match leaves
        /// the header unchanged. Dropdown widths are then raised to the measured item width.
        /// </summary>
        private void dGV_Anlagen_Paint(object sender, PaintEventArgs e)
        {
            if (b_resizeDGV)
            {
                SizeF size = new SizeF();

                dGV_Anlagen.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.True;

                size = e.Graphics.MeasureString(LanguageR.ConfigToolText.s_Itime, dGV_Anlagen.Font);
                if (size.Width < C_Tint.Width)
                {
                    C_Tint.HeaderText = (LanguageR.ConfigToolText.s_Itime.Replace("- ", ""));
                }
                else

                    if (size.Width > C_Tint.Width)
                {
                    C_Tint.HeaderText = (LanguageR.ConfigToolText.s_Itime);
                }

                size = e.Graphics.MeasureString(LanguageR.ConfigToolText.s_Sensitivity, dGV_Anlagen.Font);
                if (size.Width < C_Empf.Width)
                {
                    C_Empf.HeaderText = (LanguageR.ConfigToolText.s_Sensitivity.Replace("- ", ""));
                }
                else

                    if (size.Width > C_Empf.Width)
                {
                    C_Empf.HeaderText = (LanguageR.ConfigToolText.s_Sensitivity);
                }


                size = e.Graphics.MeasureString(LanguageR.ConfigToolText.s_RecTime, dGV_Anlagen.Font);
                if (size.Width < C_Messd.Width)
                {
                    C_Messd.HeaderText = (LanguageR.ConfigToolText.s_RecTime.Replace("- ", ""));
                }
                else

                    if (size.Width > C_Messd.Width)
                {
                    C_Messd.HeaderText = (LanguageR.ConfigToolText.s_RecTime);
                }




                size = e.Graphics.MeasureString(LanguageR.ConfigToolText.s_DelayMax, dGV_Anlagen.Font);
                if (size.Width < C_Delay.Width)
                {
                    C_Delay.HeaderText = (LanguageR.ConfigToolText.s_DelayMax.Replace("- ", ""));
                }
                else

                    if (size.Width > C_Delay.Width)
                {
                    C_Delay.HeaderText = (LanguageR.ConfigToolText.s_DelayMax);
                }



                size = e.Graphics.MeasureString(LanguageR.ConfigToolText.s_Band_Modus, dGV_Anlagen.Font);
                if (size.Width < C_Band_Modus.Width)
                {
                    C_Band_Modus.HeaderText = (LanguageR.ConfigToolText.s_Band_Modus.Replace("- ", ""));
                }
                else

                    if (size.Width > C_Band_Modus.Width)
                {
                    C_Band_Modus.HeaderText = (LanguageR.ConfigToolText.s_Band_Modus);
                }

                size = e.Graphics.MeasureString(LanguageR.ConfigToolText.s_Mitteilung, dGV_Anlagen.Font);
                if (size.Width < C_Mittelung.Width)
                {
                    C_Mittelung.HeaderText = (LanguageR.ConfigToolText.s_Mitteilung.Replace("- ", ""));
                }
                else

                    if (size.Width > C_Mittelung.Width)
                {
                    C_Mittelung.HeaderText = (LanguageR.ConfigToolText.s_Mitteilung);
                }


                size = e.Graphics.MeasureString(LanguageR.ConfigToolText.s_Trigger, dGV_Anlagen.Font);
                if (size.Width < C_Triggerschwelle.Width)
                {
                    C_Triggerschwelle.HeaderText = (LanguageR.ConfigToolText.s_Trigger.Replace("- ", ""));
                }
                else

                    if (size.Width > C_Triggerschwelle.Width)
                {
                    C_Triggerschwelle.HeaderText = (LanguageR.ConfigToolText.s_Trigger);
                }


                size = e.Graphics.MeasureString(LanguageR.ConfigToolText.s_Name, dGV_Anlagen.Font);
                if (size.Width < C_Name.Width)
                {
                    C_Name.HeaderText = (LanguageR.ConfigToolText.s_Name.Replace("- ", ""));
                }
                else

                    if (size.Width > C_Name.Width)
                {
                    C_Name.HeaderText = (LanguageR.ConfigToolText.s_Name);
                }

                size = e.Graphics.MeasureString(LanguageR.ConfigToolText.s_MeasModeWF, dGV_Anlagen.Font);
                if (size.Width < C_WF.Width)
                {
                    C_WF.HeaderText = (LanguageR.ConfigToolText.s_MeasModeWF.Replace("- ", ""));
                }
                else

                    if (size.Width > C_WF.Width)
                {
                    C_WF.HeaderText = (LanguageR.ConfigToolText.s_MeasModeWF);
                }

                size = e.Graphics.MeasureString(LanguageR.ConfigToolText.s_Gain, dGV_Anlagen.Font);
                if (size.Width < C_Gain.Width)
                {
                    C_Gain.HeaderText = (LanguageR.ConfigToolText.s_Gain.Replace("- ", ""));
                }
                else

                    if (size.Width > C_Gain.Width)
                {
                    C_Gain.HeaderText = (LanguageR.ConfigToolText.s_Gain);
                }


                // Items are measured in a monospaced font to match the padded entries, and widths
                // only ever grow. Sensitivity is measured by Items[1] and the others by Items[0],
                // so each of these lists needs items even when its column is hidden; C_WF alone is
                // guarded against being empty.
                Font localFont = new Font(FontFamily.GenericMonospace, dGV_Anlagen.Font.Size);
                size = e.Graphics.MeasureString(C_Empf.Items[1].ToString(), localFont);
                if (C_Empf.DropDownWidth < (int)size.Width)
                {
                    C_Empf.DropDownWidth = (int)size.Width;
                }
                size = e.Graphics.MeasureString(C_Tint.Items[0].ToString(), localFont);
                if (C_Tint.DropDownWidth < (int)size.Width)
                {
                    C_Tint.DropDownWidth = (int)size.Width;
                }
                if (C_WF.Items.Count > 0)
                {
                    size = e.Graphics.MeasureString(C_WF.Items[0].ToString(), localFont);
                    if (C_WF.DropDownWidth < (int)size.Width)
                    {
                        C_WF.DropDownWidth = (int)size.Width;
                    }
                }

                size = e.Graphics.MeasureString(C_Delay.Items[0].ToString(), localFont);
                if (C_Delay.DropDownWidth < (int)size.Width)
                {
                    C_Delay.DropDownWidth = (int)size.Width;
                }
                size = e.Graphics.MeasureString(C_Messd.Items[0].ToString(), localFont);
                if (C_Messd.DropDownWidth < (int)size.Width)
                {
                    C_Messd.DropDownWidth = (int)size.Width;
                }
                size = e.Graphics.MeasureString(C_Gain.Items[0].ToString(), localFont);
                if (C_Gain.DropDownWidth < (int)size.Width)
                {
                    C_Gain.DropDownWidth = (int)size.Width;
                }

                size = e.Graphics.MeasureString(C_Band_Modus.Items[0].ToString(), localFont);
                if (C_Band_Modus.DropDownWidth < (int)size.Width)
                {
                    C_Band_Modus.DropDownWidth = (int)size.Width;
                }
                size = e.Graphics.MeasureString(C_Mittelung.Items[0].ToString(), localFont);
                if (C_Mittelung.DropDownWidth < (int)size.Width)
                {
                    C_Mittelung.DropDownWidth = (int)size.Width;
                }
                localFont.Dispose();
                // The flag is cleared only after a full pass, and the variant-dependent columns
                // are hidden again in case layout made them visible.
                b_resizeDGV = false;
                if (!SGlobals.IS_PAD_3_3 && !SGlobals.IS_PAD_3_2_3)
                {
                    //Keine Settings
                    C_Band_Modus.Visible = false;
                    C_Mittelung.Visible = false;
                    C_Triggerschwelle.Visible = false;
                }
            }
        }

        /// <summary>
        /// Runs when the user leaves an edited cell. It converts the cell text back to the stored
        /// number by the text's position in the column list; IndexOf gives −1 for text not in the
        /// list, so one-based fields become 0 and zero-based ones −1. It also enforces the rules
        /// that couple columns within a row, then reapplies the read-only state of all rows.
        /// </summary>
        private void dGV_Anlagen_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            
            // Header cells have row −1 and carry no profile.
            if (e.RowIndex < 0)
            {
                return;
            }

            // The flag is set even when the value ended up unchanged, so b_set_Click will still
            // write this profile.
            _UVPadAnlagen[e.RowIndex].isChanged = true;
            // Clears any Fehler9 mark left by getHoleAnlage, because the user has now chosen a
            // value from the list.
            dGV_Anlagen[e.ColumnIndex, e.RowIndex].ErrorText = "";

            try
            {
                switch (e.ColumnIndex)
                {
                    case 1:
                        if (dGV_Anlagen[1, e.RowIndex].Value == null)
                        {
                            // An emptied name cell is stored as a single space rather than null.
                            _UVPadAnlagen[e.RowIndex].Name = " ";
                        }
                        else
                        {

                            _UVPadAnlagen[e.RowIndex].Name = (dGV_Anlagen[1, e.RowIndex].Value.ToString());
                        }

                        break;

                    case 2:
                        _UVPadAnlagen[e.RowIndex].Empfindlichkeit = C_Empf.Items.IndexOf(dGV_Anlagen[2, e.RowIndex].Value) + 1;
                        break;
                    case 3:
                        // An integration time index above 2 needs a non-zero gain. For example,
                        // picking Tint 4 while Gain is 0 forces Tint back to 2, puts Items[2] in
                        // the cell and shows Fehler2. Case 10 enforces the same pair from the gain
                        // side by raising gain to 1.
                        _UVPadAnlagen[e.RowIndex].Tint = (C_Tint.Items.IndexOf(dGV_Anlagen[3, e.RowIndex].Value));
                        if (_UVPadAnlagen[e.RowIndex].Tint > 2 && _UVPadAnlagen[e.RowIndex].Gain == 0)
                        {
                            _UVPadAnlagen[e.RowIndex].Tint = 2;
                            dGV_Anlagen[3, e.RowIndex].Value = C_Tint.Items[2];
                            set_StatusStripText(LanguageR.ConfigToolText.Fehler2, true);
                        }
                        break;

                    case 4:
                        _UVPadAnlagen[e.RowIndex].Wirkfunktion = (C_WF.Items.IndexOf(dGV_Anlagen[4, e.RowIndex].Value) + 1);
                        break;
                    case 5:
                        _UVPadAnlagen[e.RowIndex].Delay = (C_Delay.Items.IndexOf(dGV_Anlagen[5, e.RowIndex].Value));
                        break;

                    case 6:
                        // Band mode 0 disables the threshold, which becomes "N/A". Any other mode
                        // resets the threshold to "0.0" and forces the sensitivity field and cell
                        // to fixed values, which lockTable then makes read-only.
                        _UVPadAnlagen[e.RowIndex].Band_Modus = (C_Band_Modus.Items.IndexOf(dGV_Anlagen[6, e.RowIndex].Value));
                        if (_UVPadAnlagen[e.RowIndex].Band_Modus == 0)
                        {
                            _UVPadAnlagen[e.RowIndex].Triggerschwelle = "N/A";
                            dGV_Anlagen[8, e.RowIndex].Value = "N/A";
                        }
                        else
                        {
                            _UVPadAnlagen[e.RowIndex].Triggerschwelle = "0.0";
                            dGV_Anlagen[8, e.RowIndex].Value = "0.0";
                            _UVPadAnlagen[e.RowIndex].Empfindlichkeit = 4;
                            dGV_Anlagen[2, e.RowIndex].Value = C_Empf.Items[3];
                        }


                        break;

                    case 7:
                        _UVPadAnlagen[e.RowIndex].Mittelung = (C_Mittelung.Items.IndexOf(dGV_Anlagen[7, e.RowIndex].Value));

                        // In trigger mode (1) the user is shown Fehler13, the message also used
                        // when clicking a locked averaging cell.
                        if (_UVPadAnlagen[e.RowIndex].Band_Modus == 1)
                        {
                            set_StatusStripText(LanguageR.ConfigToolText.Fehler13,true);
                        }

                        break;

                    case 8:
                        // The threshold is kept as text. Outside trigger mode it is always
                        // overwritten with "N/A". In trigger mode, text that parses with a dot or a
                        // comma as decimal mark is clamped to 0–9999.9, rounded to one decimal away
                        // from zero and written back with a dot: "-5" gives "0.0", "42" gives
                        // "42.0", "12,5" gives "12.5" and "15000" gives "9999.9". Unparseable or
                        // emptied text gives "0.0".
                        _UVPadAnlagen[e.RowIndex].Triggerschwelle = Convert.ToString(dGV_Anlagen[8, e.RowIndex].Value);
                        if (_UVPadAnlagen[e.RowIndex].Band_Modus == 0)
                        {
                            _UVPadAnlagen[e.RowIndex].Triggerschwelle = "N/A";
                            dGV_Anlagen[8, e.RowIndex].Value = "N/A";
                        }
                        else
                        {
                            string ts = _UVPadAnlagen[e.RowIndex].Triggerschwelle.Trim();
                            string format = "F1";
                            System.Globalization.CultureInfo dotCulture = System.Globalization.CultureInfo.InvariantCulture;

                            decimal threshold;
                            if (decimal.TryParse(ts.Replace(',', '.'), System.Globalization.NumberStyles.Number, dotCulture, out threshold))
                            {
                                // min 0, max 9999.9, 1 Nachkommastelle
                                threshold = Math.Max(0m, Math.Min(9999.9m, threshold));
                                threshold = Math.Round(threshold, 1, MidpointRounding.AwayFromZero);
                                ts = threshold.ToString(format, dotCulture);
                                _UVPadAnlagen[e.RowIndex].Triggerschwelle = ts;
                                dGV_Anlagen[8, e.RowIndex].Value = ts;
                            }
                            else
                            {
                                _UVPadAnlagen[e.RowIndex].Triggerschwelle = "0.0";
                                dGV_Anlagen[8, e.RowIndex].Value = "0.0";
                            }
                            _UVPadAnlagen[e.RowIndex].Empfindlichkeit = 4;
                            dGV_Anlagen[2, e.RowIndex].Value = C_Empf.Items[3];
                        }

                        break;

                    case 9:
                        _UVPadAnlagen[e.RowIndex].Messdauer = (C_Messd.Items.IndexOf(dGV_Anlagen[9, e.RowIndex].Value) + 1);
                        break;

                    case 10:
                        // Gain is stored zero-based, then checked against the integration time
                        // rule shared with case 3.
                        _UVPadAnlagen[e.RowIndex].Gain = (C_Gain.Items.IndexOf(dGV_Anlagen[10, e.RowIndex].Value));
                        if (_UVPadAnlagen[e.RowIndex].Tint > 2 && _UVPadAnlagen[e.RowIndex].Gain == 0)
                        {
                            _UVPadAnlagen[e.RowIndex].Gain = 1;
                            dGV_Anlagen[10, e.RowIndex].Value = C_Gain.Items[1];
                            set_StatusStripText(LanguageR.ConfigToolText.Fehler2, true);

                        }
                        break;
                }
            }
            catch
            {

            }


            // Runs after every edit, whether or not the switch threw, because a sensitivity or
            // band change changes which cells of that row may be edited.
            lockTable();

            if (!SGlobals.IS_PAD_3_3 && !SGlobals.IS_PAD_3_2_3)
            {
                //Keine Settings
                C_Band_Modus.Visible = false;
                C_Mittelung.Visible = false;
                C_Triggerschwelle.Visible = false;
            }
        }

        /// <summary>
        /// Shows a message in the status label, pink when it is an error, and restarts the 5-second
        /// timerFehler, which blanks the label. The text is also appended to the timestamped
        /// tooltip history. Splitting on "\r\n" leaves an empty last element, so the cut starts
        /// once 20 messages are stored: it drops the oldest and the empty tail and keeps the newest
        /// 19, while the tooltip set just before still shows all 20.
        /// </summary>
        private void set_StatusStripText(string text, bool isError)
        {
            timerFehler.Stop();
            if (isError)
            {
                tSSL_Wait.BackColor = Color.LightPink;
            }
            else
            {
                tSSL_Wait.BackColor = SystemColors.Control;
            }
            tSSL_Wait.Text = text;
            timerFehler.Start();

            //Text in die Tooltipmeldung schreiben
            s_ToolTipStatusText += System.DateTime.Now.ToString() + ": " + text + Environment.NewLine;
            toolTipStatus.SetToolTip(statusStrip1, s_ToolTipStatusText);
            toolTipLines = s_ToolTipStatusText.Split(new string[] { "\r\n" }, StringSplitOptions.None);

            //Nur letzten 20 Einträge anzeigen
            if (toolTipLines.Length > 20)
            {
                s_ToolTipStatusText = "";
                for (int i = 1; i < toolTipLines.Length - 1; i++)
                {
                    s_ToolTipStatusText += toolTipLines[i] + Environment.NewLine;
                }
            }

        }
        /// <summary>
        /// Progress overload: neutral colour, and the timer is stopped so the text stays until it
        /// is replaced. DoEvents repaints the label between blocking device calls and also lets
        /// queued input run. Empty text only clears the label and is not logged.
        /// </summary>
        private void set_StatusStripText(string text)
        {

            tSSL_Wait.Text = text;
            tSSL_Wait.BackColor = SystemColors.Control;
            timerFehler.Stop();
            Application.DoEvents();
            if (text == "")
            {
                return;
            }
            s_ToolTipStatusText += DateTime.Now.ToString() + ": " + text + Environment.NewLine;
            toolTipStatus.SetToolTip(statusStrip1, s_ToolTipStatusText);
            toolTipLines = s_ToolTipStatusText.Split(new string[] { "\r\n" }, StringSplitOptions.None);


            //Nur letzten 20 Einträge anzeigen
            if (toolTipLines.Length > 20)
            {
                s_ToolTipStatusText = "";
                for (int i = 1; i < toolTipLines.Length - 1; i++)
                {
                    s_ToolTipStatusText += toolTipLines[i] + Environment.NewLine;
                }
            }
        }

        /// <summary>
        /// Fires 5 seconds after a timed message and blanks the label once.
        /// </summary>
        private void timerFehler_Tick(object sender, EventArgs e)
        {
            tSSL_Wait.BackColor = SystemColors.Control;
            tSSL_Wait.Text = "";
            timerFehler.Stop();
        }

        /// <summary>
        /// Has the controller fill the profile object from the device, then writes each stored
        /// number as cell text in row AnlagenIndex − 1. A value failing its range check gets the
        /// Fehler9 error mark instead of a value, and that cell keeps its old content. Any
        /// exception stops the rest of the row and is reported with the profile number. Used both
        /// for the initial load and for the read-back after each save.
        /// </summary>
        private void getHoleAnlage(UVPadAnlage pA_Anlage)
        {
            set_StatusStripText(LanguageR.ConfigToolText.Meldung1 + pA_Anlage.AnlagenIndex.ToString() + "...");

            //Anlage vom Gerät lesen
            _UVPadControll.getHoleAnlage(pA_Anlage);



            if (s_antw.Contains("ERROR"))
            {
                return;
            }

            // Recorded before the cells are filled, so it also marks a profile whose row then
            // fails.
            i_aktAnlage = pA_Anlage.AnlagenIndex;
            try
            {
                //Anlagenname
                dGV_Anlagen[1, pA_Anlage.AnlagenIndex - 1].Value = pA_Anlage.Name;

                //Empfindlichkeit
                //Fehlerabfang...
                if (pA_Anlage.Empfindlichkeit < 1 || pA_Anlage.Empfindlichkeit > C_Empf.Items.Count)
                {
                    dGV_Anlagen[2, pA_Anlage.AnlagenIndex - 1].ErrorText = LanguageR.ConfigToolText.Fehler9;
                }
                else
                {
                    dGV_Anlagen[2, pA_Anlage.AnlagenIndex - 1].Value = LanguageR.ConfigToolText.s_SensValues.Split(';')[pA_Anlage.Empfindlichkeit - 1];
                }
                //Integrationszeit
                //Fehlerabfang...
                if (pA_Anlage.Tint < 0 || pA_Anlage.Tint >= C_Tint.Items.Count)
                {
                    dGV_Anlagen[3, pA_Anlage.AnlagenIndex - 1].ErrorText = LanguageR.ConfigToolText.Fehler9;
                }
                else
                {
                    dGV_Anlagen[3, pA_Anlage.AnlagenIndex - 1].Value = (C_Tint.Items[pA_Anlage.Tint]);
                }
                //Wirkfunktionsstufe
                //Fehlerabfang...
                if (pA_Anlage.Wirkfunktion < 1 || pA_Anlage.Wirkfunktion > C_WF.Items.Count)
                {
                    dGV_Anlagen[4, pA_Anlage.AnlagenIndex - 1].ErrorText = LanguageR.ConfigToolText.Fehler9;
                }
                else
                {
                    // The stored weighting function is one-based, so a stored 1 shows the device's
                    // first entry.
                    dGV_Anlagen[4, pA_Anlage.AnlagenIndex - 1].Value = _PadInfos.wirkfunktionALLE[pA_Anlage.Wirkfunktion - 1];
                }
                //Verzögerungszeit
                //Fehlerabfang...
                if (pA_Anlage.Delay < 0 || pA_Anlage.Delay >= C_Delay.Items.Count)
                {
                    dGV_Anlagen[5, pA_Anlage.AnlagenIndex - 1].ErrorText = LanguageR.ConfigToolText.Fehler9;
                }
                else
                {
                    dGV_Anlagen[5, pA_Anlage.AnlagenIndex - 1].Value = (C_Delay.Items[pA_Anlage.Delay]);
                }

                //Messmodus
                //Fehlerabfang...
                if (pA_Anlage.Band_Modus < 0 || pA_Anlage.Band_Modus >= C_Band_Modus.Items.Count)
                {
                    dGV_Anlagen[6, pA_Anlage.AnlagenIndex - 1].ErrorText = LanguageR.ConfigToolText.Fehler9;
                }
                else
                {
                    dGV_Anlagen[6, pA_Anlage.AnlagenIndex - 1].Value = (C_Band_Modus.Items[pA_Anlage.Band_Modus]);
                }

                //Mittelung
                //Fehlerabfang...
                if (pA_Anlage.Mittelung < 0 || pA_Anlage.Mittelung >= C_Mittelung.Items.Count)
                {
                    dGV_Anlagen[7, pA_Anlage.AnlagenIndex - 1].ErrorText = LanguageR.ConfigToolText.Fehler9;
                }
                else
                {
                    dGV_Anlagen[7, pA_Anlage.AnlagenIndex - 1].Value = (C_Mittelung.Items[pA_Anlage.Mittelung]);
                }

                //Triggerschwelle
                dGV_Anlagen[8, pA_Anlage.AnlagenIndex - 1].Value = (pA_Anlage.Triggerschwelle);

                // For variants that show the extra columns, the band cell text decides the
                // coupling. In the first band mode the threshold is greyed, read-only and "N/A",
                // and sensitivity stays editable. Otherwise the threshold is editable, while
                // averaging and sensitivity are greyed and read-only. This also changes the
                // profile object's threshold or sensitivity field, so it no longer matches the raw
                // device values.
                if (SGlobals.IS_PAD_3_3 || SGlobals.IS_PAD_3_2_3)
                {
                    //Bandbreite ist nicht im Trigger-Modus, Triggerschwelle deaktivieren
                    if (dGV_Anlagen[C_Band_Modus.Index, pA_Anlage.AnlagenIndex - 1].Value.ToString() == LanguageR.ConfigToolText.s_Band_Modus_Value.Split(';')[0])
                    {
                        dGV_Anlagen["C_Triggerschwelle", pA_Anlage.AnlagenIndex - 1].ReadOnly = true;
                        _UVPadAnlagen[pA_Anlage.AnlagenIndex - 1].Triggerschwelle = "N/A";
                        dGV_Anlagen["C_Triggerschwelle", pA_Anlage.AnlagenIndex - 1].Value = "N/A";
                        dGV_Anlagen.Rows[pA_Anlage.AnlagenIndex - 1].Cells[dGV_Anlagen.Columns["C_Triggerschwelle"].Index].Style.ForeColor = System.Drawing.Color.LightGray;

                        dGV_Anlagen["C_Empf", pA_Anlage.AnlagenIndex - 1].ReadOnly = false;
                        dGV_Anlagen.Rows[pA_Anlage.AnlagenIndex - 1].Cells[dGV_Anlagen.Columns["C_Empf"].Index].Style.ForeColor = System.Drawing.SystemColors.WindowText;
                    }
                    //Bandbreite ist im Trigger-Modus, Mittelung und Empfindlichkeit deaktivieren
                    else
                    {
                        dGV_Anlagen["C_Triggerschwelle", pA_Anlage.AnlagenIndex - 1].Value = (_UVPadAnlagen[pA_Anlage.AnlagenIndex - 1].Triggerschwelle);
                        dGV_Anlagen["C_Triggerschwelle", pA_Anlage.AnlagenIndex - 1].ReadOnly = false;
                        dGV_Anlagen.Rows[pA_Anlage.AnlagenIndex - 1].Cells[dGV_Anlagen.Columns["C_Triggerschwelle"].Index].Style.ForeColor = System.Drawing.SystemColors.WindowText;

                        dGV_Anlagen["C_Mittelung", pA_Anlage.AnlagenIndex - 1].ReadOnly = true;

                        dGV_Anlagen.Rows[pA_Anlage.AnlagenIndex - 1].Cells[dGV_Anlagen.Columns["C_Mittelung"].Index].Style.ForeColor = System.Drawing.Color.LightGray;

                        dGV_Anlagen["C_Empf", pA_Anlage.AnlagenIndex - 1].ReadOnly = true;
                        _UVPadAnlagen[pA_Anlage.AnlagenIndex - 1].Empfindlichkeit = 4;
                        dGV_Anlagen["C_Empf", pA_Anlage.AnlagenIndex - 1].Value = C_Empf.Items[3];
                        dGV_Anlagen.Rows[pA_Anlage.AnlagenIndex - 1].Cells[dGV_Anlagen.Columns["C_Empf"].Index].Style.ForeColor = System.Drawing.Color.LightGray;
                    }


                }

                //Messdauer
                //Fehlerabfang...
                if (pA_Anlage.Messdauer < 1 || pA_Anlage.Messdauer > C_Messd.Items.Count)
                {
                    dGV_Anlagen[9, pA_Anlage.AnlagenIndex - 1].ErrorText = LanguageR.ConfigToolText.Fehler9;
                }
                else
                {
                    // The stored duration is one-based into the variant list chosen in Form1_Load.
                    dGV_Anlagen[9, pA_Anlage.AnlagenIndex - 1].Value = s_MessdauerValues.Split(';')[pA_Anlage.Messdauer - 1];
                }
                //Gain
                //Fehlerabfang...
                if (pA_Anlage.Gain < 0 || pA_Anlage.Gain >= C_Gain.Items.Count)
                {
                    dGV_Anlagen[10, pA_Anlage.AnlagenIndex - 1].ErrorText = LanguageR.ConfigToolText.Fehler9;
                }
                else
                {
                    // After the gain value is shown, gain and integration time are editable only
                    // when the sensitivity cell shows the fourth sensitivity entry; otherwise both
                    // are greyed and read-only. This is the same rule lockTable applies after
                    // edits.
                    dGV_Anlagen[10, pA_Anlage.AnlagenIndex - 1].Value = LanguageR.ConfigToolText.s_GainValue.Split(';')[pA_Anlage.Gain];

                    if (dGV_Anlagen[C_Empf.Index, pA_Anlage.AnlagenIndex - 1].Value.ToString() != LanguageR.ConfigToolText.s_SensValues.Split(';')[3])
                    {
                        dGV_Anlagen["C_Gain", pA_Anlage.AnlagenIndex - 1].ReadOnly = true;
                        dGV_Anlagen.Rows[pA_Anlage.AnlagenIndex - 1].Cells[dGV_Anlagen.Columns["C_Gain"].Index].Style.ForeColor = System.Drawing.Color.LightGray;

                        dGV_Anlagen["C_Tint", pA_Anlage.AnlagenIndex - 1].ReadOnly = true;
                        dGV_Anlagen.Rows[pA_Anlage.AnlagenIndex - 1].Cells[dGV_Anlagen.Columns["C_Tint"].Index].Style.ForeColor = System.Drawing.Color.LightGray;
                    }
                    else
                    {
                        dGV_Anlagen["C_Gain", pA_Anlage.AnlagenIndex - 1].ReadOnly = false;
                        dGV_Anlagen.Rows[pA_Anlage.AnlagenIndex - 1].Cells[dGV_Anlagen.Columns["C_Gain"].Index].Style.ForeColor = System.Drawing.SystemColors.WindowText;

                        dGV_Anlagen["C_Tint", pA_Anlage.AnlagenIndex - 1].ReadOnly = false;
                        dGV_Anlagen.Rows[pA_Anlage.AnlagenIndex - 1].Cells[dGV_Anlagen.Columns["C_Tint"].Index].Style.ForeColor = System.Drawing.SystemColors.WindowText;
                    }
                }
            }
            catch
            {
                // The row is left partly filled: cells after the failing one keep whatever they
                // held before.
                set_StatusStripText(LanguageR.ConfigToolText.Fehler3 + pA_Anlage.AnlagenIndex.ToString(), true);
            }
        }

        /// <summary>
        /// Writes every changed profile and reads each one back. With two changed profiles, the
        /// progress bar's Maximum is 3 and it starts at 1, so the two steps reach the end. Error
        /// marks in columns 0–5 of a changed row stop the whole save with a message box. Profiles
        /// written before that point stay written and unflagged; the current and later ones keep
        /// their flag.
        /// </summary>
        private void b_set_Click(object sender, EventArgs e)
        {

            panel2.Enabled = false;

            Cursor = Cursors.WaitCursor;
            int changedCount = 0;
            
            foreach (UVPadAnlage pA_Anlage in _UVPadAnlagen)
            {
                if (pA_Anlage.isChanged)
                {
                    changedCount = changedCount + 1;
                }
            }
            this.tSPB_Load.Visible = true;
            this.tSPB_Load.Style = ProgressBarStyle.Blocks;
            this.tSPB_Load.Maximum = changedCount + 1;
            this.tSPB_Load.Value = 1;

            foreach (UVPadAnlage pA_Anlage in _UVPadAnlagen)
            {
                if (pA_Anlage.isChanged)
                {
                    for (int j = 0; j < 6; j++)
                    {
                        if (dGV_Anlagen[j, pA_Anlage.AnlagenIndex - 1].ErrorText != "")
                        {
                            MessageBox.Show(LanguageR.ConfigToolText.Fehler10, LanguageR.ConfigToolText.s_Error, MessageBoxButtons.OK, MessageBoxIcon.Error);

                            Cursor = Cursors.Default;
                            this.panel2.Enabled = true;
                            set_StatusStripText("");
                            return;
                        }
                    }

                    set_StatusStripText(LanguageR.ConfigToolText.Meldung11 + pA_Anlage.AnlagenIndex.ToString() + "...");

                    // A failed write is only reported; the profile is still read back, so the row
                    // shows what the device actually holds, and its flag is cleared.
                    if (!_UVPadControll.SetHoleAnlage(pA_Anlage))
                    {
                        set_StatusStripText(LanguageR.ConfigToolText.Fehler8, true);
                    }
                    getHoleAnlage(pA_Anlage);
                    tSPB_Load.PerformStep();
                    pA_Anlage.isChanged = false;

                }
            }

            Cursor = Cursors.Default;
            this.panel2.Enabled = true;
            set_StatusStripText("");
            this.tSPB_Load.Visible = false;
            return;
        }


        /// <summary>
        /// Switches the display language. Combo cells are set to DBNull first so no cell holds text
        /// that is missing from the replaced list. Items are then replaced in place by position, so
        /// each new list must have at least as many entries as the loops index. Finally the rows
        /// are refilled from the profile objects when connected, and the tooltips are reset.
        /// </summary>
        public void changeLanguage(bool isEN)
        {
            string[] val;

            //Sprache der Labels und Buttons ändern (rek.)
            foreach (Control cO in this.Controls)
            {
                changeLText(cO);
            }

            //Inhalte der Auswahlzellen zurücksetzen
            for (int j = 0; j < dGV_Anlagen.Columns.Count; j++)
            {

                // Only combo cells are cleared; the name and threshold text cells keep their
                // values.
                if (dGV_Anlagen.Columns[j].CellType == typeof(DataGridViewComboBoxCell))
                {
                    for (int i = 0; i < dGV_Anlagen.Rows.Count; i++)
                    {
                        dGV_Anlagen[j, i].Value = DBNull.Value;
                    }
                }

            }

            //Texte dynamisch ändern: Integrationszeitwerte (TINT)
            val = LanguageR.ConfigToolText.s_TintValues.Split(';');
            C_Tint.HeaderText = (LanguageR.ConfigToolText.s_Itime.Replace("- ", ""));
            C_Tint.ToolTipText = C_Tint.HeaderText;
            for (int i = 0; i < val.Length; i++)
            {
                C_Tint.Items[i] = val[i];
            }

            C_Tint.MaxDropDownItems = val.Length;

            //Emfindlichkeit (EMPFINDL)
            val = LanguageR.ConfigToolText.s_SensValues.Split(';');

            C_Empf.HeaderText = (LanguageR.ConfigToolText.s_Sensitivity);
            C_Empf.ToolTipText = C_Empf.HeaderText;
            for (int i = 0; i < val.Length; i++)
            {
                C_Empf.Items[i] = val[i];
            }

            C_Empf.MaxDropDownItems = val.Length;

            //Wirkfunktion
            C_WF.HeaderText = (LanguageR.ConfigToolText.s_MeasModeWF);
            C_WF.ToolTipText = C_WF.HeaderText;


            C_WF.Items.Clear();
            for (int i = 0; i < _PadInfos.anzahlVorhandeneWirkfunktionen; i++)
            {
                C_WF.Items.Add(_PadInfos.wirkfunktionALLE[i]);
            }
            C_WF.MaxDropDownItems = _PadInfos.anzahlVorhandeneWirkfunktionen;

            //verzögerung
            C_Delay.HeaderText = (LanguageR.ConfigToolText.s_DelayMax);
            C_Delay.ToolTipText = C_Delay.HeaderText;

            //Gain
            val = LanguageR.ConfigToolText.s_GainValue.Split(';');
            C_Gain.HeaderText = (LanguageR.ConfigToolText.s_Gain);
            C_Gain.ToolTipText = C_Gain.HeaderText;

            for (int i = 0; i < val.Length; i++)
            {
                C_Gain.Items[i] = val[i];
            }

            C_Gain.MaxDropDownItems = val.Length;

            //Messd
            val = s_MessdauerValues.Split(';');
            C_Messd.HeaderText = (LanguageR.ConfigToolText.s_RecTime.Replace("- ", ""));
            C_Messd.ToolTipText = C_Messd.HeaderText;

            for (int i = 0; i < val.Length; i++)
            {
                C_Messd.Items[i] = (val[i]);
            }

            C_Messd.MaxDropDownItems = val.Length;
            //Name
            C_Name.HeaderText = (LanguageR.ConfigToolText.s_Name);
            C_Name.ToolTipText = C_Name.HeaderText;
            //Index
            C_Index.HeaderText = (string.Empty);
            C_Index.ToolTipText = C_Index.HeaderText;

            // Without a connection the combo cells stay empty after the reset above.
            if (_UVPadControll.isComConnect)
            {
                foreach (var pA_Anlage in _UVPadAnlagen)
                {
                    int rowIndex = pA_Anlage.AnlagenIndex - 1;

                    dGV_Anlagen[2, rowIndex].Value = LanguageR.ConfigToolText.s_SensValues.Split(';')[pA_Anlage.Empfindlichkeit - 1];

                    dGV_Anlagen[3, rowIndex].Value = (C_Tint.Items[pA_Anlage.Tint]);

                    dGV_Anlagen[4, rowIndex].Value = _PadInfos.wirkfunktionALLE[pA_Anlage.Wirkfunktion - 1];

                    dGV_Anlagen[5, rowIndex].Value = (C_Delay.Items[pA_Anlage.Delay]);

                    dGV_Anlagen[9, rowIndex].Value = s_MessdauerValues.Split(';')[pA_Anlage.Messdauer - 1];

                    dGV_Anlagen[10, rowIndex].Value = LanguageR.ConfigToolText.s_GainValue.Split(';')[pA_Anlage.Gain];
                }
            }
            setTollTip();
        }

        /// <summary>
        /// Walks the control tree recursively but does not descend into buttons, labels or status
        /// labels.
        /// </summary>
        private void changeLText(Control c)
        {
            foreach (Control cO in c.Controls)
            {
                if (cO.GetType() != typeof(Button) && cO.GetType() != typeof(Label) && cO.GetType() != typeof(ToolStripStatusLabel))
                {
                    changeLText(cO);
                }
            }
        }

        /// <summary>
        /// Clicking empty space around the grid removes the cell highlight.
        /// </summary>
        private void panel2_Click(object sender, EventArgs e)
        {
            dGV_Anlagen.ClearSelection();
        }

        private void tableLayoutPanel1_Click(object sender, EventArgs e)
        {
            dGV_Anlagen.ClearSelection();
        }

        /// <summary>
        /// Reapplies the read-only state and grey text for every row from the current cell text.
        /// Gain and integration time are editable only when sensitivity shows the fourth
        /// sensitivity entry. On variants with the extra columns, the second band entry (trigger
        /// mode) unlocks the threshold and locks averaging and sensitivity, and any other band text
        /// does the reverse. Every row's sensitivity cell, and band cell on those variants, must
        /// hold a value.
        /// </summary>
        private void lockTable()
        {
            string unlockText = LanguageR.ConfigToolText.s_SensValues.Split(';')[3];

            for (int i = 0; i < dGV_Anlagen.RowCount; i++)
            {
                if (dGV_Anlagen["C_Empf", i].Value.ToString() != unlockText)
                {

                    dGV_Anlagen["C_Gain", i].ReadOnly = true;
                    dGV_Anlagen.Rows[i].Cells[dGV_Anlagen.Columns["C_Gain"].Index].Style.ForeColor = System.Drawing.Color.LightGray;

                    dGV_Anlagen["C_Tint", i].ReadOnly = true;
                    dGV_Anlagen.Rows[i].Cells[dGV_Anlagen.Columns["C_Tint"].Index].Style.ForeColor = System.Drawing.Color.LightGray;
                }
                else
                {
                    dGV_Anlagen["C_Gain", i].ReadOnly = false;
                    dGV_Anlagen.Rows[i].Cells[dGV_Anlagen.Columns["C_Gain"].Index].Style.ForeColor = System.Drawing.SystemColors.WindowText;

                    dGV_Anlagen["C_Tint", i].ReadOnly = false;
                    dGV_Anlagen.Rows[i].Cells[dGV_Anlagen.Columns["C_Tint"].Index].Style.ForeColor = System.Drawing.SystemColors.WindowText;
                }
            }
            unlockText = LanguageR.ConfigToolText.s_Band_Modus_Value.Split(';')[1];
            if (SGlobals.IS_PAD_3_3 || SGlobals.IS_PAD_3_2_3)
            {
                for (int i = 0; i < dGV_Anlagen.RowCount; i++)
                {
                    if (dGV_Anlagen["C_Band_Modus", i].Value.ToString() != unlockText)
                    {
                        dGV_Anlagen["C_Triggerschwelle", i].ReadOnly = true;
                        dGV_Anlagen.Rows[i].Cells[dGV_Anlagen.Columns["C_Triggerschwelle"].Index].Style.ForeColor = System.Drawing.Color.LightGray;

                        dGV_Anlagen["C_Mittelung", i].ReadOnly = false;
                        dGV_Anlagen.Rows[i].Cells[dGV_Anlagen.Columns["C_Mittelung"].Index].Style.ForeColor = System.Drawing.SystemColors.WindowText;

                        dGV_Anlagen["C_Empf", i].ReadOnly = false;
                        dGV_Anlagen.Rows[i].Cells[dGV_Anlagen.Columns["C_Empf"].Index].Style.ForeColor = System.Drawing.SystemColors.WindowText;
                    }
                    else
                    {

                        dGV_Anlagen["C_Triggerschwelle", i].ReadOnly = false;
                        dGV_Anlagen.Rows[i].Cells[dGV_Anlagen.Columns["C_Triggerschwelle"].Index].Style.ForeColor = System.Drawing.SystemColors.WindowText;

                        dGV_Anlagen["C_Mittelung", i].ReadOnly = true;
                        dGV_Anlagen.Rows[i].Cells[dGV_Anlagen.Columns["C_Mittelung"].Index].Style.ForeColor = System.Drawing.Color.LightGray;

                        dGV_Anlagen["C_Empf", i].ReadOnly = true;
                        dGV_Anlagen.Rows[i].Cells[dGV_Anlagen.Columns["C_Empf"].Index].Style.ForeColor = System.Drawing.Color.LightGray;
                    }
                }
            }
        }

        /// <summary>
        /// A click on a locked cell explains the lock instead of editing: the threshold (column 8)
        /// gives Fehler11, sensitivity (2) Fehler12 and averaging (7) Fehler13. Any other read-only
        /// cell, including the index column and locked gain or integration time cells, gives
        /// Fehler7. Header clicks (row −1) are ignored.
        /// </summary>
        private void dGV_Anlagen_CellClick(object sender, DataGridViewCellEventArgs e)
        {

            if (e.RowIndex < 0)
            {
                return;
            }

            if (dGV_Anlagen.Rows[e.RowIndex].Cells[e.ColumnIndex].ReadOnly == true)
            {
                if (e.ColumnIndex == 8)
                {
                    set_StatusStripText(LanguageR.ConfigToolText.Fehler11, true);
                    return;
                }
                else
            if (e.ColumnIndex == 2)
                {
                    set_StatusStripText(LanguageR.ConfigToolText.Fehler12, true);
                    return;
                }
                else
            if (e.ColumnIndex == 7)
                {
                    set_StatusStripText(LanguageR.ConfigToolText.Fehler13, true);
                    return;
                }

                set_StatusStripText(LanguageR.ConfigToolText.Fehler7, true);
                return;
            }
        }

        private void dGV_Anlagen_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Key characters below 32 or above 122 ('z') are swallowed, so control keys and
            // characters such as '{', '~' or 'ä' (228) never reach the grid.
            if (e.KeyChar < 32 || e.KeyChar > 122)
            {
                e.Handled = true;
            }
        }

        private void dGV_Anlagen_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {

        }

        /// <summary>
        /// Only combo box editors get the key filter attached; the grid reuses its editing controls
        /// between edits, so the filter is removed before it is attached and is held once.
        /// </summary>
        private void dGV_Anlagen_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            if (e.Control.GetType() == typeof(DataGridViewComboBoxEditingControl))
            {
                ((DataGridViewComboBoxEditingControl)e.Control).KeyPress -= new KeyPressEventHandler(dataGridViewTextBox_KeyPress);
                e.Control.KeyPress += new KeyPressEventHandler(dataGridViewTextBox_KeyPress);
            }
        }
        /// <summary>
        /// Same character range as the grid filter, except that Backspace (8) passes, so typed text
        /// in a combo editor can still be corrected.
        /// </summary>
        private void dataGridViewTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar < 32 || e.KeyChar > 122)
            {
                if ((e.KeyChar != Convert.ToChar(Keys.Delete)) && (e.KeyChar != Convert.ToChar(Keys.Back)))
                {
                    e.Handled = true;
                }
            }
        }
    }
}
