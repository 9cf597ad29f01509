namespace UVViewer2_2
{
    partial class ConfigTool
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigTool));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle12 = new System.Windows.Forms.DataGridViewCellStyle();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.b_set = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.dGV_Anlagen = new System.Windows.Forms.DataGridView();
            this.C_Index = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.C_Name = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.C_Empf = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.C_Tint = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.C_WF = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.C_Delay = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.C_Band_Modus = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.C_Mittelung = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.C_Triggerschwelle = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.C_Messd = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.C_Gain = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.panel2 = new System.Windows.Forms.Panel();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.tSSL_Wait = new System.Windows.Forms.ToolStripStatusLabel();
            this.tSSL_SerN = new System.Windows.Forms.ToolStripStatusLabel();
            this.tSSL_Comport = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.tSPB_Load = new System.Windows.Forms.ToolStripProgressBar();
            this.mSerialPortControl = new System.IO.Ports.SerialPort(this.components);
            this.timerFehler = new System.Windows.Forms.Timer(this.components);
            this.cMS_Tint = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cMS_MessgInfo = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolTipStatus = new System.Windows.Forms.ToolTip(this.components);
            this.bW_ConnectandTest = new System.ComponentModel.BackgroundWorker();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dGV_Anlagen)).BeginInit();
            this.panel2.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer2
            // 
            resources.ApplyResources(this.splitContainer2, "splitContainer2");
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.tableLayoutPanel1);
            this.splitContainer2.Panel1.Controls.Add(this.pictureBox1);
            resources.ApplyResources(this.splitContainer2.Panel1, "splitContainer2.Panel1");
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.BackColor = System.Drawing.SystemColors.Window;
            this.splitContainer2.Panel2.Controls.Add(this.panel1);
            resources.ApplyResources(this.splitContainer2.Panel2, "splitContainer2.Panel2");
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.b_set, 0, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Click += new System.EventHandler(this.tableLayoutPanel1_Click);
            // 
            // b_set
            // 
            resources.ApplyResources(this.b_set, "b_set");
            this.b_set.FlatAppearance.BorderColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.b_set.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.ActiveCaption;
            this.b_set.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.b_set.Name = "b_set";
            this.b_set.Tag = "";
            this.b_set.UseVisualStyleBackColor = true;
            this.b_set.Click += new System.EventHandler(this.b_set_Click);
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.InactiveBorder;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.dGV_Anlagen);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // dGV_Anlagen
            // 
            this.dGV_Anlagen.AllowUserToAddRows = false;
            this.dGV_Anlagen.AllowUserToDeleteRows = false;
            this.dGV_Anlagen.AllowUserToResizeRows = false;
            this.dGV_Anlagen.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dGV_Anlagen.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dGV_Anlagen.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dGV_Anlagen.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F);
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dGV_Anlagen.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            resources.ApplyResources(this.dGV_Anlagen, "dGV_Anlagen");
            this.dGV_Anlagen.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dGV_Anlagen.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.C_Index,
            this.C_Name,
            this.C_Empf,
            this.C_Tint,
            this.C_WF,
            this.C_Delay,
            this.C_Band_Modus,
            this.C_Mittelung,
            this.C_Triggerschwelle,
            this.C_Messd,
            this.C_Gain});
            this.dGV_Anlagen.EnableHeadersVisualStyles = false;
            this.dGV_Anlagen.Name = "dGV_Anlagen";
            this.dGV_Anlagen.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dGV_Anlagen.RowHeadersVisible = false;
            this.dGV_Anlagen.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dGV_Anlagen_CellClick);
            this.dGV_Anlagen.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dGV_Anlagen_CellEndEdit);
            this.dGV_Anlagen.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dGV_Anlagen_CellValueChanged);
            this.dGV_Anlagen.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dGV_Anlagen_EditingControlShowing);
            this.dGV_Anlagen.Paint += new System.Windows.Forms.PaintEventHandler(this.dGV_Anlagen_Paint);
            this.dGV_Anlagen.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.dGV_Anlagen_KeyPress);
            // 
            // C_Index
            // 
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            this.C_Index.DefaultCellStyle = dataGridViewCellStyle2;
            this.C_Index.FillWeight = 60F;
            resources.ApplyResources(this.C_Index, "C_Index");
            this.C_Index.Name = "C_Index";
            this.C_Index.ReadOnly = true;
            this.C_Index.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.C_Index.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // C_Name
            // 
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.C_Name.DefaultCellStyle = dataGridViewCellStyle3;
            this.C_Name.FillWeight = 110F;
            resources.ApplyResources(this.C_Name, "C_Name");
            this.C_Name.MaxInputLength = 10;
            this.C_Name.Name = "C_Name";
            this.C_Name.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.C_Name.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // C_Empf
            // 
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.C_Empf.DefaultCellStyle = dataGridViewCellStyle4;
            this.C_Empf.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.ComboBox;
            this.C_Empf.DisplayStyleForCurrentCellOnly = true;
            this.C_Empf.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            resources.ApplyResources(this.C_Empf, "C_Empf");
            this.C_Empf.MaxDropDownItems = 4;
            this.C_Empf.Name = "C_Empf";
            this.C_Empf.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // C_Tint
            // 
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.C_Tint.DefaultCellStyle = dataGridViewCellStyle5;
            this.C_Tint.DisplayStyleForCurrentCellOnly = true;
            this.C_Tint.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            resources.ApplyResources(this.C_Tint, "C_Tint");
            this.C_Tint.Name = "C_Tint";
            this.C_Tint.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // C_WF
            // 
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.C_WF.DefaultCellStyle = dataGridViewCellStyle6;
            this.C_WF.DisplayStyleForCurrentCellOnly = true;
            this.C_WF.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            resources.ApplyResources(this.C_WF, "C_WF");
            this.C_WF.Items.AddRange(new object[] {
            "1",
            "2",
            "3"});
            this.C_WF.Name = "C_WF";
            this.C_WF.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // C_Delay
            // 
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.C_Delay.DefaultCellStyle = dataGridViewCellStyle7;
            this.C_Delay.DisplayStyleForCurrentCellOnly = true;
            this.C_Delay.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            resources.ApplyResources(this.C_Delay, "C_Delay");
            this.C_Delay.Name = "C_Delay";
            this.C_Delay.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // C_Band_Modus
            // 
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.C_Band_Modus.DefaultCellStyle = dataGridViewCellStyle8;
            this.C_Band_Modus.DisplayStyleForCurrentCellOnly = true;
            this.C_Band_Modus.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            resources.ApplyResources(this.C_Band_Modus, "C_Band_Modus");
            this.C_Band_Modus.Name = "C_Band_Modus";
            this.C_Band_Modus.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.C_Band_Modus.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // C_Mittelung
            // 
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.C_Mittelung.DefaultCellStyle = dataGridViewCellStyle9;
            this.C_Mittelung.DisplayStyleForCurrentCellOnly = true;
            this.C_Mittelung.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            resources.ApplyResources(this.C_Mittelung, "C_Mittelung");
            this.C_Mittelung.Name = "C_Mittelung";
            // 
            // C_Triggerschwelle
            // 
            dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.C_Triggerschwelle.DefaultCellStyle = dataGridViewCellStyle10;
            resources.ApplyResources(this.C_Triggerschwelle, "C_Triggerschwelle");
            this.C_Triggerschwelle.Name = "C_Triggerschwelle";
            // 
            // C_Messd
            // 
            dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.C_Messd.DefaultCellStyle = dataGridViewCellStyle11;
            this.C_Messd.DisplayStyleForCurrentCellOnly = true;
            this.C_Messd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            resources.ApplyResources(this.C_Messd, "C_Messd");
            this.C_Messd.Name = "C_Messd";
            this.C_Messd.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // C_Gain
            // 
            dataGridViewCellStyle12.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.C_Gain.DefaultCellStyle = dataGridViewCellStyle12;
            this.C_Gain.DisplayStyleForCurrentCellOnly = true;
            this.C_Gain.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            resources.ApplyResources(this.C_Gain, "C_Gain");
            this.C_Gain.Name = "C_Gain";
            this.C_Gain.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.splitContainer2);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            this.panel2.Click += new System.EventHandler(this.panel2_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.statusStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tSSL_Wait,
            this.tSSL_SerN,
            this.tSSL_Comport,
            this.toolStripStatusLabel1,
            this.tSPB_Load});
            resources.ApplyResources(this.statusStrip1, "statusStrip1");
            this.statusStrip1.Name = "statusStrip1";
            // 
            // tSSL_Wait
            // 
            this.tSSL_Wait.Name = "tSSL_Wait";
            resources.ApplyResources(this.tSSL_Wait, "tSSL_Wait");
            this.tSSL_Wait.Spring = true;
            // 
            // tSSL_SerN
            // 
            this.tSSL_SerN.BackColor = System.Drawing.SystemColors.ControlLight;
            this.tSSL_SerN.BorderSides = ((System.Windows.Forms.ToolStripStatusLabelBorderSides)((((System.Windows.Forms.ToolStripStatusLabelBorderSides.Left | System.Windows.Forms.ToolStripStatusLabelBorderSides.Top) 
            | System.Windows.Forms.ToolStripStatusLabelBorderSides.Right) 
            | System.Windows.Forms.ToolStripStatusLabelBorderSides.Bottom)));
            this.tSSL_SerN.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenOuter;
            this.tSSL_SerN.Name = "tSSL_SerN";
            resources.ApplyResources(this.tSSL_SerN, "tSSL_SerN");
            // 
            // tSSL_Comport
            // 
            this.tSSL_Comport.BackColor = System.Drawing.SystemColors.ControlLight;
            this.tSSL_Comport.BorderSides = ((System.Windows.Forms.ToolStripStatusLabelBorderSides)((((System.Windows.Forms.ToolStripStatusLabelBorderSides.Left | System.Windows.Forms.ToolStripStatusLabelBorderSides.Top) 
            | System.Windows.Forms.ToolStripStatusLabelBorderSides.Right) 
            | System.Windows.Forms.ToolStripStatusLabelBorderSides.Bottom)));
            this.tSSL_Comport.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenOuter;
            this.tSSL_Comport.Name = "tSSL_Comport";
            resources.ApplyResources(this.tSSL_Comport, "tSSL_Comport");
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            resources.ApplyResources(this.toolStripStatusLabel1, "toolStripStatusLabel1");
            // 
            // tSPB_Load
            // 
            this.tSPB_Load.Name = "tSPB_Load";
            resources.ApplyResources(this.tSPB_Load, "tSPB_Load");
            this.tSPB_Load.Step = 1;
            // 
            // timerFehler
            // 
            this.timerFehler.Interval = 5000;
            this.timerFehler.Tick += new System.EventHandler(this.timerFehler_Tick);
            // 
            // cMS_Tint
            // 
            this.cMS_Tint.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.cMS_Tint.Name = "cMS_Tint";
            resources.ApplyResources(this.cMS_Tint, "cMS_Tint");
            // 
            // cMS_MessgInfo
            // 
            this.cMS_MessgInfo.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.cMS_MessgInfo.Name = "cMS_MessgInfo";
            resources.ApplyResources(this.cMS_MessgInfo, "cMS_MessgInfo");
            // 
            // bW_ConnectandTest
            // 
            this.bW_ConnectandTest.WorkerReportsProgress = true;
            this.bW_ConnectandTest.WorkerSupportsCancellation = true;
            // 
            // ConfigTool
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.statusStrip1);
            this.Name = "ConfigTool";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.Load += new System.EventHandler(this.Form1_Load);
            this.Shown += new System.EventHandler(this.ConfigTool_Shown);
            this.Resize += new System.EventHandler(this.Form1_Resize);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dGV_Anlagen)).EndInit();
            this.panel2.ResumeLayout(false);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Button b_set;
        private System.Windows.Forms.DataGridView dGV_Anlagen;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel tSSL_Wait;
        private System.Windows.Forms.ToolStripStatusLabel tSSL_SerN;
        private System.Windows.Forms.ToolStripStatusLabel tSSL_Comport;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.IO.Ports.SerialPort mSerialPortControl;
        private System.Windows.Forms.Timer timerFehler;
        private System.Windows.Forms.ContextMenuStrip cMS_Tint;
        private System.Windows.Forms.ContextMenuStrip cMS_MessgInfo;
        private System.Windows.Forms.ToolTip toolTipStatus;
        private System.ComponentModel.BackgroundWorker bW_ConnectandTest;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ToolStripProgressBar tSPB_Load;
        private System.Windows.Forms.DataGridViewTextBoxColumn C_Index;
        private System.Windows.Forms.DataGridViewTextBoxColumn C_Name;
        private System.Windows.Forms.DataGridViewComboBoxColumn C_Empf;
        private System.Windows.Forms.DataGridViewComboBoxColumn C_Tint;
        private System.Windows.Forms.DataGridViewComboBoxColumn C_WF;
        private System.Windows.Forms.DataGridViewComboBoxColumn C_Delay;
        private System.Windows.Forms.DataGridViewComboBoxColumn C_Band_Modus;
        private System.Windows.Forms.DataGridViewComboBoxColumn C_Mittelung;
        private System.Windows.Forms.DataGridViewTextBoxColumn C_Triggerschwelle;
        private System.Windows.Forms.DataGridViewComboBoxColumn C_Messd;
        private System.Windows.Forms.DataGridViewComboBoxColumn C_Gain;
    }
}
