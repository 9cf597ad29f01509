/*
 * Shows six numbered rows of device settings in a grid, fills them from the connected device and
 * writes back any row the user edits. Form1_Load creates six UVPadAnlage objects and six grid
 * rows. ConfigTool_Shown then calls LoadAnlagen, which fills the combo columns' item lists from
 * _AnlageSettings and, when _UVPadControll reports a connection, reads each set into its row
 * through getHoleAnlage. CellEndEdit turns each chosen combo text back into a numeric setting on
 * the matching UVPadAnlage and flags it as changed. b_set_Click sends only flagged sets and reads
 * each one back. Status texts go to the status strip and into a rolling log shown as its tooltip.
 */
using System;
using System.Reflection;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Text;

using UVpadViewer2_0.Properties;
using System.Windows.Forms;
using System.IO.Ports;

namespace UVpadViewer2_0
{
    public partial class ConfigTool : Form
    {
        /// <summary>
        /// Set by changeTabSize and cleared by the next dGV_Anlagen_Paint, so header texts and
        /// drop-down widths are measured once after each resize rather than on every repaint.
        /// </summary>
        bool b_resizeDGV;
        /// <summary>
        /// Entry i holds set number i + 1 and belongs to grid row i; the entries stay null until
        /// Form1_Load fills them.
        /// </summary>
        UVPadAnlage[] _UVPadAnlagen = new UVPadAnlage[6]; //uv pad geräte anlagen
        AnlageSettings _AnlageSettings  = new AnlageSettings();
        DeviceInfo _DeviceInfo = new DeviceInfo();
        int i_aktAnlage = 0;
        
        /// <summary>
        /// Device data (name, serial number, list of Wirkfunktion texts) used to label and fill the
        /// grid; set only by the internal constructor.
        /// </summary>
        private PadInfos _PadInfos;
        /// <summary>
        /// Does the device reads and writes for one UVPadAnlage at a time and reports whether the
        /// serial link is up.
        /// </summary>
        private UVPadControll _UVPadControll;

        /// <summary>
        /// Raw reply of the last read; any reply containing "ERROR" leaves the grid row unchanged.
        /// </summary>
        string s_antw = "";
        byte[] aktuelleAntwortB = new byte[500];
        char[] splitChar = new char[] { ':', '\n','\r' };
        /// <summary>
        /// Scratch array used only to count and trim the lines of the status log.
        /// </summary>
        string[] toolTipLines;
        /// <summary>
        /// Status history, one timestamped line per message, shown as the status strip's tooltip
        /// and trimmed to its newest lines.
        /// </summary>
        string s_ToolTipStatusText = "";



        /// <summary>
        /// Leaves _PadInfos and _UVPadControll unset, while Form1_Load and LoadAnlagen both read
        /// them.
        /// </summary>
        public ConfigTool()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Keeps references to the shared device info and controller; this form writes its results
        /// back into them.
        /// </summary>
        internal ConfigTool(PadInfos _padInfos, UVPadControll _uVPadControll)
        {
            InitializeComponent();

            _PadInfos = _padInfos;
            _UVPadControll = _uVPadControll;
        }

        /// <summary>
        /// Runs before Shown, so the six rows exist before LoadAnlagen fills them. Column 0 gets
        /// the numbers 1 to 6. The logo is shown only when the device name contains "UVpad".
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            i_aktAnlage = 1;
            _AnlageSettings.isEnglisch = Settings.Default.b_isEnglish;
            _DeviceInfo.Software = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();

            this.Text = "Config Tool ";

            if (_PadInfos.geraeteName.Contains("UVpad"))
            {
                pictureBox1.Image = global::UVpadViewer2_0.Properties.Resources.logo_Seldalix_Dr_Jalvevan_gr_b;
                pictureBox1.Visible = true;
            }
            else
            {
                pictureBox1.Image = null;
                pictureBox1.Visible = false;
            }

            //UV Pad Anlagen einstellen
            for (int i = 0; i < 6; i++)
            {
                // The 1-based index passed here is what getHoleAnlage, b_set_Click and
                // changeLanguage subtract 1 from to find the row.
                _UVPadAnlagen[i] = new UVPadAnlage(i + 1);
                dGV_Anlagen.Rows.Add();
                dGV_Anlagen[0, i].Value = i + 1;
            }
        }

        /// <summary>
        /// Deferred to Shown because changeTabSize (called at the end of TabelleSetzeb) only works
        /// while the form is visible.
        /// </summary>
        private void ConfigTool_Shown(object sender, EventArgs e)
        {
            LoadAnlagen();
        }

