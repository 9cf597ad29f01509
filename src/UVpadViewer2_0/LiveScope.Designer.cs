namespace UVpadViewer2_0
{
    partial class LiveScope
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LiveScope));
            System.Windows.Forms.DataVisualization.Charting.TextAnnotation textAnnotation1 = new System.Windows.Forms.DataVisualization.Charting.TextAnnotation();
            System.Windows.Forms.DataVisualization.Charting.TextAnnotation textAnnotation2 = new System.Windows.Forms.DataVisualization.Charting.TextAnnotation();
            System.Windows.Forms.DataVisualization.Charting.TextAnnotation textAnnotation3 = new System.Windows.Forms.DataVisualization.Charting.TextAnnotation();
            System.Windows.Forms.DataVisualization.Charting.TextAnnotation textAnnotation4 = new System.Windows.Forms.DataVisualization.Charting.TextAnnotation();
            System.Windows.Forms.DataVisualization.Charting.TextAnnotation textAnnotation5 = new System.Windows.Forms.DataVisualization.Charting.TextAnnotation();
            System.Windows.Forms.DataVisualization.Charting.TextAnnotation textAnnotation6 = new System.Windows.Forms.DataVisualization.Charting.TextAnnotation();
            System.Windows.Forms.DataVisualization.Charting.TextAnnotation textAnnotation7 = new System.Windows.Forms.DataVisualization.Charting.TextAnnotation();
            System.Windows.Forms.DataVisualization.Charting.TextAnnotation textAnnotation8 = new System.Windows.Forms.DataVisualization.Charting.TextAnnotation();
            System.Windows.Forms.DataVisualization.Charting.TextAnnotation textAnnotation9 = new System.Windows.Forms.DataVisualization.Charting.TextAnnotation();
            System.Windows.Forms.DataVisualization.Charting.VerticalLineAnnotation verticalLineAnnotation1 = new System.Windows.Forms.DataVisualization.Charting.VerticalLineAnnotation();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Series series2 = new System.Windows.Forms.DataVisualization.Charting.Series();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.sC_Kalib = new System.Windows.Forms.SplitContainer();
            this.c_Live = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.progressBarSimple1 = new ProgressBarSimple();
            this.lbl_anzahl_importierte_messungen_progressbar = new System.Windows.Forms.Label();
            this.g_Kalib = new System.Windows.Forms.GroupBox();
            this.b_SaveFolder = new System.Windows.Forms.Button();
            this.tB_Path = new System.Windows.Forms.TextBox();
            this.l_Path = new System.Windows.Forms.Label();
            this.b_HgNd = new System.Windows.Forms.Button();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.tB_Prozent = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.b_LC5 = new System.Windows.Forms.Button();
            this.b_SaveDunkel = new System.Windows.Forms.Button();
            this.b_SaveHell = new System.Windows.Forms.Button();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.label5 = new System.Windows.Forms.Label();
            this.tB_Modul = new System.Windows.Forms.TextBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.groupBox_einstellungen = new System.Windows.Forms.GroupBox();
            this.tLP_Settings = new System.Windows.Forms.TableLayoutPanel();
            this.btn_start_light_messungen = new System.Windows.Forms.Button();
            this.btn_start_dark_messungen = new System.Windows.Forms.Button();
            this.btn_messung_abbrechen = new System.Windows.Forms.Button();
            this.groupBox_integratiosnzeit = new System.Windows.Forms.GroupBox();
            this.nUD_IntTime = new System.Windows.Forms.NumericUpDown();
            this.lbl_t_Int_hinweis = new System.Windows.Forms.Label();
            this.label_ms = new System.Windows.Forms.Label();
            this.groupBox_gain = new System.Windows.Forms.GroupBox();
            this.flowLayoutPanel3 = new System.Windows.Forms.FlowLayoutPanel();
            this.rB_highGain = new System.Windows.Forms.RadioButton();
            this.rB_lowGain = new System.Windows.Forms.RadioButton();
            this.groupBox_messModus = new System.Windows.Forms.GroupBox();
            this.flowLayoutPanel4 = new System.Windows.Forms.FlowLayoutPanel();
            this.rB_modeKalib = new System.Windows.Forms.RadioButton();
            this.rB_modeRaw = new System.Windows.Forms.RadioButton();
            this.groupBox_mittelungen = new System.Windows.Forms.GroupBox();
            this.nUD_Average = new System.Windows.Forms.NumericUpDown();
            this.gB_DarkCurrent = new System.Windows.Forms.GroupBox();
            this.flowLayoutPanel5 = new System.Windows.Forms.FlowLayoutPanel();
            this.rB_dark_auto = new System.Windows.Forms.RadioButton();
            this.rB_dark_manuell = new System.Windows.Forms.RadioButton();
            this.rB_dark_ohne = new System.Windows.Forms.RadioButton();
            this.gB_WF = new System.Windows.Forms.GroupBox();
            this.cLB_WFs = new System.Windows.Forms.CheckedListBox();
            this.groupBox_kommentar = new System.Windows.Forms.GroupBox();
            this.textBox_kommentar = new System.Windows.Forms.TextBox();
            this.groupBox_messergebnisse = new System.Windows.Forms.GroupBox();
            this.fLP_MeasResult = new System.Windows.Forms.FlowLayoutPanel();
            this.label_E_ges = new System.Windows.Forms.Label();
            this.lbl_E_GES = new System.Windows.Forms.Label();
            this.pB_Line = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.lbl_E_UVA = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lbl_E_UVB = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.lbl_E_UVC = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lbl_E_VIS = new System.Windows.Forms.Label();
            this.tLP_Save = new System.Windows.Forms.TableLayoutPanel();
            this.btn_export_measurement = new System.Windows.Forms.Button();
            this.btn_export_Allmeasurements = new System.Windows.Forms.Button();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.live_messung = new System.Windows.Forms.TabPage();
            this.bW_GetLiveMeas = new System.ComponentModel.BackgroundWorker();
            this.bW_GetMeasValues = new System.ComponentModel.BackgroundWorker();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sC_Kalib)).BeginInit();
            this.sC_Kalib.Panel1.SuspendLayout();
            this.sC_Kalib.Panel2.SuspendLayout();
            this.sC_Kalib.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c_Live)).BeginInit();
            this.g_Kalib.SuspendLayout();
            this.flowLayoutPanel2.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.groupBox_einstellungen.SuspendLayout();
            this.tLP_Settings.SuspendLayout();
            this.groupBox_integratiosnzeit.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nUD_IntTime)).BeginInit();
            this.groupBox_gain.SuspendLayout();
            this.flowLayoutPanel3.SuspendLayout();
            this.groupBox_messModus.SuspendLayout();
            this.flowLayoutPanel4.SuspendLayout();
            this.groupBox_mittelungen.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nUD_Average)).BeginInit();
            this.gB_DarkCurrent.SuspendLayout();
            this.flowLayoutPanel5.SuspendLayout();
            this.gB_WF.SuspendLayout();
            this.groupBox_kommentar.SuspendLayout();
            this.groupBox_messergebnisse.SuspendLayout();
            this.fLP_MeasResult.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pB_Line)).BeginInit();
            this.tLP_Save.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.splitContainer1.Panel1.Controls.Add(this.sC_Kalib);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.BackColor = System.Drawing.SystemColors.InactiveBorder;
            this.splitContainer1.Panel2.Controls.Add(this.tableLayoutPanel1);
            // 
            // sC_Kalib
            // 
            resources.ApplyResources(this.sC_Kalib, "sC_Kalib");
            this.sC_Kalib.Name = "sC_Kalib";
            // 
            // sC_Kalib.Panel1
            // 
            this.sC_Kalib.Panel1.Controls.Add(this.c_Live);
            this.sC_Kalib.Panel1.Controls.Add(this.progressBarSimple1);
            this.sC_Kalib.Panel1.Controls.Add(this.lbl_anzahl_importierte_messungen_progressbar);
            // 
            // sC_Kalib.Panel2
            // 
            this.sC_Kalib.Panel2.Controls.Add(this.g_Kalib);
            // 
            // c_Live
            // 
            textAnnotation1.Name = "TextAnnotation1";
            textAnnotation1.Text = "Aussteuerung:";
            textAnnotation2.Name = "TextAnnotation2";
            textAnnotation2.Text = "Integrationszeit:";
            textAnnotation3.Name = "TextAnnotation3";
            textAnnotation3.Text = "Importierte Messungen:";
            textAnnotation4.Name = "TextAnnotation4";
            textAnnotation4.Text = "Mess-Modus:";
            textAnnotation5.Name = "TextAnnotation5";
            textAnnotation5.Text = "WF in Messung:";
            textAnnotation6.Name = "TextAnnotation6";
            textAnnotation6.Text = "Delta Lambda:";
            textAnnotation7.Name = "TextAnnotation7";
            textAnnotation7.Text = "Kalibrier Faktor:";
            textAnnotation8.Name = "TextAnnotation8";
            textAnnotation8.Text = "Add Counts:";
            textAnnotation9.Name = "TextAnnotation9";
            textAnnotation9.Text = "Max Counts:";
            verticalLineAnnotation1.AnchorX = 15D;
            verticalLineAnnotation1.AxisXName = "ChartArea1\\rX";
            verticalLineAnnotation1.IsInfinitive = true;
            verticalLineAnnotation1.Name = "VerticalLineAnnotation1";
            verticalLineAnnotation1.SmartLabelStyle.AllowOutsidePlotArea = System.Windows.Forms.DataVisualization.Charting.LabelOutsidePlotAreaStyle.No;
            verticalLineAnnotation1.SmartLabelStyle.IsOverlappedHidden = false;
            verticalLineAnnotation1.YAxisName = "ChartArea1\\rY";
            this.c_Live.Annotations.Add(textAnnotation1);
            this.c_Live.Annotations.Add(textAnnotation2);
            this.c_Live.Annotations.Add(textAnnotation3);
            this.c_Live.Annotations.Add(textAnnotation4);
            this.c_Live.Annotations.Add(textAnnotation5);
            this.c_Live.Annotations.Add(textAnnotation6);
            this.c_Live.Annotations.Add(textAnnotation7);
            this.c_Live.Annotations.Add(textAnnotation8);
            this.c_Live.Annotations.Add(textAnnotation9);
            this.c_Live.Annotations.Add(verticalLineAnnotation1);
            chartArea1.Area3DStyle.Inclination = 0;
            chartArea1.Area3DStyle.LightStyle = System.Windows.Forms.DataVisualization.Charting.LightStyle.Realistic;
            chartArea1.Area3DStyle.Rotation = 0;
            chartArea1.AxisX.Interval = 36.5D;
            chartArea1.AxisX.MajorGrid.Enabled = false;
            chartArea1.AxisX.Title = "λ[nm]";
            chartArea1.AxisX2.Maximum = 120D;
            chartArea1.AxisX2.Minimum = 120D;
            chartArea1.AxisY.MajorGrid.Enabled = false;
            chartArea1.AxisY.Minimum = 0D;
            chartArea1.AxisY.Title = "E [mW/cm²/nm]";
            chartArea1.BackColor = System.Drawing.Color.White;
            chartArea1.BackImageAlignment = System.Windows.Forms.DataVisualization.Charting.ChartImageAlignmentStyle.Top;
            chartArea1.BackImageTransparentColor = System.Drawing.Color.White;
            chartArea1.BackSecondaryColor = System.Drawing.Color.White;
            chartArea1.CursorX.Interval = 0D;
            chartArea1.CursorX.LineColor = System.Drawing.Color.LimeGreen;
            chartArea1.Name = "ChartArea1";
            chartArea1.ShadowColor = System.Drawing.Color.White;
            chartArea1.ShadowOffset = 500;
            this.c_Live.ChartAreas.Add(chartArea1);
            resources.ApplyResources(this.c_Live, "c_Live");
            this.c_Live.Name = "c_Live";
            series1.BackSecondaryColor = System.Drawing.Color.Transparent;
            series1.BorderColor = System.Drawing.Color.Transparent;
            series1.BorderDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.NotSet;
            series1.ChartArea = "ChartArea1";
            series1.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastLine;
            series1.Name = "rohdaten_spektrum";
            series2.BackSecondaryColor = System.Drawing.Color.Transparent;
            series2.BorderColor = System.Drawing.Color.Transparent;
            series2.ChartArea = "ChartArea1";
            series2.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastLine;
            series2.Color = System.Drawing.Color.Red;
            series2.Name = "dunkelstromLinie";
            this.c_Live.Series.Add(series1);
            this.c_Live.Series.Add(series2);
            this.c_Live.MouseClick += new System.Windows.Forms.MouseEventHandler(this.c_Live_MouseClick);
            this.c_Live.MouseDown += new System.Windows.Forms.MouseEventHandler(this.c_Live_MouseDown);
            this.c_Live.MouseLeave += new System.EventHandler(this.c_Live_MouseLeave);
            this.c_Live.MouseMove += new System.Windows.Forms.MouseEventHandler(this.c_Live_MouseMove);
            this.c_Live.MouseUp += new System.Windows.Forms.MouseEventHandler(this.c_Live_MouseUp);
            // 
            // progressBarSimple1
            // 
            this.progressBarSimple1.BackColor = System.Drawing.SystemColors.ControlLight;
            this.progressBarSimple1.d_MAX = 100D;
            this.progressBarSimple1.d_Value = 0D;
            resources.ApplyResources(this.progressBarSimple1, "progressBarSimple1");
            this.progressBarSimple1.Name = "progressBarSimple1";
            // 
            // lbl_anzahl_importierte_messungen_progressbar
            // 
            resources.ApplyResources(this.lbl_anzahl_importierte_messungen_progressbar, "lbl_anzahl_importierte_messungen_progressbar");
            this.lbl_anzahl_importierte_messungen_progressbar.Name = "lbl_anzahl_importierte_messungen_progressbar";
            // 
            // g_Kalib
            // 
            this.g_Kalib.Controls.Add(this.b_SaveFolder);
            this.g_Kalib.Controls.Add(this.tB_Path);
            this.g_Kalib.Controls.Add(this.l_Path);
            this.g_Kalib.Controls.Add(this.b_HgNd);
            this.g_Kalib.Controls.Add(this.flowLayoutPanel2);
            this.g_Kalib.Controls.Add(this.b_LC5);
            this.g_Kalib.Controls.Add(this.b_SaveDunkel);
            this.g_Kalib.Controls.Add(this.b_SaveHell);
            this.g_Kalib.Controls.Add(this.flowLayoutPanel1);
            resources.ApplyResources(this.g_Kalib, "g_Kalib");
            this.g_Kalib.Name = "g_Kalib";
            this.g_Kalib.TabStop = false;
            // 
            // b_SaveFolder
            // 
            resources.ApplyResources(this.b_SaveFolder, "b_SaveFolder");
            this.b_SaveFolder.Name = "b_SaveFolder";
            this.b_SaveFolder.UseVisualStyleBackColor = true;
            this.b_SaveFolder.Click += new System.EventHandler(this.b_SaveFolder_Click);
            // 
            // tB_Path
            // 
            resources.ApplyResources(this.tB_Path, "tB_Path");
            this.tB_Path.Name = "tB_Path";
            // 
            // l_Path
            // 
            resources.ApplyResources(this.l_Path, "l_Path");
            this.l_Path.Name = "l_Path";
            // 
            // b_HgNd
            // 
            resources.ApplyResources(this.b_HgNd, "b_HgNd");
            this.b_HgNd.Name = "b_HgNd";
            this.b_HgNd.UseVisualStyleBackColor = true;
            this.b_HgNd.Click += new System.EventHandler(this.btn_RAW_export_Click);
            // 
            // flowLayoutPanel2
            // 
            this.flowLayoutPanel2.Controls.Add(this.tB_Prozent);
            this.flowLayoutPanel2.Controls.Add(this.label6);
            resources.ApplyResources(this.flowLayoutPanel2, "flowLayoutPanel2");
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            // 
            // tB_Prozent
            // 
            resources.ApplyResources(this.tB_Prozent, "tB_Prozent");
            this.tB_Prozent.Name = "tB_Prozent";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // b_LC5
            // 
            resources.ApplyResources(this.b_LC5, "b_LC5");
            this.b_LC5.Name = "b_LC5";
            this.b_LC5.UseVisualStyleBackColor = true;
            this.b_LC5.Click += new System.EventHandler(this.btn_RAW_export_Click);
            // 
            // b_SaveDunkel
            // 
            resources.ApplyResources(this.b_SaveDunkel, "b_SaveDunkel");
            this.b_SaveDunkel.Name = "b_SaveDunkel";
            this.b_SaveDunkel.UseVisualStyleBackColor = true;
            this.b_SaveDunkel.Click += new System.EventHandler(this.btn_RAW_export_Click);
            // 
            // b_SaveHell
            // 
            resources.ApplyResources(this.b_SaveHell, "b_SaveHell");
            this.b_SaveHell.Name = "b_SaveHell";
            this.b_SaveHell.UseVisualStyleBackColor = true;
            this.b_SaveHell.Click += new System.EventHandler(this.btn_RAW_export_Click);
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.label5);
            this.flowLayoutPanel1.Controls.Add(this.tB_Modul);
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // tB_Modul
            // 
            resources.ApplyResources(this.tB_Modul, "tB_Modul");
            this.tB_Modul.Name = "tB_Modul";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.groupBox_einstellungen, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.groupBox_kommentar, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.groupBox_messergebnisse, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.tLP_Save, 0, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // groupBox_einstellungen
            // 
            this.groupBox_einstellungen.Controls.Add(this.tLP_Settings);
            resources.ApplyResources(this.groupBox_einstellungen, "groupBox_einstellungen");
            this.groupBox_einstellungen.Name = "groupBox_einstellungen";
            this.groupBox_einstellungen.TabStop = false;
            // 
            // tLP_Settings
            // 
            resources.ApplyResources(this.tLP_Settings, "tLP_Settings");
            this.tLP_Settings.Controls.Add(this.btn_start_light_messungen, 2, 1);
            this.tLP_Settings.Controls.Add(this.btn_start_dark_messungen, 1, 1);
            this.tLP_Settings.Controls.Add(this.btn_messung_abbrechen, 0, 1);
            this.tLP_Settings.Controls.Add(this.groupBox_integratiosnzeit, 0, 0);
            this.tLP_Settings.Controls.Add(this.groupBox_gain, 1, 0);
            this.tLP_Settings.Controls.Add(this.groupBox_messModus, 3, 0);
            this.tLP_Settings.Controls.Add(this.groupBox_mittelungen, 2, 0);
            this.tLP_Settings.Controls.Add(this.gB_DarkCurrent, 4, 0);
            this.tLP_Settings.Controls.Add(this.gB_WF, 5, 0);
            this.tLP_Settings.Name = "tLP_Settings";
            // 
            // btn_start_light_messungen
            // 
            this.btn_start_light_messungen.BackColor = System.Drawing.Color.LimeGreen;
            this.tLP_Settings.SetColumnSpan(this.btn_start_light_messungen, 2);
            this.btn_start_light_messungen.DialogResult = System.Windows.Forms.DialogResult.No;
            resources.ApplyResources(this.btn_start_light_messungen, "btn_start_light_messungen");
            this.btn_start_light_messungen.FlatAppearance.BorderColor = System.Drawing.Color.DarkGreen;
            this.btn_start_light_messungen.FlatAppearance.MouseDownBackColor = System.Drawing.Color.ForestGreen;
            this.btn_start_light_messungen.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Lime;
            this.btn_start_light_messungen.Name = "btn_start_light_messungen";
            this.btn_start_light_messungen.UseVisualStyleBackColor = false;
            this.btn_start_light_messungen.Click += new System.EventHandler(this.btn_start_light_messungen_Click);
            // 
            // btn_start_dark_messungen
            // 
            resources.ApplyResources(this.btn_start_dark_messungen, "btn_start_dark_messungen");
            this.btn_start_dark_messungen.Name = "btn_start_dark_messungen";
            this.btn_start_dark_messungen.UseVisualStyleBackColor = true;
            this.btn_start_dark_messungen.Click += new System.EventHandler(this.btn_start_dark_messungen_Click);
            // 
            // btn_messung_abbrechen
            // 
            this.btn_messung_abbrechen.BackColor = System.Drawing.Color.Yellow;
            resources.ApplyResources(this.btn_messung_abbrechen, "btn_messung_abbrechen");
            this.btn_messung_abbrechen.FlatAppearance.BorderColor = System.Drawing.Color.Olive;
            this.btn_messung_abbrechen.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Khaki;
            this.btn_messung_abbrechen.FlatAppearance.MouseOverBackColor = System.Drawing.Color.LightGoldenrodYellow;
            this.btn_messung_abbrechen.Name = "btn_messung_abbrechen";
            this.btn_messung_abbrechen.UseVisualStyleBackColor = false;
            this.btn_messung_abbrechen.Click += new System.EventHandler(this.btn_messung_abbrechen_Click);
            // 
            // groupBox_integratiosnzeit
            // 
            this.groupBox_integratiosnzeit.Controls.Add(this.nUD_IntTime);
            this.groupBox_integratiosnzeit.Controls.Add(this.lbl_t_Int_hinweis);
            this.groupBox_integratiosnzeit.Controls.Add(this.label_ms);
            resources.ApplyResources(this.groupBox_integratiosnzeit, "groupBox_integratiosnzeit");
            this.groupBox_integratiosnzeit.Name = "groupBox_integratiosnzeit";
            this.groupBox_integratiosnzeit.TabStop = false;
            // 
            // nUD_IntTime
            // 
            resources.ApplyResources(this.nUD_IntTime, "nUD_IntTime");
            this.nUD_IntTime.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.nUD_IntTime.Maximum = new decimal(new int[] {
            12150,
            0,
            0,
            0});
            this.nUD_IntTime.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.nUD_IntTime.Name = "nUD_IntTime";
            this.nUD_IntTime.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.nUD_IntTime.ValueChanged += new System.EventHandler(this.nUD_IntTime_ValueChanged);
            this.nUD_IntTime.KeyDown += new System.Windows.Forms.KeyEventHandler(this.nUD_IntTime_KeyDown);
            this.nUD_IntTime.Leave += new System.EventHandler(this.nUD_IntTime_Leave);
            // 
            // lbl_t_Int_hinweis
            // 
            resources.ApplyResources(this.lbl_t_Int_hinweis, "lbl_t_Int_hinweis");
            this.lbl_t_Int_hinweis.ForeColor = System.Drawing.Color.Red;
            this.lbl_t_Int_hinweis.Name = "lbl_t_Int_hinweis";
            // 
            // label_ms
            // 
            resources.ApplyResources(this.label_ms, "label_ms");
            this.label_ms.Name = "label_ms";
            // 
            // groupBox_gain
            // 
            this.groupBox_gain.Controls.Add(this.flowLayoutPanel3);
            resources.ApplyResources(this.groupBox_gain, "groupBox_gain");
            this.groupBox_gain.Name = "groupBox_gain";
            this.groupBox_gain.TabStop = false;
            // 
            // flowLayoutPanel3
            // 
            this.flowLayoutPanel3.Controls.Add(this.rB_highGain);
            this.flowLayoutPanel3.Controls.Add(this.rB_lowGain);
            resources.ApplyResources(this.flowLayoutPanel3, "flowLayoutPanel3");
            this.flowLayoutPanel3.Name = "flowLayoutPanel3";
            // 
            // rB_highGain
            // 
            resources.ApplyResources(this.rB_highGain, "rB_highGain");
            this.rB_highGain.Checked = true;
            this.rB_highGain.Name = "rB_highGain";
            this.rB_highGain.TabStop = true;
            this.rB_highGain.UseVisualStyleBackColor = true;
            this.rB_highGain.CheckedChanged += new System.EventHandler(this.rB_CheckedChanged);
            // 
            // rB_lowGain
            // 
            resources.ApplyResources(this.rB_lowGain, "rB_lowGain");
            this.rB_lowGain.Name = "rB_lowGain";
            this.rB_lowGain.UseVisualStyleBackColor = true;
            this.rB_lowGain.CheckedChanged += new System.EventHandler(this.rB_CheckedChanged);
            // 
            // groupBox_messModus
            // 
            this.groupBox_messModus.Controls.Add(this.flowLayoutPanel4);
            resources.ApplyResources(this.groupBox_messModus, "groupBox_messModus");
            this.groupBox_messModus.Name = "groupBox_messModus";
            this.groupBox_messModus.TabStop = false;
            // 
            // flowLayoutPanel4
            // 
            this.flowLayoutPanel4.Controls.Add(this.rB_modeKalib);
            this.flowLayoutPanel4.Controls.Add(this.rB_modeRaw);
            resources.ApplyResources(this.flowLayoutPanel4, "flowLayoutPanel4");
            this.flowLayoutPanel4.Name = "flowLayoutPanel4";
            // 
            // rB_modeKalib
            // 
            resources.ApplyResources(this.rB_modeKalib, "rB_modeKalib");
            this.rB_modeKalib.Checked = true;
            this.rB_modeKalib.Name = "rB_modeKalib";
            this.rB_modeKalib.TabStop = true;
            this.rB_modeKalib.UseVisualStyleBackColor = true;
            this.rB_modeKalib.Click += new System.EventHandler(this.rB_modeKalib_Click);
            // 
            // rB_modeRaw
            // 
            resources.ApplyResources(this.rB_modeRaw, "rB_modeRaw");
            this.rB_modeRaw.Name = "rB_modeRaw";
            this.rB_modeRaw.UseVisualStyleBackColor = true;
            this.rB_modeRaw.CheckedChanged += new System.EventHandler(this.rB_modeRaw_CheckedChanged);
            // 
            // groupBox_mittelungen
            // 
            this.groupBox_mittelungen.Controls.Add(this.nUD_Average);
            resources.ApplyResources(this.groupBox_mittelungen, "groupBox_mittelungen");
            this.groupBox_mittelungen.Name = "groupBox_mittelungen";
            this.groupBox_mittelungen.TabStop = false;
            // 
            // nUD_Average
            // 
            resources.ApplyResources(this.nUD_Average, "nUD_Average");
            this.nUD_Average.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.nUD_Average.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nUD_Average.Name = "nUD_Average";
            this.nUD_Average.Value = new decimal(new int[] {
            8,
            0,
            0,
            0});
            this.nUD_Average.ValueChanged += new System.EventHandler(this.nUD_Average_ValueChanged);
            // 
            // gB_DarkCurrent
            // 
            this.gB_DarkCurrent.Controls.Add(this.flowLayoutPanel5);
            resources.ApplyResources(this.gB_DarkCurrent, "gB_DarkCurrent");
            this.gB_DarkCurrent.Name = "gB_DarkCurrent";
            this.tLP_Settings.SetRowSpan(this.gB_DarkCurrent, 2);
            this.gB_DarkCurrent.TabStop = false;
            // 
            // flowLayoutPanel5
            // 
            this.flowLayoutPanel5.Controls.Add(this.rB_dark_auto);
            this.flowLayoutPanel5.Controls.Add(this.rB_dark_manuell);
            this.flowLayoutPanel5.Controls.Add(this.rB_dark_ohne);
            resources.ApplyResources(this.flowLayoutPanel5, "flowLayoutPanel5");
            this.flowLayoutPanel5.Name = "flowLayoutPanel5";
            // 
            // rB_dark_auto
            // 
            resources.ApplyResources(this.rB_dark_auto, "rB_dark_auto");
            this.rB_dark_auto.Checked = true;
            this.rB_dark_auto.Name = "rB_dark_auto";
            this.rB_dark_auto.TabStop = true;
            this.rB_dark_auto.UseVisualStyleBackColor = true;
            this.rB_dark_auto.CheckedChanged += new System.EventHandler(this.rB_CheckedChanged);
            // 
            // rB_dark_manuell
            // 
            resources.ApplyResources(this.rB_dark_manuell, "rB_dark_manuell");
            this.rB_dark_manuell.Name = "rB_dark_manuell";
            this.rB_dark_manuell.UseVisualStyleBackColor = true;
            this.rB_dark_manuell.CheckedChanged += new System.EventHandler(this.rB_dark_manuell_CheckedChanged);
            // 
            // rB_dark_ohne
            // 
            resources.ApplyResources(this.rB_dark_ohne, "rB_dark_ohne");
            this.rB_dark_ohne.Name = "rB_dark_ohne";
            this.rB_dark_ohne.UseVisualStyleBackColor = true;
            this.rB_dark_ohne.CheckedChanged += new System.EventHandler(this.rB_CheckedChanged);
            // 
            // gB_WF
            // 
            this.gB_WF.Controls.Add(this.cLB_WFs);
            resources.ApplyResources(this.gB_WF, "gB_WF");
            this.gB_WF.Name = "gB_WF";
            this.tLP_Settings.SetRowSpan(this.gB_WF, 2);
            this.gB_WF.TabStop = false;
            // 
            // cLB_WFs
            // 
            this.cLB_WFs.BackColor = System.Drawing.SystemColors.InactiveBorder;
            this.cLB_WFs.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.cLB_WFs, "cLB_WFs");
            this.cLB_WFs.FormattingEnabled = true;
            this.cLB_WFs.Items.AddRange(new object[] {
            resources.GetString("cLB_WFs.Items"),
            resources.GetString("cLB_WFs.Items1"),
            resources.GetString("cLB_WFs.Items2"),
            resources.GetString("cLB_WFs.Items3"),
            resources.GetString("cLB_WFs.Items4"),
            resources.GetString("cLB_WFs.Items5")});
            this.cLB_WFs.Name = "cLB_WFs";
            this.cLB_WFs.SelectedIndexChanged += new System.EventHandler(this.checkedListBox_WFs_SelectedIndexChanged);
            // 
            // groupBox_kommentar
            // 
            this.groupBox_kommentar.Controls.Add(this.textBox_kommentar);
            resources.ApplyResources(this.groupBox_kommentar, "groupBox_kommentar");
            this.groupBox_kommentar.Name = "groupBox_kommentar";
            this.groupBox_kommentar.TabStop = false;
            // 
            // textBox_kommentar
            // 
            this.textBox_kommentar.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.textBox_kommentar, "textBox_kommentar");
            this.textBox_kommentar.Name = "textBox_kommentar";
            // 
            // groupBox_messergebnisse
            // 
            this.groupBox_messergebnisse.Controls.Add(this.fLP_MeasResult);
            resources.ApplyResources(this.groupBox_messergebnisse, "groupBox_messergebnisse");
            this.groupBox_messergebnisse.Name = "groupBox_messergebnisse";
            this.groupBox_messergebnisse.TabStop = false;
            // 
            // fLP_MeasResult
            // 
            this.fLP_MeasResult.Controls.Add(this.label_E_ges);
            this.fLP_MeasResult.Controls.Add(this.lbl_E_GES);
            this.fLP_MeasResult.Controls.Add(this.pB_Line);
            this.fLP_MeasResult.Controls.Add(this.label1);
            this.fLP_MeasResult.Controls.Add(this.lbl_E_UVA);
            this.fLP_MeasResult.Controls.Add(this.label2);
            this.fLP_MeasResult.Controls.Add(this.lbl_E_UVB);
            this.fLP_MeasResult.Controls.Add(this.label4);
            this.fLP_MeasResult.Controls.Add(this.lbl_E_UVC);
            this.fLP_MeasResult.Controls.Add(this.label3);
            this.fLP_MeasResult.Controls.Add(this.lbl_E_VIS);
            resources.ApplyResources(this.fLP_MeasResult, "fLP_MeasResult");
            this.fLP_MeasResult.Name = "fLP_MeasResult";
            // 
            // label_E_ges
            // 
            resources.ApplyResources(this.label_E_ges, "label_E_ges");
            this.label_E_ges.Name = "label_E_ges";
            // 
            // lbl_E_GES
            // 
            resources.ApplyResources(this.lbl_E_GES, "lbl_E_GES");
            this.lbl_E_GES.Name = "lbl_E_GES";
            // 
            // pB_Line
            // 
            resources.ApplyResources(this.pB_Line, "pB_Line");
            this.pB_Line.Name = "pB_Line";
            this.pB_Line.TabStop = false;
            this.pB_Line.Paint += new System.Windows.Forms.PaintEventHandler(this.pB_Line_Paint);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // lbl_E_UVA
            // 
            resources.ApplyResources(this.lbl_E_UVA, "lbl_E_UVA");
            this.lbl_E_UVA.Name = "lbl_E_UVA";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // lbl_E_UVB
            // 
            resources.ApplyResources(this.lbl_E_UVB, "lbl_E_UVB");
            this.lbl_E_UVB.Name = "lbl_E_UVB";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // lbl_E_UVC
            // 
            resources.ApplyResources(this.lbl_E_UVC, "lbl_E_UVC");
            this.lbl_E_UVC.Name = "lbl_E_UVC";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // lbl_E_VIS
            // 
            resources.ApplyResources(this.lbl_E_VIS, "lbl_E_VIS");
            this.lbl_E_VIS.Name = "lbl_E_VIS";
            // 
            // tLP_Save
            // 
            resources.ApplyResources(this.tLP_Save, "tLP_Save");
            this.tableLayoutPanel1.SetColumnSpan(this.tLP_Save, 3);
            this.tLP_Save.Controls.Add(this.btn_export_measurement, 0, 0);
            this.tLP_Save.Controls.Add(this.btn_export_Allmeasurements, 1, 0);
            this.tLP_Save.Name = "tLP_Save";
            // 
            // btn_export_measurement
            // 
            resources.ApplyResources(this.btn_export_measurement, "btn_export_measurement");
            this.btn_export_measurement.Name = "btn_export_measurement";
            this.btn_export_measurement.UseVisualStyleBackColor = true;
            this.btn_export_measurement.Click += new System.EventHandler(this.btn_export_measurements_Click);
            // 
            // btn_export_Allmeasurements
            // 
            resources.ApplyResources(this.btn_export_Allmeasurements, "btn_export_Allmeasurements");
            this.btn_export_Allmeasurements.Name = "btn_export_Allmeasurements";
            this.btn_export_Allmeasurements.UseVisualStyleBackColor = true;
            this.btn_export_Allmeasurements.Click += new System.EventHandler(this.btn_export_measurements_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.live_messung);
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            // 
            // live_messung
            // 
            resources.ApplyResources(this.live_messung, "live_messung");
            this.live_messung.Name = "live_messung";
            this.live_messung.UseVisualStyleBackColor = true;
            // 
            // bW_GetLiveMeas
            // 
            this.bW_GetLiveMeas.WorkerReportsProgress = true;
            this.bW_GetLiveMeas.WorkerSupportsCancellation = true;
            this.bW_GetLiveMeas.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bW_GetLiveMeas_DoWork);
            this.bW_GetLiveMeas.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bW_GetLiveMeas_ProgressChanged);
            this.bW_GetLiveMeas.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bW_GetLiveMeas_RunWorkerCompleted);
            // 
            // bW_GetMeasValues
            // 
            this.bW_GetMeasValues.WorkerReportsProgress = true;
            this.bW_GetMeasValues.WorkerSupportsCancellation = true;
            this.bW_GetMeasValues.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bW_GetMeasValues_DoWork);
            this.bW_GetMeasValues.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bW_GetMeasValues_ProgressChanged);
            this.bW_GetMeasValues.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bW_GetMeasurments_RunWorkerCompleted);
            // 
            // LiveScope
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.tabControl1);
            this.Name = "LiveScope";
            this.Load += new System.EventHandler(this.LiveScope_Load);
            this.ResizeEnd += new System.EventHandler(this.LiveScope_ResizeEnd);
            this.Resize += new System.EventHandler(this.LiveScope_Resize);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.sC_Kalib.Panel1.ResumeLayout(false);
            this.sC_Kalib.Panel1.PerformLayout();
            this.sC_Kalib.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.sC_Kalib)).EndInit();
            this.sC_Kalib.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c_Live)).EndInit();
            this.g_Kalib.ResumeLayout(false);
            this.g_Kalib.PerformLayout();
            this.flowLayoutPanel2.ResumeLayout(false);
            this.flowLayoutPanel2.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.groupBox_einstellungen.ResumeLayout(false);
            this.tLP_Settings.ResumeLayout(false);
            this.groupBox_integratiosnzeit.ResumeLayout(false);
            this.groupBox_integratiosnzeit.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nUD_IntTime)).EndInit();
            this.groupBox_gain.ResumeLayout(false);
            this.flowLayoutPanel3.ResumeLayout(false);
            this.flowLayoutPanel3.PerformLayout();
            this.groupBox_messModus.ResumeLayout(false);
            this.flowLayoutPanel4.ResumeLayout(false);
            this.flowLayoutPanel4.PerformLayout();
            this.groupBox_mittelungen.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.nUD_Average)).EndInit();
            this.gB_DarkCurrent.ResumeLayout(false);
            this.flowLayoutPanel5.ResumeLayout(false);
            this.flowLayoutPanel5.PerformLayout();
            this.gB_WF.ResumeLayout(false);
            this.groupBox_kommentar.ResumeLayout(false);
            this.groupBox_kommentar.PerformLayout();
            this.groupBox_messergebnisse.ResumeLayout(false);
            this.fLP_MeasResult.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pB_Line)).EndInit();
            this.tLP_Save.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage live_messung;
        private System.Windows.Forms.Label lbl_anzahl_importierte_messungen_progressbar;
        private System.Windows.Forms.GroupBox groupBox_kommentar;
        private System.Windows.Forms.TextBox textBox_kommentar;
        private System.Windows.Forms.Button btn_export_measurement;
        private System.Windows.Forms.GroupBox groupBox_messergebnisse;
        private System.Windows.Forms.Label lbl_E_GES;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label lbl_E_UVC;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label_E_ges;
        private System.Windows.Forms.Label lbl_E_VIS;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lbl_E_UVB;
        private System.Windows.Forms.Label lbl_E_UVA;
        private System.Windows.Forms.GroupBox groupBox_einstellungen;
        private System.Windows.Forms.Button btn_messung_abbrechen;
        private System.Windows.Forms.GroupBox groupBox_messModus;
        private System.Windows.Forms.Button btn_start_dark_messungen;
        private System.Windows.Forms.Button btn_start_light_messungen;
        private System.Windows.Forms.CheckedListBox cLB_WFs;
        private System.Windows.Forms.GroupBox groupBox_integratiosnzeit;
        private System.Windows.Forms.Label lbl_t_Int_hinweis;
        private System.Windows.Forms.Label label_ms;
        private System.Windows.Forms.GroupBox groupBox_gain;
        private System.Windows.Forms.GroupBox gB_DarkCurrent;
        private System.Windows.Forms.GroupBox groupBox_mittelungen;
        private System.Windows.Forms.DataVisualization.Charting.Chart c_Live;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel tLP_Settings;
        private System.Windows.Forms.FlowLayoutPanel fLP_MeasResult;
        private System.Windows.Forms.NumericUpDown nUD_IntTime;
        private System.Windows.Forms.RadioButton rB_lowGain;
        private System.Windows.Forms.RadioButton rB_highGain;
        private System.Windows.Forms.RadioButton rB_modeRaw;
        private System.Windows.Forms.RadioButton rB_modeKalib;
        private System.Windows.Forms.RadioButton rB_dark_ohne;
        private System.Windows.Forms.RadioButton rB_dark_manuell;
        private System.Windows.Forms.RadioButton rB_dark_auto;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel3;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel4;
        private System.Windows.Forms.NumericUpDown nUD_Average;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel5;
        private System.ComponentModel.BackgroundWorker bW_GetLiveMeas;
        private System.ComponentModel.BackgroundWorker bW_GetMeasValues;
        private System.Windows.Forms.GroupBox gB_WF;
        private System.Windows.Forms.PictureBox pB_Line;
        private System.Windows.Forms.TableLayoutPanel tLP_Save;
        private System.Windows.Forms.Button btn_export_Allmeasurements;
        private System.Windows.Forms.SplitContainer sC_Kalib;
        private System.Windows.Forms.Button b_LC5;
        private System.Windows.Forms.Button b_SaveDunkel;
        private System.Windows.Forms.Button b_SaveHell;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox tB_Modul;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox tB_Prozent;
        private System.Windows.Forms.Button b_HgNd;
        private System.Windows.Forms.GroupBox g_Kalib;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Button b_SaveFolder;
        private System.Windows.Forms.Label l_Path;
        private System.Windows.Forms.TextBox tB_Path;
        private ProgressBarSimple progressBarSimple1;
    }
}
