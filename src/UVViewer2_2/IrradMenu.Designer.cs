namespace UVpadViewer2_0
{
    partial class IrradMenu
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.gB_Spec = new System.Windows.Forms.GroupBox();
            this.tLP_Spec = new System.Windows.Forms.TableLayoutPanel();
            this.cB_SpectralCurve = new System.Windows.Forms.ComboBox();
            this.gB_Zoom = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.cB_X_AxisMin = new System.Windows.Forms.ComboBox();
            this.lbl_xAchse = new System.Windows.Forms.Label();
            this.lbl_yAchse = new System.Windows.Forms.Label();
            this.lbl_max_chart2 = new System.Windows.Forms.Label();
            this.cB_X_AxisMax = new System.Windows.Forms.ComboBox();
            this.lbl_min_chart2 = new System.Windows.Forms.Label();
            this.cB_Y_AxisMin = new System.Windows.Forms.ComboBox();
            this.cB_Y_AxisMax = new System.Windows.Forms.ComboBox();
            this.gB_Time = new System.Windows.Forms.GroupBox();
            this.tLP_Time = new System.Windows.Forms.TableLayoutPanel();
            this.cB_MaxTogether = new System.Windows.Forms.CheckBox();
            this.cB_MeasSelect = new System.Windows.Forms.ComboBox();
            this.nUD_Offset = new System.Windows.Forms.NumericUpDown();
            this.b_ResetOffset = new System.Windows.Forms.Button();
            this.b_MaxTogether = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.gB_Info = new System.Windows.Forms.GroupBox();
            this.dGV_DoseMax = new System.Windows.Forms.DataGridView();
            this.C_Emax = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.C_Dose = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panel3 = new System.Windows.Forms.Panel();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel1.SuspendLayout();
            this.gB_Spec.SuspendLayout();
            this.tLP_Spec.SuspendLayout();
            this.gB_Zoom.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.gB_Time.SuspendLayout();
            this.tLP_Time.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nUD_Offset)).BeginInit();
            this.gB_Info.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dGV_DoseMax)).BeginInit();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.gB_Spec, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.gB_Zoom, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.gB_Time, 0, 2);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 12.64755F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 23.94604F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 63.57504F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(424, 593);
            this.tableLayoutPanel1.TabIndex = 37;
            // 
            // gB_Spec
            // 
            this.gB_Spec.Controls.Add(this.tLP_Spec);
            this.gB_Spec.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gB_Spec.Location = new System.Drawing.Point(0, 0);
            this.gB_Spec.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.gB_Spec.Name = "gB_Spec";
            this.gB_Spec.Size = new System.Drawing.Size(421, 74);
            this.gB_Spec.TabIndex = 7;
            this.gB_Spec.TabStop = false;
            this.gB_Spec.Tag = "true";
            this.gB_Spec.Text = "Spektralbereich";
            // 
            // tLP_Spec
            // 
            this.tLP_Spec.ColumnCount = 3;
            this.tLP_Spec.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 49.99999F));
            this.tLP_Spec.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tLP_Spec.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tLP_Spec.Controls.Add(this.cB_SpectralCurve, 1, 1);
            this.tLP_Spec.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tLP_Spec.Location = new System.Drawing.Point(3, 16);
            this.tLP_Spec.Name = "tLP_Spec";
            this.tLP_Spec.RowCount = 3;
            this.tLP_Spec.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tLP_Spec.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tLP_Spec.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 75F));
            this.tLP_Spec.Size = new System.Drawing.Size(415, 55);
            this.tLP_Spec.TabIndex = 1;
            // 
            // cB_SpectralCurve
            // 
            this.cB_SpectralCurve.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cB_SpectralCurve.Items.AddRange(new object[] {
            "Gesamt",
            "UVA",
            "UVB",
            "UVC",
            "VIS"});
            this.cB_SpectralCurve.Location = new System.Drawing.Point(149, 10);
            this.cB_SpectralCurve.MaxDropDownItems = 5;
            this.cB_SpectralCurve.MaxLength = 5;
            this.cB_SpectralCurve.Name = "cB_SpectralCurve";
            this.cB_SpectralCurve.Size = new System.Drawing.Size(116, 21);
            this.cB_SpectralCurve.TabIndex = 0;
            this.cB_SpectralCurve.Text = "Gesamt";
            // 
            // gB_Zoom
            // 
            this.gB_Zoom.Controls.Add(this.tableLayoutPanel2);
            this.gB_Zoom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gB_Zoom.Location = new System.Drawing.Point(0, 74);
            this.gB_Zoom.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.gB_Zoom.MinimumSize = new System.Drawing.Size(0, 140);
            this.gB_Zoom.Name = "gB_Zoom";
            this.gB_Zoom.Size = new System.Drawing.Size(421, 141);
            this.gB_Zoom.TabIndex = 6;
            this.gB_Zoom.TabStop = false;
            this.gB_Zoom.Tag = "true";
            this.gB_Zoom.Text = "Achsen";
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 4;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 60.52631F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 39.47369F));
            this.tableLayoutPanel2.Controls.Add(this.cB_X_AxisMin, 1, 1);
            this.tableLayoutPanel2.Controls.Add(this.lbl_xAchse, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.lbl_yAchse, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this.lbl_max_chart2, 2, 0);
            this.tableLayoutPanel2.Controls.Add(this.cB_X_AxisMax, 2, 1);
            this.tableLayoutPanel2.Controls.Add(this.lbl_min_chart2, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.cB_Y_AxisMin, 1, 2);
            this.tableLayoutPanel2.Controls.Add(this.cB_Y_AxisMax, 2, 2);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 16);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 4;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(415, 122);
            this.tableLayoutPanel2.TabIndex = 6;
            // 
            // cB_X_AxisMin
            // 
            this.cB_X_AxisMin.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cB_X_AxisMin.FormattingEnabled = true;
            this.cB_X_AxisMin.Items.AddRange(new object[] {
            "Auto"});
            this.cB_X_AxisMin.Location = new System.Drawing.Point(168, 20);
            this.cB_X_AxisMin.MaxDropDownItems = 1;
            this.cB_X_AxisMin.Name = "cB_X_AxisMin";
            this.cB_X_AxisMin.Size = new System.Drawing.Size(65, 21);
            this.cB_X_AxisMin.TabIndex = 2;
            this.cB_X_AxisMin.Text = "Auto";
            // 
            // lbl_xAchse
            // 
            this.lbl_xAchse.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbl_xAchse.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lbl_xAchse.Location = new System.Drawing.Point(3, 17);
            this.lbl_xAchse.Name = "lbl_xAchse";
            this.lbl_xAchse.Size = new System.Drawing.Size(159, 30);
            this.lbl_xAchse.TabIndex = 0;
            this.lbl_xAchse.Text = "X-Achse:";
            this.lbl_xAchse.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbl_yAchse
            // 
            this.lbl_yAchse.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbl_yAchse.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lbl_yAchse.Location = new System.Drawing.Point(3, 47);
            this.lbl_yAchse.Name = "lbl_yAchse";
            this.lbl_yAchse.Size = new System.Drawing.Size(159, 30);
            this.lbl_yAchse.TabIndex = 0;
            this.lbl_yAchse.Text = "Y-Achse:";
            this.lbl_yAchse.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbl_max_chart2
            // 
            this.lbl_max_chart2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbl_max_chart2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lbl_max_chart2.Location = new System.Drawing.Point(239, 0);
            this.lbl_max_chart2.Name = "lbl_max_chart2";
            this.lbl_max_chart2.Size = new System.Drawing.Size(65, 17);
            this.lbl_max_chart2.TabIndex = 0;
            this.lbl_max_chart2.Text = "max.";
            this.lbl_max_chart2.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // cB_X_AxisMax
            // 
            this.cB_X_AxisMax.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cB_X_AxisMax.FormattingEnabled = true;
            this.cB_X_AxisMax.Items.AddRange(new object[] {
            "Auto"});
            this.cB_X_AxisMax.Location = new System.Drawing.Point(239, 20);
            this.cB_X_AxisMax.MaxDropDownItems = 1;
            this.cB_X_AxisMax.Name = "cB_X_AxisMax";
            this.cB_X_AxisMax.Size = new System.Drawing.Size(65, 21);
            this.cB_X_AxisMax.TabIndex = 3;
            this.cB_X_AxisMax.Text = "Auto";
            // 
            // lbl_min_chart2
            // 
            this.lbl_min_chart2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbl_min_chart2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lbl_min_chart2.Location = new System.Drawing.Point(168, 0);
            this.lbl_min_chart2.Name = "lbl_min_chart2";
            this.lbl_min_chart2.Size = new System.Drawing.Size(65, 17);
            this.lbl_min_chart2.TabIndex = 0;
            this.lbl_min_chart2.Text = "min.";
            this.lbl_min_chart2.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // cB_Y_AxisMin
            // 
            this.cB_Y_AxisMin.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cB_Y_AxisMin.FormattingEnabled = true;
            this.cB_Y_AxisMin.Items.AddRange(new object[] {
            "Auto"});
            this.cB_Y_AxisMin.Location = new System.Drawing.Point(168, 50);
            this.cB_Y_AxisMin.MaxDropDownItems = 1;
            this.cB_Y_AxisMin.Name = "cB_Y_AxisMin";
            this.cB_Y_AxisMin.Size = new System.Drawing.Size(65, 21);
            this.cB_Y_AxisMin.TabIndex = 4;
            this.cB_Y_AxisMin.Text = "Auto";
            // 
            // cB_Y_AxisMax
            // 
            this.cB_Y_AxisMax.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cB_Y_AxisMax.FormattingEnabled = true;
            this.cB_Y_AxisMax.Items.AddRange(new object[] {
            "Auto"});
            this.cB_Y_AxisMax.Location = new System.Drawing.Point(239, 50);
            this.cB_Y_AxisMax.MaxDropDownItems = 1;
            this.cB_Y_AxisMax.Name = "cB_Y_AxisMax";
            this.cB_Y_AxisMax.Size = new System.Drawing.Size(65, 21);
            this.cB_Y_AxisMax.TabIndex = 5;
            this.cB_Y_AxisMax.Text = "Auto";
            // 
            // gB_Time
            // 
            this.gB_Time.Controls.Add(this.tLP_Time);
            this.gB_Time.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gB_Time.Location = new System.Drawing.Point(3, 218);
            this.gB_Time.Name = "gB_Time";
            this.gB_Time.Size = new System.Drawing.Size(418, 372);
            this.gB_Time.TabIndex = 8;
            this.gB_Time.TabStop = false;
            this.gB_Time.Tag = "false";
            this.gB_Time.Text = "Zeitsynchronisierung";
            // 
            // tLP_Time
            // 
            this.tLP_Time.ColumnCount = 4;
            this.tLP_Time.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 5.871264F));
            this.tLP_Time.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 44.12873F));
            this.tLP_Time.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 44.12873F));
            this.tLP_Time.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 5.871264F));
            this.tLP_Time.Controls.Add(this.cB_MaxTogether, 1, 1);
            this.tLP_Time.Controls.Add(this.cB_MeasSelect, 1, 2);
            this.tLP_Time.Controls.Add(this.nUD_Offset, 1, 3);
            this.tLP_Time.Controls.Add(this.b_ResetOffset, 1, 5);
            this.tLP_Time.Controls.Add(this.b_MaxTogether, 1, 4);
            this.tLP_Time.Controls.Add(this.label1, 2, 3);
            this.tLP_Time.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tLP_Time.Location = new System.Drawing.Point(3, 16);
            this.tLP_Time.Name = "tLP_Time";
            this.tLP_Time.RowCount = 7;
            this.tLP_Time.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 6.493506F));
            this.tLP_Time.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tLP_Time.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tLP_Time.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tLP_Time.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tLP_Time.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tLP_Time.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 93.50649F));
            this.tLP_Time.Size = new System.Drawing.Size(412, 353);
            this.tLP_Time.TabIndex = 8;
            // 
            // cB_MaxTogether
            // 
            this.tLP_Time.SetColumnSpan(this.cB_MaxTogether, 2);
            this.cB_MaxTogether.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cB_MaxTogether.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.cB_MaxTogether.Location = new System.Drawing.Point(27, 14);
            this.cB_MaxTogether.MaximumSize = new System.Drawing.Size(210, 210);
            this.cB_MaxTogether.Name = "cB_MaxTogether";
            this.cB_MaxTogether.Size = new System.Drawing.Size(210, 55);
            this.cB_MaxTogether.TabIndex = 8;
            this.cB_MaxTogether.Text = "Maxima übereinander legen";
            this.cB_MaxTogether.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.cB_MaxTogether.UseVisualStyleBackColor = true;
            this.cB_MaxTogether.Visible = false;
            // 
            // cB_MeasSelect
            // 
            this.tLP_Time.SetColumnSpan(this.cB_MeasSelect, 2);
            this.cB_MeasSelect.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cB_MeasSelect.FormattingEnabled = true;
            this.cB_MeasSelect.Location = new System.Drawing.Point(27, 75);
            this.cB_MeasSelect.Name = "cB_MeasSelect";
            this.cB_MeasSelect.Size = new System.Drawing.Size(356, 21);
            this.cB_MeasSelect.TabIndex = 10;
            // 
            // nUD_Offset
            // 
            this.nUD_Offset.DecimalPlaces = 2;
            this.nUD_Offset.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nUD_Offset.Location = new System.Drawing.Point(33, 102);
            this.nUD_Offset.Margin = new System.Windows.Forms.Padding(9, 3, 3, 3);
            this.nUD_Offset.Name = "nUD_Offset";
            this.nUD_Offset.Size = new System.Drawing.Size(169, 20);
            this.nUD_Offset.TabIndex = 11;
            this.nUD_Offset.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // b_ResetOffset
            // 
            this.tLP_Time.SetColumnSpan(this.b_ResetOffset, 2);
            this.b_ResetOffset.Dock = System.Windows.Forms.DockStyle.Fill;
            this.b_ResetOffset.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.b_ResetOffset.Location = new System.Drawing.Point(27, 157);
            this.b_ResetOffset.Name = "b_ResetOffset";
            this.b_ResetOffset.Size = new System.Drawing.Size(356, 25);
            this.b_ResetOffset.TabIndex = 9;
            this.b_ResetOffset.Text = "Offsets reset";
            this.b_ResetOffset.UseVisualStyleBackColor = true;
            // 
            // b_MaxTogether
            // 
            this.tLP_Time.SetColumnSpan(this.b_MaxTogether, 2);
            this.b_MaxTogether.Dock = System.Windows.Forms.DockStyle.Fill;
            this.b_MaxTogether.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.b_MaxTogether.Location = new System.Drawing.Point(27, 128);
            this.b_MaxTogether.Name = "b_MaxTogether";
            this.b_MaxTogether.Size = new System.Drawing.Size(356, 23);
            this.b_MaxTogether.TabIndex = 12;
            this.b_MaxTogether.Text = "Maxima übereinander legen";
            this.b_MaxTogether.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label1.Location = new System.Drawing.Point(208, 99);
            this.label1.Margin = new System.Windows.Forms.Padding(3, 0, 3, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(175, 20);
            this.label1.TabIndex = 13;
            this.label1.Text = "s";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // gB_Info
            // 
            this.gB_Info.Controls.Add(this.dGV_DoseMax);
            this.gB_Info.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gB_Info.Location = new System.Drawing.Point(3, 3);
            this.gB_Info.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.gB_Info.Name = "gB_Info";
            this.gB_Info.Size = new System.Drawing.Size(424, 593);
            this.gB_Info.TabIndex = 0;
            this.gB_Info.TabStop = false;
            this.gB_Info.Tag = "true";
            this.gB_Info.Text = "Info";
            // 
            // dGV_DoseMax
            // 
            this.dGV_DoseMax.AllowUserToAddRows = false;
            this.dGV_DoseMax.AllowUserToDeleteRows = false;
            this.dGV_DoseMax.AllowUserToResizeColumns = false;
            this.dGV_DoseMax.AllowUserToResizeRows = false;
            this.dGV_DoseMax.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dGV_DoseMax.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dGV_DoseMax.BackgroundColor = System.Drawing.SystemColors.InactiveBorder;
            this.dGV_DoseMax.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dGV_DoseMax.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.dGV_DoseMax.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dGV_DoseMax.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dGV_DoseMax.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.C_Emax,
            this.C_Dose});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dGV_DoseMax.DefaultCellStyle = dataGridViewCellStyle2;
            this.dGV_DoseMax.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dGV_DoseMax.GridColor = System.Drawing.SystemColors.ControlDarkDark;
            this.dGV_DoseMax.Location = new System.Drawing.Point(3, 16);
            this.dGV_DoseMax.Name = "dGV_DoseMax";
            this.dGV_DoseMax.ReadOnly = true;
            this.dGV_DoseMax.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dGV_DoseMax.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dGV_DoseMax.RowsDefaultCellStyle = dataGridViewCellStyle3;
            this.dGV_DoseMax.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dGV_DoseMax.ShowCellErrors = false;
            this.dGV_DoseMax.ShowEditingIcon = false;
            this.dGV_DoseMax.ShowRowErrors = false;
            this.dGV_DoseMax.Size = new System.Drawing.Size(418, 574);
            this.dGV_DoseMax.TabIndex = 35;
            this.dGV_DoseMax.Resize += new System.EventHandler(this.dGV_DoseMax_Resize);
            // 
            // C_Emax
            // 
            this.C_Emax.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.C_Emax.HeaderText = "Emax [mW/cm²]";
            this.C_Emax.Name = "C_Emax";
            this.C_Emax.ReadOnly = true;
            this.C_Emax.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.C_Emax.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // C_Dose
            // 
            this.C_Dose.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.C_Dose.HeaderText = "Dosis [mJ/cm²]";
            this.C_Dose.Name = "C_Dose";
            this.C_Dose.ReadOnly = true;
            this.C_Dose.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.C_Dose.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // panel3
            // 
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(438, 625);
            this.panel3.TabIndex = 2;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(438, 625);
            this.tabControl1.TabIndex = 8;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.gB_Info);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(430, 599);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Info";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.tableLayoutPanel1);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(430, 599);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Graf";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // IrradMenu
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.panel3);
            this.Name = "IrradMenu";
            this.Size = new System.Drawing.Size(438, 625);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.gB_Spec.ResumeLayout(false);
            this.tLP_Spec.ResumeLayout(false);
            this.gB_Zoom.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.gB_Time.ResumeLayout(false);
            this.tLP_Time.ResumeLayout(false);
            this.tLP_Time.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nUD_Offset)).EndInit();
            this.gB_Info.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dGV_DoseMax)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        public System.Windows.Forms.GroupBox gB_Info;
        public System.Windows.Forms.GroupBox gB_Time;
        public System.Windows.Forms.CheckBox cB_MaxTogether;
        public System.Windows.Forms.ComboBox cB_MeasSelect;
        public System.Windows.Forms.NumericUpDown nUD_Offset;
        public System.Windows.Forms.ComboBox cB_SpectralCurve;
        public System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        public System.Windows.Forms.DataGridView dGV_DoseMax;
        public System.Windows.Forms.DataGridViewTextBoxColumn C_Emax;
        public System.Windows.Forms.DataGridViewTextBoxColumn C_Dose;
        public System.Windows.Forms.TableLayoutPanel tLP_Time;
        public System.Windows.Forms.Button b_ResetOffset;
        public System.Windows.Forms.Button b_MaxTogether;
        public System.Windows.Forms.Label label1;
        public System.Windows.Forms.GroupBox gB_Zoom;
        public System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        public System.Windows.Forms.ComboBox cB_X_AxisMin;
        public System.Windows.Forms.Label lbl_xAchse;
        public System.Windows.Forms.Label lbl_yAchse;
        public System.Windows.Forms.Label lbl_max_chart2;
        public System.Windows.Forms.ComboBox cB_X_AxisMax;
        public System.Windows.Forms.Label lbl_min_chart2;
        public System.Windows.Forms.ComboBox cB_Y_AxisMin;
        public System.Windows.Forms.ComboBox cB_Y_AxisMax;
        public System.Windows.Forms.GroupBox gB_Spec;
        public System.Windows.Forms.TableLayoutPanel tLP_Spec;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
    }
}