        /// <summary>
        /// Column lists and tooltips are set first because getHoleAnlage checks device values
        /// against the item counts of the columns. Without a connection, the grid keeps empty cells
        /// and only the Fehler4 message is shown.
        /// </summary>
        public void LoadAnlagen()
        {
            TabelleSetzeb();
            setTollTip();
            if (_UVPadControll.isComConnect)
            {
                tableLayoutPanel1.Enabled = false;
                tSSL_SerN.Text = _PadInfos.geraeteName + " [" + _PadInfos.uvpad_Serienummer + "]";
                tSSL_SerN.BackColor = Color.LightGreen;
                tSSL_Comport.Visible = false;
                tSSL_SerN.Visible = true;
                tSPB_Load.Visible = true;
                tSPB_Load.Style = ProgressBarStyle.Blocks;
                // The bar runs from 1 to 6 with step 1; the six PerformStep calls stop at the
                // maximum, so it fills before the loop ends.
                tSPB_Load.Maximum = _UVPadAnlagen.Length;
                tSPB_Load.Value = 1;

                //alle anlagen holen
                foreach (var UVAnlage in _UVPadAnlagen)
                {
                    getHoleAnlage(UVAnlage);

                    tSPB_Load.PerformStep();
                }
                tSPB_Load.Visible = false;
                splitContainer2.Panel2.Enabled = true;
                set_StatusStripText(_AnlageSettings.Mesldung2,false);

                // Passes on the DeviceInfo whose Software field Form1_Load filled from the
                // assembly version.
                _AnlageSettings._DeviceInfo = _DeviceInfo;
                b_set.Enabled = true;
                tableLayoutPanel1.Enabled = true;
            }
            else
            {
                set_StatusStripText(_AnlageSettings.Fehler4,false);
            }
        }

        /// <summary>
        /// Row and header heights follow the window height; changeTabSize does nothing while the
        /// form is hidden.
        /// </summary>
        private void Form1_Resize(object sender, EventArgs e)
        {
            changeTabSize();
        }

        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {

        }

       //Tabelle
       private void setTollTip()
        {
            dGV_Anlagen.Columns["C_Name"].ToolTipText = _AnlageSettings.Tip0;
            dGV_Anlagen.Columns["C_Empf"].ToolTipText = _AnlageSettings.Tip1;
            dGV_Anlagen.Columns["C_Tint"].ToolTipText = _AnlageSettings.Tip2;
            dGV_Anlagen.Columns["C_WF"].ToolTipText = _AnlageSettings.Tip3;
            dGV_Anlagen.Columns["C_Delay"].ToolTipText = _AnlageSettings.Tip4;
            dGV_Anlagen.Columns["C_Messd"].ToolTipText = _AnlageSettings.Tip5;
            dGV_Anlagen.Columns["C_Gain"].ToolTipText = _AnlageSettings.Tip6;
        }

       /// <summary>
       /// Each array from _AnlageSettings holds the column header at index 0 and the list items
       /// from index 1 on. C_WF is cleared before it is refilled, while the other combo columns
       /// receive their items by Add.
       /// </summary>
       public void TabelleSetzeb()
        {
            string[] tintarray = _AnlageSettings.TInt;

            C_Tint.HeaderText = tintarray[0];
            C_Tint.ToolTipText = C_Tint.HeaderText;

            // Tint texts of 5 to 7 characters are padded on the left to 8 characters: "12345" gets
            // three spaces, a 7-character text one space. Other lengths go in unchanged and null
            // becomes "". The padded strings are the item values, so later IndexOf look-ups match
            // these padded texts.
            for (int i = 1; i < tintarray.Length; i++)
            {
                if (tintarray[i].Length==5)
                {
                    C_Tint.Items.Add("   " + tintarray[i]);
                }
                else if (tintarray[i].Length == 6)
                {
                    C_Tint.Items.Add("  " + tintarray[i]);
                }
                else if (tintarray[i].Length == 7) 
                {
                    C_Tint.Items.Add(" " + tintarray[i]);
                }
                else
                {
                    C_Tint.Items.Add(tintarray[i] ?? "");
                }
                
            }
            // The array length counts the header slot as well, so this is one more than the number
            // of items.
            C_Tint.MaxDropDownItems = tintarray.Length; //max anzahlvon enträgen die ausgeklappt dargestellt werden

            string[] empfArry = _AnlageSettings.Empfindlichkeit;

            C_Empf.HeaderText = empfArry[0];
            C_Empf.ToolTipText = C_Empf.HeaderText;

            for (int i = 1; i < empfArry.Length; i++)
            {
                C_Empf.Items.Add(empfArry[i]);
            }

            C_Empf.MaxDropDownItems = empfArry.Length; //max anzahlvon enträgen die ausgeklappt dargestellt werden max anzahl der items

            C_WF.HeaderText = _AnlageSettings.Wirkfunktion;
            C_WF.ToolTipText = C_WF.HeaderText;

            C_WF.Items.Clear();
            // Only the first anzahlVorhandeneWirkfunktionen texts of the device are offered; the
            // device stores the choice 1-based, so item k - 1 stands for value k.
            for (int i = 0; i < _PadInfos.anzahlVorhandeneWirkfunktionen; i++)
            {
                C_WF.Items.Add(_PadInfos.wirkfunktionALLE[i]);
            }

            C_WF.MaxDropDownItems = _PadInfos.anzahlVorhandeneWirkfunktionen;

            string[] delayArry = _AnlageSettings.DelayMax;

            C_Delay.HeaderText = delayArry[0];
            C_Delay.ToolTipText = C_Delay.HeaderText;

            // delayArry[1] is the number of steps and delayArry[2] the step size. Values run from
            // 0 to count × step, giving count + 1 items. For example "10" and "5" give 0, 5, …,
            // 50, which is 11 items. Each number is padded to width 4 before " s" ("   0 s", "  50
            // s"), and the item index equals the Delay value stored on the device.
            for (int i = 0; i <= Convert.ToInt32(delayArry[1]) * Convert.ToInt32(delayArry[2]); i = i + Convert.ToInt32(delayArry[2]))
            {
                if (i < 10)
                {
                    C_Delay.Items.Add("   " + (i).ToString() + " s");
                }
                else if (i < 100)
                {
                    C_Delay.Items.Add("  " + (i).ToString() + " s");
                }
                else if (i < 1000)
                {
                    C_Delay.Items.Add(" " + (i).ToString() + " s");
                }
                else
                {
                    C_Delay.Items.Add((i).ToString() + " s");
                }
            }

            // Gain items start at array index 1, so device gain g is shown as Gain[g + 1], which
            // is combo item g.
            string[] gainArry = _AnlageSettings.Gain;

            C_Gain.HeaderText = gainArry[0];
            C_Gain.ToolTipText = C_Gain.HeaderText;

            for (int i = 1; i < gainArry.Length; i++)
            {
                C_Gain.Items.Add(gainArry[i]);
            }

            C_Gain.MaxDropDownItems = gainArry.Length; //mehr als 3 kommt hinter den Anzeige

            // Messdauer follows the Empfindlichkeit pattern: device value k is shown as
            // Messdauer[k], which is combo item k - 1.
            string[] messArry = _AnlageSettings.Messdauer;

            C_Messd.HeaderText = messArry[0];
            C_Messd.ToolTipText = C_Messd.HeaderText;

            for (int i = 1; i < messArry.Length; i++)
            {
                C_Messd.Items.Add(messArry[i]);
            }

            C_Messd.MaxDropDownItems = messArry.Length;

            C_Name.HeaderText = _AnlageSettings.Name;
            C_Name.ToolTipText = C_Name.HeaderText;
            
            C_Index.HeaderText = _AnlageSettings.Anlage;
            C_Index.ToolTipText = C_Index.HeaderText;

            changeTabSize();
        }

        /// <summary>
        /// Shares the usable grid height among the six rows plus the header, keeping 2 % as a
        /// margin. Example: height 400 gives (400 − 8) / 7 = 56 per row and a header of 56 + 8 =
        /// 64. Values are clamped to 30..60 pixels.
        /// </summary>
        private void changeTabSize()
        {
            if (this.Visible ==  true)
            {
                int rowCount = 0;
                int sizeY = 0;

              sizeY = (dGV_Anlagen.Size.Height - (int) (dGV_Anlagen.Size.Height*0.02)) / (dGV_Anlagen.Rows.Count + 1);
                
                if (sizeY < 30 ) 
                {
                    sizeY = 30;
                }
                if (sizeY > 60)
                {
                    sizeY = 60;
                }

                dGV_Anlagen.RowTemplate.Resizable = DataGridViewTriState.True;
                rowCount = 0;
                foreach (DataGridViewRow row in dGV_Anlagen.Rows)
                {
                    row.MinimumHeight = sizeY;
                    row.Height = sizeY;
                    rowCount++;
                }

                dGV_Anlagen.ColumnHeadersHeight = sizeY + (int)(dGV_Anlagen.Size.Height * 0.02);
               
                // Tells the next Paint to remeasure headers against the new column widths.
                b_resizeDGV = true;
            }
            
        }

        /// <summary>
        /// Runs its measuring only once per resize. If the C_Index header text is wider than its
        /// column, header wrapping is switched off, the four long-name columns get variant 0 of
        /// their names and the rest is skipped. Otherwise wrapping is on, and each of those columns
        /// chooses variant 0 when the first word of variant 0 fits its width and variant 1 when it
        /// does not. An exact tie keeps the current header.
        /// </summary>
        private void dGV_Anlagen_Paint(object sender, PaintEventArgs e)
        {
           //C_Index
            if (b_resizeDGV)
            {
                SizeF sf;
                sf = e.Graphics.MeasureString(_AnlageSettings.Anlage, dGV_Anlagen.Font);
                if (sf.Width < C_Index.Width)
                {
                    dGV_Anlagen.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.True;
                }
                else if (sf.Width > C_Index.Width)
                {
                    dGV_Anlagen.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.False;

                    C_Tint.HeaderText = _AnlageSettings.Name_TInt[0];
                    C_Empf.HeaderText = _AnlageSettings.Name_Empf[0];
                    C_Messd.HeaderText = _AnlageSettings.Name_Messdauer[0];
                    C_Delay.HeaderText = _AnlageSettings.Name_DelayMax[0];

                
                    b_resizeDGV = false;
                    // This early exit also clears the flag, so the drop-down widths are not
                    // adjusted on this pass.
                    return;
                }

                //C_Tint
                sf = e.Graphics.MeasureString(_AnlageSettings.Name_TInt[0].Split(' ')[0], dGV_Anlagen.Font);
                if (sf.Width < C_Tint.Width)
                {
                    C_Tint.HeaderText = _AnlageSettings.Name_TInt[0];
                }
                else if (sf.Width > C_Tint.Width)
                {
                    C_Tint.HeaderText = _AnlageSettings.Name_TInt[1];
                }

                //C_Empf
                sf = e.Graphics.MeasureString(_AnlageSettings.Name_Empf[0].Split(' ')[0], dGV_Anlagen.Font);
                if (sf.Width < C_Empf.Width)
                {
                    C_Empf.HeaderText = _AnlageSettings.Name_Empf[0];
                }
                else if (sf.Width > C_Empf.Width)
                {
                    C_Empf.HeaderText = _AnlageSettings.Name_Empf[1];
                }

                //C_Messd
                sf = e.Graphics.MeasureString(_AnlageSettings.Name_Messdauer[0].Split(' ')[0], dGV_Anlagen.Font);
                if (sf.Width < C_Messd.Width)
                {
                    C_Messd.HeaderText = _AnlageSettings.Name_Messdauer[0];
                }
                else if (sf.Width > C_Messd.Width)
                {
                    C_Messd.HeaderText = _AnlageSettings.Name_Messdauer[1];
                }

                //C_Delay
                sf = e.Graphics.MeasureString(_AnlageSettings.Name_DelayMax[0].Split(' ')[0], dGV_Anlagen.Font);
                if (sf.Width < C_Delay.Width)
                {
                    C_Delay.HeaderText = _AnlageSettings.Name_DelayMax[0];
                }
                else if (sf.Width > C_Delay.Width)
                {
                    C_Delay.HeaderText = _AnlageSettings.Name_DelayMax[1];
                }

                // A monospace font at the grid's font size is used so that one padded sample item
                // stands for the width of its whole list. Drop-down widths are only ever
                // increased, never narrowed. C_Empf is measured on its second item, the other
                // columns on their first.
                Font font = new Font(FontFamily.GenericMonospace, dGV_Anlagen.Font.Size);
                //C_Empf DropDownWidth
                sf = e.Graphics.MeasureString(C_Empf.Items[1].ToString(), font);
                if (C_Empf.DropDownWidth < (int)sf.Width)
                {
                    C_Empf.DropDownWidth = (int)sf.Width;
                }

                //C_Tint DropDownWidth
                sf = e.Graphics.MeasureString(C_Tint.Items[0].ToString(), font);
                if (C_Tint.DropDownWidth < (int)sf.Width)
                {
                    C_Tint.DropDownWidth = (int)sf.Width;
                }

                //C_WF DropDownWidth
                if (C_WF.Items.Count > 0)
                {
                    sf = e.Graphics.MeasureString(C_WF.Items[0].ToString(), font);
                    if (C_WF.DropDownWidth < (int)sf.Width)
                    {
                        C_WF.DropDownWidth = (int)sf.Width;
                    }
                }

                //C_Delay DropDownWidth
                sf = e.Graphics.MeasureString(C_Delay.Items[0].ToString(),font);
                if (C_Delay.DropDownWidth < (int)sf.Width)
                {
                    C_Delay.DropDownWidth = (int)sf.Width;
                }

                //C_Messd DropDownWidth
                sf = e.Graphics.MeasureString(C_Messd.Items[0].ToString(), font);
                if (C_Messd.DropDownWidth < (int)sf.Width)
                {
                    C_Messd.DropDownWidth = (int)sf.Width;
                }

                //C_Gain DropDownWidth
                sf = e.Graphics.MeasureString(C_Gain.Items[0].ToString(), font);
                if (C_Gain.DropDownWidth < (int)sf.Width)
                {
                    C_Gain.DropDownWidth = (int)sf.Width;
                }
                // The font is created on each measuring pass, so it is disposed here.
                font.Dispose();


                b_resizeDGV = false;
            }
        }

        /// <summary>
        /// Marks the edited row for sending and clears the edited cell's error mark. The chosen
        /// text is then converted with a fixed offset per column. Empfindlichkeit, Wirkfunktion and
        /// Messdauer are 1-based (list index + 1), while Tint, Delay and Gain are the raw list
        /// index. For example, the second Empf item stores 2, and the second Delay item stores 1.
        /// </summary>
        private void dGV_Anlagen_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 ) return;
            _UVPadAnlagen[e.RowIndex].isChanged = true;
            dGV_Anlagen[e.ColumnIndex, e.RowIndex].ErrorText ="";

            try
            {
                switch (e.ColumnIndex)
                {
                    case 1:
                        // An empty name cell is stored as a single space.
                        if (dGV_Anlagen[1, e.RowIndex].Value == null)
                        {
                            _UVPadAnlagen[e.RowIndex].Name =" ";
                        }
                        else
                        {
                            _UVPadAnlagen[e.RowIndex].Name = dGV_Anlagen[1, e.RowIndex].Value.ToString();
                        }
                        break;
                    case 2:  // Empfindlichkeit 10,100,1000
                        _UVPadAnlagen[e.RowIndex].Empfindlichkeit = C_Empf.Items.IndexOf(dGV_Anlagen[2, e.RowIndex].Value) + 1;
                        break;
                    case 3:
                        _UVPadAnlagen[e.RowIndex].Tint = C_Tint.Items.IndexOf(dGV_Anlagen[3, e.RowIndex].Value);
                        // Tint above 2 together with Gain 0 is not allowed. Editing Tint into that
                        // case sets Tint back to 2 and shows Fehler2; the Gain branch below
                        // instead raises Gain to 1.
                        if (_UVPadAnlagen[e.RowIndex].Tint > 2 && _UVPadAnlagen[e.RowIndex].Gain == 0)
                        {
                            _UVPadAnlagen[e.RowIndex].Tint = 2;
                            dGV_Anlagen[3, e.RowIndex].Value = C_Tint.Items[2];
                            set_StatusStripText(_AnlageSettings.Fehler2, true);
                        }
                        break;
                    case 4:
                        _UVPadAnlagen[e.RowIndex].Wirkfunktion = C_WF.Items.IndexOf(dGV_Anlagen[4, e.RowIndex].Value)+1;
                        break;
                    case 5:
                        _UVPadAnlagen[e.RowIndex].Delay = C_Delay.Items.IndexOf(dGV_Anlagen[5, e.RowIndex].Value);
                        break;
                    case 6:
                        _UVPadAnlagen[e.RowIndex].Messdauer = C_Messd.Items.IndexOf(dGV_Anlagen[6, e.RowIndex].Value)+1;
                        break;
                    case 7:
                        _UVPadAnlagen[e.RowIndex].Gain = C_Gain.Items.IndexOf(dGV_Anlagen[7, e.RowIndex].Value) ;
                        if (_UVPadAnlagen[e.RowIndex].Tint > 2 && _UVPadAnlagen[e.RowIndex].Gain == 0)
                        {
                            _UVPadAnlagen[e.RowIndex].Gain = 1;
                            dGV_Anlagen[7, e.RowIndex].Value = C_Gain.Items[1];
                            set_StatusStripText(_AnlageSettings.Fehler2, true);
                        }

                        break;
                }
            }
            catch
            {
            }
            // Runs even after a swallowed exception, so the Gain and Tint locks always follow the
            // current Empfindlichkeit cell.
            lockTable();

        }

       
        //Status   
        private void set_StatusStripText(string text,bool isError)
        {
            timerFehler.Stop();
            if (isError == true)
            {
                tSSL_Wait.BackColor = Color.LightPink;
            }
            else
            {
                tSSL_Wait.BackColor = SystemColors.Control;
            }

            tSSL_Wait.Text = text;
            timerFehler.Start();



            //Log
            s_ToolTipStatusText = s_ToolTipStatusText + System.DateTime.Now.ToString() + ": " + text + Environment.NewLine;  //2019.02.19 11:19:24
            toolTipStatus.SetToolTip(statusStrip1, s_ToolTipStatusText);

            // The log always ends in a newline, so splitting gives one trailing empty part. Twenty
            // entries therefore give 21 parts, which triggers the trim.
            toolTipLines = s_ToolTipStatusText.Split(new string[] { "\r\n" }, StringSplitOptions.None);

            // Zeile raus wenn mehr als 20 
            if (toolTipLines.Length > 20)
            {
                s_ToolTipStatusText = "";
                // Keeps parts 1 to Length − 2, dropping the oldest entry and the empty tail. For
                // example, 21 parts leave entries 2 to 20, which is 19 lines.
                for (int i = 1; i < toolTipLines.Length - 1; i++)
                {
                    s_ToolTipStatusText = s_ToolTipStatusText + toolTipLines[i] + Environment.NewLine;
                }

            }

        }

        /// <summary>
        /// Progress messages stay until they are replaced because the clearing timer is stopped.
        /// DoEvents lets the label repaint while the caller is still inside a long loop on the UI
        /// thread. An empty text clears the label without writing to the log.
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

            //Log
            s_ToolTipStatusText = s_ToolTipStatusText + System.DateTime.Now.ToString() + ": " + text + Environment.NewLine;  //2019.02.19 11:19:24
            toolTipStatus.SetToolTip(statusStrip1, s_ToolTipStatusText);

            toolTipLines = s_ToolTipStatusText.Split(new string[] { "\r\n" }, StringSplitOptions.None);

            // Zeile raus wenn mehr als 20 
            if (toolTipLines.Length > 20)
            {
                s_ToolTipStatusText = "";
                for (int i = 1; i < toolTipLines.Length - 1; i++)
                {
                    s_ToolTipStatusText = s_ToolTipStatusText + toolTipLines[i] + Environment.NewLine;
                }

            }

        }

        /// <summary>
        /// Fires 5 seconds after the timed overload last started the timer and empties the label.
        /// </summary>
        private void timerFehler_Tick(object sender, EventArgs e)
        {
            tSSL_Wait.BackColor = SystemColors.Control;
            tSSL_Wait.Text = "";
            timerFehler.Stop();
        }

      
        //Comm

        //serial Controll
        private void getHoleAnlage(UVPadAnlage pA_Anlage)
        {
            set_StatusStripText(_AnlageSettings.Meldung1 + pA_Anlage.AnlagenIndex + "...");
       
            s_antw = _UVPadControll.getHoleAnlage(pA_Anlage);

            if (s_antw.Contains("ERROR"))
            {
                return;
            }

            i_aktAnlage = pA_Anlage.AnlagenIndex;
            try
            {
                dGV_Anlagen[1, pA_Anlage.AnlagenIndex - 1].Value = pA_Anlage.Name;

                // Device value k shows Empfindlichkeit[k]; 0 and values above the item count are
                // out of range.
                if (pA_Anlage.Empfindlichkeit < 1 || pA_Anlage.Empfindlichkeit > C_Empf.Items.Count)
                    dGV_Anlagen[2, pA_Anlage.AnlagenIndex - 1].ErrorText = _AnlageSettings.Fehler9;
                else
                    dGV_Anlagen[2, pA_Anlage.AnlagenIndex - 1].Value = _AnlageSettings.Empfindlichkeit[pA_Anlage.Empfindlichkeit];

                if (pA_Anlage.Tint < 0 || pA_Anlage.Tint >= C_Tint.Items.Count)
                    dGV_Anlagen[3, pA_Anlage.AnlagenIndex - 1].ErrorText = _AnlageSettings.Fehler9;
                else
                    dGV_Anlagen[3, pA_Anlage.AnlagenIndex - 1].Value = C_Tint.Items[pA_Anlage.Tint];

                if (pA_Anlage.Wirkfunktion < 1 || pA_Anlage.Wirkfunktion > C_WF.Items.Count)
                    dGV_Anlagen[4, pA_Anlage.AnlagenIndex - 1].ErrorText = _AnlageSettings.Fehler9;
                else
                    dGV_Anlagen[4, pA_Anlage.AnlagenIndex - 1].Value = _PadInfos.wirkfunktionALLE[pA_Anlage.Wirkfunktion - 1];

                if (pA_Anlage.Delay < 0 || pA_Anlage.Delay >= C_Delay.Items.Count)
                    dGV_Anlagen[5, pA_Anlage.AnlagenIndex - 1].ErrorText = _AnlageSettings.Fehler9;
                else
                    dGV_Anlagen[5, pA_Anlage.AnlagenIndex - 1].Value = C_Delay.Items[pA_Anlage.Delay];

                if (pA_Anlage.Messdauer < 1 || pA_Anlage.Messdauer > C_Messd.Items.Count)
                    dGV_Anlagen[6, pA_Anlage.AnlagenIndex - 1].ErrorText = _AnlageSettings.Fehler9;
                else
                    dGV_Anlagen[6, pA_Anlage.AnlagenIndex - 1].Value = _AnlageSettings.Messdauer[pA_Anlage.Messdauer];

                if (pA_Anlage.Gain < 0 || pA_Anlage.Gain >= C_Gain.Items.Count)
                    dGV_Anlagen[7, pA_Anlage.AnlagenIndex - 1].ErrorText = _AnlageSettings.Fehler9;
                else
                { 
                    // Gain g maps to Gain[g + 1] because index 0 of that array is the header.
                    dGV_Anlagen[7, pA_Anlage.AnlagenIndex - 1].Value = _AnlageSettings.Gain[pA_Anlage.Gain+1];

                    //tintdarf nicht geändert werden
                    if (dGV_Anlagen["C_Empf", pA_Anlage.AnlagenIndex - 1].Value.ToString() != _AnlageSettings.Empfindlichkeit[4])
                    {
                        dGV_Anlagen["C_Gain", pA_Anlage.AnlagenIndex - 1].ReadOnly = true;
                        dGV_Anlagen.Rows[pA_Anlage.AnlagenIndex - 1].Cells[dGV_Anlagen.Columns["C_Gain"].Index].Style.ForeColor = Color.LightGray;

                        dGV_Anlagen["C_Tint", pA_Anlage.AnlagenIndex - 1].ReadOnly = true;
                        dGV_Anlagen.Rows[pA_Anlage.AnlagenIndex - 1].Cells[dGV_Anlagen.Columns["C_Tint"].Index].Style.ForeColor = Color.LightGray;
                    }
                    else
                    {
                        dGV_Anlagen["C_Gain", pA_Anlage.AnlagenIndex - 1].ReadOnly = false;
                        dGV_Anlagen.Rows[pA_Anlage.AnlagenIndex - 1].Cells[dGV_Anlagen.Columns["C_Gain"].Index].Style.ForeColor = SystemColors.WindowText;

                        dGV_Anlagen["C_Tint", pA_Anlage.AnlagenIndex - 1].ReadOnly = false;
                        dGV_Anlagen.Rows[pA_Anlage.AnlagenIndex - 1].Cells[dGV_Anlagen.Columns["C_Tint"].Index].Style.ForeColor = SystemColors.WindowText;
                    }
                }
            }
            catch
            {
                set_StatusStripText(_AnlageSettings.Fehler3 + pA_Anlage.AnlagenIndex,true);
            }

        }

        /// <summary>
        /// Sends every changed set and then reads it back, so the row shows what the device
        /// actually holds. panel2 is disabled while this runs. The progress bar gets one extra
        /// step: it starts at 1 and has a maximum of count + 1.
        /// </summary>
        private void b_set_Click(object sender, EventArgs e)
        {
            panel2.Enabled = false;
            this.Cursor = Cursors.WaitCursor;

            int count = 0;
            //wievielöe änderungen
            foreach (var UVAnlage in _UVPadAnlagen)
            {
                if (UVAnlage.isChanged == true)
                {
                    count++;
                }
            }

            tSPB_Load.Visible = true;
            tSPB_Load.Style = ProgressBarStyle.Blocks;
            tSPB_Load.Maximum = count + 1;
            tSPB_Load.Value = 1;

            foreach (var UVAnlage in _UVPadAnlagen)
            {
                if (UVAnlage.isChanged == true)
                {
                    // Checks columns 0 to 6 of the row for error marks. The first mark found
                    // aborts the whole run, and sets sent before it remain sent and unflagged.
                    for (int i = 0; i < 7; i++)
                    {
                        if (dGV_Anlagen[i, UVAnlage.AnlagenIndex - 1].ErrorText != "")
                        {
                            MessageBox.Show(_AnlageSettings.Fehler10, _AnlageSettings.Fehler, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            this.Cursor = Cursors.Default;

                            panel2.Enabled = true;
                            set_StatusStripText("");
                            return;
                        }
                    }

                    set_StatusStripText(_AnlageSettings.Meldung11 + UVAnlage.AnlagenIndex + "...");

                    // A failed write only raises Fehler8; the read-back still follows and the flag
                    // is still cleared, so the row then shows the device's unchanged values.
                    if (!_UVPadControll.SetHoleAnlage(UVAnlage))
                    {
                        set_StatusStripText(_AnlageSettings.Fehler8, true);
                    }

                    getHoleAnlage(UVAnlage);

                    tSPB_Load.PerformStep();
                    UVAnlage.isChanged = false;
                }
            }

            this.Cursor = Cursors.Default;
            panel2.Enabled = true;

            set_StatusStripText("");
            tSPB_Load.Visible = false;
        }

       
        //Lauguage
        public void changeLanguage(bool isEN)
        {
            foreach (Control c in this.Controls )
            {
                changeLText(c);
            }
            _AnlageSettings.isEnglisch = isEN;

            for (int i = 0; i< dGV_Anlagen.Columns.Count;i++)
            {
                if (dGV_Anlagen.Columns[i].CellType == typeof(DataGridViewComboBoxCell))
                {
                   for (int j = 0;j<dGV_Anlagen.Rows.Count;j++)
                    {
                        // DBNull is used as the empty value for these combo cells.
                        dGV_Anlagen[i, j].Value = DBNull.Value;
                    }
                }
            }

            #region wieder neu
            //texte neu schreiben

            string[] tintarray = _AnlageSettings.TInt;

            C_Tint.HeaderText = tintarray[0];
            C_Tint.ToolTipText = C_Tint.HeaderText;

            // Item i receives array entry i + 1. This keeps item positions, which the stored index
            // values depend on, and assumes the new arrays are as long as the old ones.
            for (int i = 0; i < tintarray.Length-1; i++)
            {
                C_Tint.Items[i]= tintarray[i + 1];
            }
            C_Tint.MaxDropDownItems = tintarray.Length; //max anzahlvon enträgen die ausgeklappt dargestellt werden

            string[] empfArry = _AnlageSettings.Empfindlichkeit;

            C_Empf.HeaderText = empfArry[0];
            C_Empf.ToolTipText = C_Empf.HeaderText;

            for (int i = 0; i < empfArry.Length-1; i++)
            {
                C_Empf.Items[i]= empfArry[i+1];
            }
            C_Empf.MaxDropDownItems = empfArry.Length; //max anzahlvon enträgen die ausgeklappt dargestellt werden max anzahl der items

            C_WF.HeaderText = _AnlageSettings.Wirkfunktion;
            C_WF.ToolTipText = C_WF.HeaderText;
            C_WF.Items.Clear();
            for (int i = 0; i < _PadInfos.anzahlVorhandeneWirkfunktionen; i++)
            {
                C_WF.Items.Add(_PadInfos.wirkfunktionALLE[i]);
            }
            C_WF.MaxDropDownItems = _PadInfos.anzahlVorhandeneWirkfunktionen;

            string[] delayArry = _AnlageSettings.DelayMax;

            C_Delay.HeaderText = delayArry[0];
            C_Delay.ToolTipText = C_Delay.HeaderText;

            string[] gainArry = _AnlageSettings.Gain;

            C_Gain.HeaderText = gainArry[0];
            C_Gain.ToolTipText = C_Gain.HeaderText;

            for (int i = 0; i < gainArry.Length-1; i++)
            {
                C_Gain.Items[i]= gainArry[i + 1];
            }

            C_Gain.MaxDropDownItems = gainArry.Length; //mehr als 3 kommt hinter den Anzeige

            string[] messArry = _AnlageSettings.Messdauer;

            C_Messd.HeaderText = messArry[0];
            C_Messd.ToolTipText = C_Messd.HeaderText;

            for (int i = 0; i < messArry.Length-1; i++)
            {
                C_Messd.Items[i]= messArry[i + 1];
            }

            C_Messd.MaxDropDownItems = messArry.Length;

            C_Name.HeaderText = _AnlageSettings.Name;
            C_Name.ToolTipText = C_Name.HeaderText;
            
            C_Index.HeaderText = _AnlageSettings.Anlage;
            C_Index.ToolTipText = C_Index.HeaderText;

            #endregion

            //berechne werte neu
            if ( _UVPadControll.isComConnect == true)
            {
                foreach (var UVAnlage in _UVPadAnlagen)
                {
                    int rowIndex = UVAnlage.AnlagenIndex - 1;
                    dGV_Anlagen[2, rowIndex].Value = _AnlageSettings.Empfindlichkeit[UVAnlage.Empfindlichkeit];
                    dGV_Anlagen[3, rowIndex].Value = C_Tint.Items[UVAnlage.Tint];
                    dGV_Anlagen[4, rowIndex].Value = _PadInfos.wirkfunktionALLE[UVAnlage.Wirkfunktion - 1];
                    dGV_Anlagen[5, rowIndex].Value = C_Delay.Items[UVAnlage.Delay];
                    dGV_Anlagen[6, rowIndex].Value = _AnlageSettings.Messdauer[UVAnlage.Messdauer];
                    dGV_Anlagen[7, rowIndex].Value = _AnlageSettings.Gain[UVAnlage.Gain + 1];
                }
            }

            setTollTip();
        }

        /// <summary>
        /// Walks the control tree. Matching controls are translated, and every other control is
        /// searched for children. Assigning a text to TextchangeLanguageF and reading it back
        /// yields the translation, and "?ERRORTEXT?" leaves the text unchanged.
        /// </summary>
        private void changeLText(Control c)
        {
            foreach (Control childControl in c.Controls)
            {
                if (childControl.GetType() == typeof(Button) || childControl.GetType() == typeof(Label) || childControl.GetType() == typeof(ToolStripStatusLabel))
                {
                    _AnlageSettings.TextchangeLanguageF = childControl.Text;
                    if (_AnlageSettings.TextchangeLanguageF != "?ERRORTEXT?") { childControl.Text = _AnlageSettings.TextchangeLanguageF; }
                }
                else
                {
                    changeLText(childControl);
                }

            }
        }

        /// <summary>
        /// Clicking the empty area around the grid removes the grid's selection.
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
        /// Applies the rule from getHoleAnlage to every row: Gain and Tint may be edited only while
        /// the Empfindlichkeit cell shows Empfindlichkeit[4]. Locked cells are read-only and drawn
        /// light grey.
        /// </summary>
        private void lockTable()
        {
            string empfFest = _AnlageSettings.Empfindlichkeit[4];

            for (int i = 0; i < dGV_Anlagen.RowCount; i++)
            {
                if (dGV_Anlagen["C_Empf", i].Value.ToString() != empfFest)
                {
                    dGV_Anlagen["C_Gain", i].ReadOnly = true;
                    dGV_Anlagen.Rows[i].Cells[dGV_Anlagen.Columns["C_Gain"].Index].Style.ForeColor = Color.LightGray;

                    dGV_Anlagen["C_Tint", i].ReadOnly = true;
                    dGV_Anlagen.Rows[i].Cells[dGV_Anlagen.Columns["C_Tint"].Index].Style.ForeColor = Color.LightGray;
                }
                else
                {
                    dGV_Anlagen["C_Gain", i].ReadOnly = false;
                    dGV_Anlagen.Rows[i].Cells[dGV_Anlagen.Columns["C_Gain"].Index].Style.ForeColor = SystemColors.WindowText;

                    dGV_Anlagen["C_Tint", i].ReadOnly = false;
                    dGV_Anlagen.Rows[i].Cells[dGV_Anlagen.Columns["C_Tint"].Index].Style.ForeColor = SystemColors.WindowText;
                }
            }

        }

        /// <summary>
        /// Clicks on header cells (row −1) are ignored. A click on any read-only cell, including
        /// the index column and locked Gain or Tint cells, shows Fehler7 as an error.
        /// </summary>
        private void dGV_Anlagen_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0) return;

            if (dGV_Anlagen.Rows[e.RowIndex].Cells[e.ColumnIndex].ReadOnly)
            {
                set_StatusStripText(_AnlageSettings.Fehler7, true);
            }
        }
    }
}
