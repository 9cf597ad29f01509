/*
 * Runs live acquisitions from the spectrometer in one form. A start handler configures the device
 * through its own UVPadControll and starts two background workers: one runs the device's blocking
 * live measurement, the other polls the device's reading counter and turns each new reading into a
 * MeasumentData record. Progress callbacks draw each single spectrum. The completion handler
 * averages the stored readings, applies dark correction and the weighting function, integrates the
 * band irradiances and keeps the result in _measData_Calc. In manual dark mode a dark run must
 * fill _measDataDark_UvPad before the light run that subtracts it, and continuous mode restarts
 * both workers once both have finished.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using UVViewer2_2.Properties;

namespace UVViewer2_2
{
    /// <summary>
    /// The form creates its own UVPadControll and copies only the COM port from the caller's
    /// instance, so integration time, gain and weighting function are written through this
    /// instance. Worker threads and UI handlers share the fields below. The DoWork methods read
    /// radio-button states and append to _measData_UvPad directly.
    /// </summary>
    public class LiveScope : Form
    {
        private StatusStrip _statusStrip;

        /// <summary>
        /// Integration time in ms last written to the device. setIntTime compares the spinner
        /// against it to skip a write that would change nothing, and StartLiveMeas sets it to 0 to
        /// force a write.
        /// </summary>
        private int i_IntTimelast;

        /// <summary>
        /// Number of readings to average, taken from nUD_Average (1 to 10) at start. The export
        /// loops index _measData_UvPad and _measDataDark_UvPad up to this count.
        /// </summary>
        private int i_anzahl_importierteMessungen;

        /// <summary>
        /// Wavelength step per pixel, read from the device at start. berechne_wellenlaenge
        /// multiplies it by the pixel index, and calculate_UV_ranges uses it as the width of each
        /// summed pixel.
        /// </summary>
        private double deltaLambda_importiert;

        public double uv_offset;

        /// <summary>
        /// Holds the result of berechne_avg_aussteuerung_importierte_messungen. That method adds
        /// each reading's modulation to the current value and then divides by the count.
        /// </summary>
        private int aussterung_avg_measurements_counts;

        /// <summary>
        /// Add-count offset from the device for the selected gain. dunkel_korrektur converts it
        /// with d_Kfactor / i_TInt and subtracts it per pixel in manual dark mode.
        /// </summary>
        private int addCounts_ausUVpad;

        private UVPadControll _uvPadControll = new UVPadControll();

        /// <summary>
        /// Single readings of the current run, appended in arrival order by
        /// bW_GetMeasValues_DoWork. Start handlers clear the list, and so does each continuous
        /// cycle.
        /// </summary>
        private List<MeasumentData> _measData_UvPad = new List<MeasumentData>(100);

        /// <summary>
        /// Readings of the last completed dark run. The light-run export and the raw spectrum
        /// subtract these per pixel and per reading index.
        /// </summary>
        private List<MeasumentData> _measDataDark_UvPad = new List<MeasumentData>(100);

        /// <summary>
        /// Averaged and corrected result of the last completed single run. It is replaced by a new
        /// object at each completion, and the export writes its series as the first data column.
        /// </summary>
        private MeasumentData _measData_Calc = new MeasumentData();

        /// <summary>
        /// Averaged dark result. When a dark run completes, this field takes the same object as
        /// _measData_Calc. The next completion gives _measData_Calc a new object and leaves this
        /// one unchanged.
        /// </summary>
        private MeasumentData _measDataDark_Calc = new MeasumentData();

        /// <summary>
        /// Device data from the caller: name, serial number, calibration dates, weighting-function
        /// names and the wavelength offset used for the x values.
        /// </summary>
        private PadInfos _padInfos = new PadInfos();

        /// <summary>
        /// True for a dark run. It selects the chart scaling, the calibration-factor formula
        /// without gain, and whether the completed average becomes the dark reference.
        /// </summary>
        private bool b_idDarkMeas;

        /// <summary>
        /// Set between MouseDown and MouseUp or MouseLeave, so that mouse moves drag the chart
        /// cursor only while a button is held.
        /// </summary>
        private bool b_MouseDown;

        /// <summary>
        /// While true, both completion handlers start the next cycle instead of averaging and
        /// evaluating, and integration-time changes are applied through the debounce timer.
        /// </summary>
        private bool b_ContiMeasMode;

        /// <summary>
        /// Running reading count shown during continuous mode. It starts at 1 and grows with every
        /// displayed reading across all cycles.
        /// </summary>
        private int i_ContiModeCount;

        /// <summary>
        /// Consecutive retry ticks in which a continuous restart found a worker still busy.
        /// ContiConiMeas resets it once it starts a cycle, and TVorContiMeas_Tick gives up after 51
        /// ticks.
        /// </summary>
        private int iLiveErrorCount;

        /// <summary>
        /// Set when the live worker finishes while the values worker is still running. The values
        /// worker's completion handler then starts the next continuous cycle and clears the flag.
        /// </summary>
        private bool bSTartContiMeas;

        /// <summary>
        /// Marks an integration-time change that ContiConiMeas must write to the device before the
        /// next continuous cycle.
        /// </summary>
        private bool bITimeChange;

        /// <summary>
        /// Last value written through iErrorCode. When the code changes, this value becomes the
        /// tooltip, so hovering shows the step before the current one.
        /// </summary>
        private int iELast;

        /// <summary>
        /// The text annotations stack at the top right of the chart. IniAnnoText stores each label
        /// prefix in Tag, and later updates rebuild Text as Tag plus the current value.
        /// </summary>
        private TextAnnotation tA_IntTime = new TextAnnotation();

        private TextAnnotation tA_Modulation = new TextAnnotation();

        private TextAnnotation tA_ImportMeas = new TextAnnotation();

        private TextAnnotation tA_MOde = new TextAnnotation();

        private TextAnnotation tA_WF = new TextAnnotation();

        private TextAnnotation tA_DL = new TextAnnotation();

        private TextAnnotation tA_KalibFac = new TextAnnotation();

        private TextAnnotation tA_AddCounts = new TextAnnotation();

        private TextAnnotation tA_MaxCounts = new TextAnnotation();

        /// <summary>
        /// Cursor readout annotation. It is kept out of the annotations list, because its x
        /// position follows the mouse in axis units instead of a fixed slot.
        /// </summary>
        private TextAnnotation tA_MaxValue = new TextAnnotation();

        /// <summary>
        /// Dotted red reference lines. They are added only when b_IsKalibMode is set and are
        /// visible only in raw mode: vertical at x 120 and 200, horizontal at y 125.
        /// </summary>
        private VerticalLineAnnotation lA_Line120 = new VerticalLineAnnotation();

        private VerticalLineAnnotation lA_Line200 = new VerticalLineAnnotation();

        private HorizontalLineAnnotation lA_Line125 = new HorizontalLineAnnotation();

        /// <summary>
        /// X values for the 512 pixels: pixel indices in raw mode, or wavelengths in nm in
        /// calibrated mode. berechne_wellenlaenge refills them whenever the mode may have changed.
        /// </summary>
        private double[] wellenlaenge = new double[512];

        /// <summary>
        /// Calibration factor read from the device at each start. It enters the per-reading scale
        /// factor and the add-count offset.
        /// </summary>
        private double d_Kfactor = 1.0;

        /// <summary>
        /// Integration time in ms used for scaling, labels, export and raw file names.
        /// StartLiveMeas reads it back from the device; in continuous cycles it is taken from the
        /// spinner.
        /// </summary>
        private int i_TInt = 1;

        /// <summary>
        /// Gain multiplier set by the values worker: 1 for high gain, 5 for low gain. The raw
        /// export treats any value other than 1 as a setup that needs confirming.
        /// </summary>
        private int i_Gain = 1;

        /// <summary>
        /// Ordered list of stacked annotations. The list position picks both the vertical slot and
        /// the matching field of the semicolon-separated label resource.
        /// </summary>
        private List<Annotation> annotations = new List<Annotation>();

        /// <summary>
        /// Unit derived from the selected weighting-function name: W/m² when the name contains
        /// "W/m", otherwise mW/cm².
        /// </summary>
        private string s_Unit = "mW/cm²";

        /// <summary>
        /// One-shot 10 ms timer that retries starting a continuous cycle while a worker is still
        /// busy.
        /// </summary>
        private System.Windows.Forms.Timer tVorContiMeas = new System.Windows.Forms.Timer();

        /// <summary>
        /// One-shot 300 ms debounce timer. Each integration-time change in continuous mode restarts
        /// it, so the device is reconfigured once the spinner stops changing.
        /// </summary>
        private System.Windows.Forms.Timer tIChange = new System.Windows.Forms.Timer();

        private IContainer components;

        private TabControl tabControl1;

        private TabPage live_messung;

        private Label lbl_anzahl_importierte_messungen_progressbar;

        private GroupBox groupBox_kommentar;

        private TextBox textBox_kommentar;

        private Button btn_export_measurement;

        private GroupBox groupBox_messergebnisse;

        private Label lbl_E_GES;

        private Label label_E_UVC;

        private Label lbl_E_UVC;

        private Label label_E_VIS;

        private Label label_E_UVB;

        private Label label_E_ges;

        private Label lbl_E_VIS;

        private Label label_E_UVA;

        private Label lbl_E_UVB;

        private Label lbl_E_UVA;

        private GroupBox groupBox_einstellungen;

        private Button btn_messung_abbrechen;

        private GroupBox groupBox_messModus;

        private Button btn_start_dark_messungen;

        private Button btn_start_light_messungen;

        private CheckedListBox cLB_WFs;

        private GroupBox groupBox_integratiosnzeit;

        private Label lbl_t_Int_hinweis;

        private Label label_ms;

        private GroupBox groupBox_gain;

        private GroupBox gB_DarkCurrent;

        private GroupBox groupBox_mittelungen;

        private Chart c_Live;

        private SplitContainer splitContainer1;

        private TableLayoutPanel tableLayoutPanel1;

        private TableLayoutPanel tLP_Settings;

        private FlowLayoutPanel fLP_MeasResult;

        /// <summary>
        /// Integration time in ms, 10 to 10000 in steps of 10, as set in InitializeComponent.
        /// </summary>
        private NumericUpDown nUD_IntTime;

        private RadioButton rB_lowGain;

        private RadioButton rB_highGain;

        private RadioButton rB_modeRaw;

        private RadioButton rB_modeKalib;

        private RadioButton rB_dark_ohne;

        private RadioButton rB_dark_manuell;

        private RadioButton rB_dark_auto;

        private FlowLayoutPanel flowLayoutPanel3;

        private FlowLayoutPanel flowLayoutPanel4;

        /// <summary>
        /// Number of readings to average, 1 to 10, default 8. The device is asked for three more
        /// than this.
        /// </summary>
        private NumericUpDown nUD_Average;

        private FlowLayoutPanel flowLayoutPanel5;

        /// <summary>
        /// Runs the device's blocking live measurement and reports success through Cancelled.
        /// </summary>
        private BackgroundWorker bW_GetLiveMeas;

        /// <summary>
        /// Polls the device counter and reports each reading to the UI thread as progress.
        /// </summary>
        private BackgroundWorker bW_GetMeasValues;

        private GroupBox gB_WF;

        private PictureBox pB_Line;

        private TableLayoutPanel tLP_Save;

        private Button btn_export_Allmeasurements;

        private SplitContainer sC_Kalib;

        private Button b_LC5;

        private Button b_SaveDunkel;

        private Button b_SaveHell;

        private Label label5;

        private TextBox tB_Modul;

        private Label label6;

        private TextBox tB_Prozent;

        private Button b_HgNd;

        private GroupBox g_Kalib;

        private FlowLayoutPanel flowLayoutPanel2;

        private FlowLayoutPanel flowLayoutPanel1;

        private Button b_SaveFolder;

        private Label l_Path;

        private TextBox tB_Path;

        private ProgressBarSimple progressBarSimple1;

        private Button b_continusMeas;

        private ComboBox cB_RAW_ITime;

        /// <summary>
        /// Shows the latest step code from iErrorCode. LiveScope_Load hides it.
        /// </summary>
        private Label lError;

        private Label label7;

        private ToolTip toolTip1;

        /// <summary>
        /// Write-only progress marker: each acquisition step writes its own number. The label shows
        /// the current code, and on a change the tooltip shows the preceding one.
        /// </summary>
        private int iErrorCode
        {
            set
            {
                if (iELast != value)
                {
                    toolTip1.SetToolTip(lError, iELast.ToString());
                }

                lError.Text = value.ToString();
                iELast = value;
            }
        }

        /// <summary>
        /// Builds the form for an existing device connection. It copies the COM port into this
        /// form's controller and shows the device's integration time, divided by 100 when
        /// IS_PAD_2_0 is false, so a stored 5000 appears as 50 ms. It then clones the status strip,
        /// builds the annotations and the weighting-function list, and hooks both timers. Setting
        /// the spinner raises nUD_IntTime_ValueChanged before IniAnnoText runs, which is why
        /// CleasAnnoInfos checks Tag for null.
        /// </summary>
        internal LiveScope(UVPadControll _UVPadControll, StatusStrip _StatusStrip, PadInfos _PadInfos)
        {
            InitializeComponent();
            _padInfos = _PadInfos;
            _uvPadControll.COMPort = _UVPadControll.COMPort;
            _uvPadControll.TriggerNewMeasDataRecive = TriggerNewMesData;
            int deviceIntTime = _uvPadControll.i_IntegationTime;
            if (!SGlobals.IS_PAD_2_0)
            {
                deviceIntTime /= 100;
            }

            // Clamps into the spinner's 10 to 10000 range, because assigning an out-of-range Value
            // to a NumericUpDown throws. For example 3 becomes 10 and 20000 becomes 10000.
            nUD_IntTime.Value = ((deviceIntTime > (int)nUD_IntTime.Maximum) ? nUD_IntTime.Maximum : ((deviceIntTime < (int)nUD_IntTime.Minimum) ? nUD_IntTime.Minimum : deviceIntTime));
            i_IntTimelast = deviceIntTime;
            // The new strip is built from the caller's strip and docked at the bottom of this
            // form. Its progress bar is hidden and its language menu disabled while this form
            // exists.
            _statusStrip = new StatusStrip(_StatusStrip);
            _statusStrip.Dock = DockStyle.Bottom;
            _statusStrip.tS_ProgressBar.Visible = false;
            base.Controls.Add(_statusStrip);
            _statusStrip.tDDB_Language.Enabled = false;
            resize();
            IniAnnoText();
            CleasAnnoInfos();
            // Null names are skipped. The checked index of this list later becomes
            // _uvPadControll.i_WF.
            cLB_WFs.Items.Clear();
            string[] wirkfunktionALLE = _padInfos.wirkfunktionALLE;
            foreach (string item in wirkfunktionALLE)
            {
                if (item != null)
                {
                    cLB_WFs.Items.Add(item);
                }
            }

            // The first entry starts checked and decides the unit. The unit test reads
            // wirkfunktionALLE[0] directly, not the list item.
            if (cLB_WFs.Items.Count > 0)
            {
                cLB_WFs.SetItemChecked(0, value: true);
                if (_padInfos.wirkfunktionALLE[0].Contains("W/m"))
                {
                    s_Unit = "W/m²";
                }
                else
                {
                    s_Unit = "mW/cm²";
                }
            }

            // Retry and debounce timers. Both handlers stop their timer first, so each start gives
            // one tick.
            tVorContiMeas.Interval = 10;
            tVorContiMeas.Tick += TVorContiMeas_Tick;
            tIChange.Interval = 300;
            tIChange.Tick += TIChange_Tick;
            // Clears the series that the designer added, so the chart starts empty.
            setChart();
        }

        /// <summary>
        /// Applies the b_IsKalibMode setting. In calibration mode the side panel and the
        /// raw/calibrated selector are shown, and raw mode without dark correction at 100 ms is
        /// preselected. Otherwise the form stays in calibrated mode and the selector column shrinks
        /// to 1 percent. The band label texts depend on IS_PAD_E_2_0.
        /// </summary>
        private void LiveScope_Load(object sender, EventArgs e)
        {
            resize();
            lError.Visible = false;
            label7.Visible = false;
            sC_Kalib.Panel2Collapsed = !Settings.Default.b_IsKalibMode;
            if (Settings.Default.b_IsKalibMode)
            {
                groupBox_messModus.Visible = true;
                // Checking raw raises rB_modeRaw_CheckedChanged, which adjusts the dark options,
                // resets the chart and clears results.
                rB_modeRaw.Checked = true;
                rB_dark_ohne.Checked = true;
                nUD_IntTime.Value = 100m;
            }
            else
            {
                groupBox_messModus.Visible = false;
                rB_modeKalib.Checked = true;
                tLP_Settings.ColumnStyles[5].SizeType = SizeType.Percent;
                tLP_Settings.ColumnStyles[5].Width = 1f;
            }

            // The raw-export folder defaults to the user's documents folder.
            tB_Path.Text = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            if (!SGlobals.IS_PAD_E_2_0)
            {
                label_E_ges.Text = "GES (200-440nm) :";
                label_E_UVC.Text = "UVC (200-280nm) :";
                label_E_VIS.Text = "VIS (400-440nm) :";
            }
            else
            {
                label_E_ges.Text = "GES (240-480nm) :";
                label_E_UVC.Text = "UVC (240-280nm) :";
                label_E_VIS.Text = "VIS (400-480nm) :";
            }
        }

        /// <summary>
        /// Refuses to close while bW_GetLiveMeas is busy and explains why in the status strip.
        /// </summary>
        private void LiveScope_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (bW_GetLiveMeas.IsBusy)
            {
                e.Cancel = true;
                _statusStrip.SetEventText(true, LanguageR.AnnoText.s_NoCloseMeas);
            }
            else
            {
                base.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Rebuilds all chart annotations. It first removes everything, including the designer's,
        /// then stacks the nine list entries right-aligned at x 98 percent, 6 percent apart from y
        /// 2: entry 0 at 2 and entry 8 at 50. The negative width makes each box extend leftward
        /// from its anchor. Each Tag is the matching field of the semicolon-separated resource
        /// string, so that string needs at least nine fields in list order.
        /// </summary>
        private void IniAnnoText()
        {
            int annotationIndex = 0;
            c_Live.Annotations.Clear();
            annotations.Clear();
            annotations.Add(tA_Modulation);
            annotations.Add(tA_IntTime);
            annotations.Add(tA_ImportMeas);
            annotations.Add(tA_MOde);
            annotations.Add(tA_WF);
            annotations.Add(tA_DL);
            annotations.Add(tA_KalibFac);
            annotations.Add(tA_AddCounts);
            annotations.Add(tA_MaxCounts);
            // These start hidden. StartLiveMeas still updates their text.
            tA_DL.Visible = false;
            tA_KalibFac.Visible = false;
            tA_AddCounts.Visible = false;
            tA_MaxCounts.Visible = false;
            tA_MaxValue.Visible = false;
            foreach (TextAnnotation annotation in annotations)
            {
                annotation.X = 98.0;
                annotation.Width = -100.0;
                annotation.Y = 2 + annotationIndex * 6;
                annotation.ForeColor = SystemColors.ControlDark;
                annotation.Alignment = ContentAlignment.MiddleRight;
                annotation.AllowTextEditing = true;
                annotation.Tag = LanguageR.GUITexte.s_AnnotationLiveScope.Split(';')[annotationIndex];
                annotation.Text = annotation.Tag?.ToString() + "---";
                annotation.Font = new Font(annotation.Font, FontStyle.Italic);
                c_Live.Annotations.Add(annotation);
                annotationIndex++;
            }

            // The lines are anchored in axis units and clipped to the plot area, and IsInfinitive
            // stretches each across the whole area.
            if (Settings.Default.b_IsKalibMode)
            {
                lA_Line125.AxisX = c_Live.ChartAreas[0].AxisX;
                lA_Line125.AxisY = c_Live.ChartAreas[0].AxisY;
                lA_Line125.ClipToChartArea = c_Live.ChartAreas[0].Name;
                lA_Line125.AnchorX = 0.0;
                lA_Line125.AnchorY = 125.0;
                lA_Line125.LineColor = Color.Red;
                lA_Line125.IsInfinitive = true;
                lA_Line125.LineDashStyle = ChartDashStyle.Dot;
                c_Live.Annotations.Add(lA_Line125);
                lA_Line200.AxisX = c_Live.ChartAreas[0].AxisX;
                lA_Line200.AxisY = c_Live.ChartAreas[0].AxisY;
                lA_Line200.ClipToChartArea = c_Live.ChartAreas[0].Name;
                lA_Line200.AnchorX = 200.0;
                lA_Line200.AnchorY = 0.0;
                lA_Line200.LineColor = Color.Red;
                lA_Line200.IsInfinitive = true;
                lA_Line200.LineDashStyle = ChartDashStyle.Dot;
                c_Live.Annotations.Add(lA_Line200);
                lA_Line120.AxisX = c_Live.ChartAreas[0].AxisX;
                lA_Line120.AxisY = c_Live.ChartAreas[0].AxisY;
                lA_Line120.ClipToChartArea = c_Live.ChartAreas[0].Name;
                lA_Line120.AnchorX = 120.0;
                lA_Line120.AnchorY = 0.0;
                lA_Line120.LineColor = Color.Red;
                lA_Line120.IsInfinitive = true;
                lA_Line120.LineDashStyle = ChartDashStyle.Dot;
                c_Live.Annotations.Add(lA_Line120);
                lA_Line125.Visible = rB_modeRaw.Checked;
                lA_Line120.Visible = rB_modeRaw.Checked;
                lA_Line200.Visible = rB_modeRaw.Checked;
            }

            // X is tied to AxisX so that CurserMove can place the readout at an axis value. Y
            // stays in chart-relative percent.
            tA_MaxValue.X = 98.0;
            tA_MaxValue.Width = -100.0;
            tA_MaxValue.Y = 32.0;
            tA_MaxValue.ForeColor = Color.Green;
            tA_MaxValue.Alignment = ContentAlignment.MiddleRight;
            tA_MaxValue.AllowTextEditing = true;
            tA_MaxValue.Text = tA_MaxValue.Tag?.ToString() + "---";
            tA_MaxValue.Font = new Font(tA_MaxValue.Font, FontStyle.Italic);
            tA_MaxValue.AxisX = c_Live.ChartAreas[0].AxisX;
            c_Live.Annotations.Add(tA_MaxValue);
        }

        /// <summary>
        /// Takes the text first and the error flag second, the reverse of SetEventText.
        /// </summary>
        private void SetStipText(string text, bool errror)
        {
            _statusStrip.SetEventText(errror, text);
        }

        private void LiveScope_Resize(object sender, EventArgs e)
        {
            resize();
        }

        private void LiveScope_ResizeEnd(object sender, EventArgs e)
        {
            resize();
        }

        /// <summary>
        /// Centres the count label over the progress bar by offsetting half of each size. For
        /// example, a bar at x 100 with width 200 and a label 60 wide put the label at x 170.
        /// </summary>
        private void resize()
        {
            int x = progressBarSimple1.Location.X + progressBarSimple1.Bounds.Width / 2 - lbl_anzahl_importierte_messungen_progressbar.Bounds.Width / 2;
            int y = progressBarSimple1.Location.Y + progressBarSimple1.Bounds.Height / 2 - lbl_anzahl_importierte_messungen_progressbar.Bounds.Height / 2;
            lbl_anzahl_importierte_messungen_progressbar.Location = new Point(x, y);
        }

        /// <summary>
        /// Asks for a target path, deletes any existing file there and creates it empty. It returns
        /// the path, or string.Empty on cancel or on any file error after showing an error box, so
        /// callers test for string.Empty.
        /// </summary>
        private string createFile(string file_type)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.RestoreDirectory = true;
            switch (file_type)
            {
                case "csv":
                    saveFileDialog.Filter = "CSV file (*.csv)|*.csv| All files (*.*)|*.*";
                    break;
                case "txt":
                    saveFileDialog.Filter = "Text files (*.txt)|*.txt| All files (*.*)|*.*";
                    break;
                default:
                    saveFileDialog.Filter = "All files (*.*)|*.*";
                    break;
            }

            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    FileInfo fileInfo = new FileInfo(saveFileDialog.FileName);
                    // Deleting first makes the later File.OpenWrite start from an empty file.
                    // OpenWrite alone writes over an existing file in place and would leave the
                    // tail of a longer old file.
                    if (fileInfo.Exists)
                    {
                        File.Delete(saveFileDialog.FileName);
                    }

                    using (StreamWriter streamWriter = new StreamWriter(File.OpenWrite(saveFileDialog.FileName)))
                    {
                        streamWriter.Dispose();
                        streamWriter.Close();
                        return saveFileDialog.FileName;
                    }
                }
                catch
                {
                    ShowMessageBox(LanguageR.AnnoText.e_ExportError2, MessageBoxIcon.Hand);
                    return string.Empty;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Writes one semicolon-separated CSV for both export buttons; exportAll is true for the "all"
        /// button. Header labels come from the localized row-header resource and are consumed in
        /// order through the running index labelIndex. Then follow the settings, the band results, the
        /// averaged spectrum and, with exportAll, every single reading's timestamp, modulation and
        /// spectrum. Branches that write no line still advance labelIndex so later labels stay aligned.
        /// </summary>
        private void btn_export_measurements_Click(object sender, EventArgs e)
        {
            base.Cursor = Cursors.WaitCursor;
            string filePath = createFile("csv");
            // Each resource line ends with '$' before the CR. That pair becomes a field separator,
            // and splitting on LF then yields one label per entry.
            string[] headerLabels = LanguageR.CSVText.s_RowHederLiveAll.Replace("$\r", ";").Split('\n');
            int labelIndex = 0;
            bool isGerman = false;
            // A German UI selects the German calibration date strings below.
            if (SGlobals.ausgewaehlteSprache == "DE")
            {
                isGerman = true;
            }

            bool exportAll = sender == btn_export_Allmeasurements;
            // An empty path means the dialog was cancelled or the file could not be created.
            if (!(filePath != string.Empty))
            {
                ShowMessageBox(LanguageR.AnnoText.e_ExportFailed, MessageBoxIcon.Hand);
                base.Cursor = Cursors.Default;
                return;
            }

            try
            {
                using (StreamWriter streamWriter = new StreamWriter(File.OpenWrite(filePath)))
                {
                    System.Threading.Thread.Sleep(100);
                    streamWriter.Write(headerLabels[labelIndex++] + _padInfos.geraeteName + Environment.NewLine);
                    string version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
                    streamWriter.Write(headerLabels[labelIndex++] + version.Remove(version.LastIndexOf('.')) + Environment.NewLine);
                    streamWriter.Write(_padInfos.geraeteName + headerLabels[labelIndex++] + _padInfos.uvpad_Serienummer + Environment.NewLine);
                    if (isGerman)
                    {
                        streamWriter.Write(headerLabels[labelIndex++] + _padInfos.uvpad_kali_am_de + Environment.NewLine);
                    }
                    else
                    {
                        streamWriter.Write(headerLabels[labelIndex++] + _padInfos.uvpad_kali_am_en + Environment.NewLine);
                    }

                    if (isGerman)
                    {
                        streamWriter.Write(headerLabels[labelIndex++] + _padInfos.uvpad_kali_bis_de + Environment.NewLine + Environment.NewLine);
                    }
                    else
                    {
                        streamWriter.Write(headerLabels[labelIndex++] + _padInfos.uvpad_kali_bis_en + Environment.NewLine + Environment.NewLine);
                    }

                    streamWriter.Write(headerLabels[labelIndex++] + _measData_Calc.dt_TimeStamp.ToString("G") + Environment.NewLine);
                    if (rB_highGain.Checked)
                    {
                        streamWriter.Write(headerLabels[labelIndex++] + "High gain" + Environment.NewLine);
                    }
                    else
                    {
                        streamWriter.Write(headerLabels[labelIndex++] + "Low gain" + Environment.NewLine);
                    }

                    streamWriter.Write(headerLabels[labelIndex++] + nUD_Average.Value.ToString() + Environment.NewLine);
                    if (rB_modeKalib.Checked)
                    {
                        streamWriter.Write(headerLabels[labelIndex++] + rB_modeKalib.Text + Environment.NewLine);
                    }
                    else
                    {
                        streamWriter.Write(headerLabels[labelIndex++] + rB_modeRaw.Text + Environment.NewLine);
                    }

                    if (rB_dark_auto.Checked)
                    {
                        streamWriter.Write(headerLabels[labelIndex++] + rB_dark_auto.Text + Environment.NewLine);
                    }
                    else if (rB_dark_manuell.Checked)
                    {
                        streamWriter.Write(headerLabels[labelIndex++] + rB_dark_manuell.Text + Environment.NewLine);
                    }
                    else
                    {
                        streamWriter.Write(headerLabels[labelIndex++] + rB_dark_ohne.Text + Environment.NewLine);
                    }

                    streamWriter.Write(headerLabels[labelIndex++] + _measData_Calc.wirkfunktionInMessung + Environment.NewLine);
                    streamWriter.Write(headerLabels[labelIndex++] + textBox_kommentar.Text.Replace(";", ",") + Environment.NewLine + Environment.NewLine);
                    // For a calibrated export, six labels are written: a heading, then total,
                    // VIS, UVA, UVB and UVC. These take band indexes 3, 0, 1 and 2, because
                    // calculate_UV_ranges stores UVA, UVB, UVC, VIS. In raw mode the six labels
                    // are skipped by adding 6.
                    if (rB_modeKalib.Checked)
                    {
                        string unitSuffix = ";" + _measData_Calc.s_MeasUnitIrradiance + Environment.NewLine;
                        streamWriter.Write(headerLabels[labelIndex++] + Environment.NewLine);
                        streamWriter.Write(headerLabels[labelIndex++] + _measData_Calc.d_values_MaxBes_Total.ToString("F2") + unitSuffix);
                        streamWriter.Write(headerLabels[labelIndex++] + _measData_Calc.d_values_MaxBes_MaxDosis[3].ToString("F2") + unitSuffix);
                        streamWriter.Write(headerLabels[labelIndex++] + _measData_Calc.d_values_MaxBes_MaxDosis[0].ToString("F2") + unitSuffix);
                        streamWriter.Write(headerLabels[labelIndex++] + _measData_Calc.d_values_MaxBes_MaxDosis[1].ToString("F2") + unitSuffix);
                        streamWriter.Write(headerLabels[labelIndex++] + _measData_Calc.d_values_MaxBes_MaxDosis[2].ToString("F2") + unitSuffix);
                        streamWriter.Write(Environment.NewLine);
                    }
                    else
                    {
                        labelIndex += 6;
                    }

                    // The light integration time is written first. The dark run's time follows
                    // only in manual dark mode; otherwise its label is skipped.
                    streamWriter.Write(headerLabels[labelIndex++] + _measData_Calc.l_integrationszeit_t + ";[ms]" + Environment.NewLine);
                    if (rB_dark_manuell.Checked)
                    {
                        streamWriter.Write(headerLabels[labelIndex++] + _measDataDark_Calc.l_integrationszeit_t + ";[ms]" + Environment.NewLine + Environment.NewLine);
                    }
                    else
                    {
                        labelIndex++;
                    }

                    streamWriter.Write(Environment.NewLine + headerLabels[labelIndex++] + Environment.NewLine);
                    // With exportAll a timestamp row is written, one column per reading; otherwise its
                    // label is skipped.
                    if (exportAll)
                    {
                        streamWriter.Write(headerLabels[labelIndex++] + ";");
                        for (int i = 0; i < i_anzahl_importierteMessungen; i++)
                        {
                            streamWriter.Write(_measData_UvPad[i].dt_TimeStamp.ToString("G") + ";");
                        }

                        streamWriter.Write(Environment.NewLine);
                    }
                    else
                    {
                        labelIndex++;
                    }

                    // Modulation row: the result's value, which is the maximum over readings, then
                    // each reading's own value with exportAll.
                    streamWriter.Write(headerLabels[labelIndex++] + _measData_Calc.l_aussteuerungInProzent + ";");
                    if (exportAll)
                    {
                        for (int j = 0; j < i_anzahl_importierteMessungen; j++)
                        {
                            streamWriter.Write(_measData_UvPad[j].l_aussteuerungInProzent + ";");
                        }
                    }

                    streamWriter.Write(Environment.NewLine);
                    // Column header row, built inside the reading loop. The first pass writes the
                    // x and averaged-value headers. A single export ends the row there; the "all"
                    // export adds one header per reading and ends the row after the last.
                    for (int k = 0; k < i_anzahl_importierteMessungen; k++)
                    {
                        if (k == 0)
                        {
                            if (rB_modeRaw.Checked)
                            {
                                streamWriter.Write(headerLabels[labelIndex++].Replace(';', ' ') + "[Pixel];" + headerLabels[labelIndex++].Replace(';', ' ') + " [Counts];");
                            }
                            else
                            {
                                streamWriter.Write(headerLabels[labelIndex++].Replace(';', ' ') + "[nm];" + headerLabels[labelIndex++].Replace(';', ' ') + "[" + _measData_Calc.s_MeasUnitIrradiance.Replace("²", "2") + "/nm];");
                            }
                        }

                        if (!exportAll)
                        {
                            streamWriter.Write(Environment.NewLine);
                            break;
                        }

                        if (rB_modeRaw.Checked)
                        {
                            // labelIndex is not advanced here, so every raw reading column reuses the
                            // same label with its own number.
                            streamWriter.Write(headerLabels[labelIndex].Replace(';', ' ') + " #" + (k + 1) + " [Counts];");
                            if (k + 1 == i_anzahl_importierteMessungen)
                            {
                                streamWriter.Write(Environment.NewLine);
                            }
                        }
                        else
                        {
                            streamWriter.Write("Spek #" + (k + 1) + " [" + _measData_UvPad[k].s_MeasUnitIrradiance.Replace("²", "2") + "/nm];");
                            if (k + 1 == i_anzahl_importierteMessungen)
                            {
                                streamWriter.Write(Environment.NewLine);
                            }
                        }
                    }

                    // Per-pixel weighting values from the device. They weight the dark-corrected
                    // single readings in calibrated manual-dark exports.
                    long[] l_Wirkfunktion = _uvPadControll.l_Wirkfunktion;
                    // One row per pixel: the x value with one decimal, the averaged value, then
                    // each reading with exportAll. In manual dark mode, reading m has dark reading m
                    // subtracted; calibrated exports also multiply that difference by the
                    // weighting value.
                    for (int pixel = 0; pixel < 512; pixel++)
                    {
                        streamWriter.Write(wellenlaenge[pixel].ToString("F1") + ";" + _measData_Calc.s_MeasSeries.Points[pixel].YValues[0] + ";");
                        if (exportAll)
                        {
                            for (int m = 0; m < i_anzahl_importierteMessungen; m++)
                            {
                                if (rB_modeKalib.Checked && rB_dark_manuell.Checked)
                                {
                                    streamWriter.Write((_measData_UvPad[m].s_MeasSeries.Points[pixel].YValues[0] - _measDataDark_UvPad[m].s_MeasSeries.Points[pixel].YValues[0]) * l_Wirkfunktion[pixel] + ";");
                                }
                                else if (rB_modeRaw.Checked && rB_dark_manuell.Checked)
                                {
                                    streamWriter.Write(_measData_UvPad[m].s_MeasSeries.Points[pixel].YValues[0] - _measDataDark_UvPad[m].s_MeasSeries.Points[pixel].YValues[0] + ";");
                                }
                                else
                                {
                                    streamWriter.Write(_measData_UvPad[m].s_MeasSeries.Points[pixel].YValues[0] + ";");
                                }
                            }
                        }

                        streamWriter.Write(Environment.NewLine);
                    }

                    streamWriter.Write(Environment.NewLine);
                    // Raw manual-dark exports add a dark block. Its labels use the fixed indexes
                    // 25, 20, 21, 23 and 26 instead of labelIndex, so these positions in the resource
                    // list must stay stable.
                    if (rB_modeRaw.Checked && rB_dark_manuell.Checked)
                    {
                        streamWriter.Write("[" + headerLabels[25] + "]" + Environment.NewLine);
                        if (exportAll)
                        {
                            streamWriter.Write(headerLabels[20] + ";");
                            for (int n = 0; n < i_anzahl_importierteMessungen; n++)
                            {
                                streamWriter.Write(_measDataDark_UvPad[n].dt_TimeStamp.ToString("G") + ";");
                            }

                            streamWriter.Write(Environment.NewLine);
                        }

                        streamWriter.Write(headerLabels[21] + _measDataDark_Calc.l_aussteuerungInProzent + ";");
                        if (exportAll)
                        {
                            for (int readingIndex = 0; readingIndex < i_anzahl_importierteMessungen; readingIndex++)
                            {
                                streamWriter.Write(_measDataDark_UvPad[readingIndex].l_aussteuerungInProzent + ";");
                            }
                        }

                        streamWriter.Write(Environment.NewLine);
                        // Recomputes the x values for the current mode before writing the dark
                        // rows.
                        berechne_wellenlaenge();
                        for (int readingIndex = 0; readingIndex < i_anzahl_importierteMessungen; readingIndex++)
                        {
                            if (readingIndex == 0)
                            {
                                if (rB_modeRaw.Checked)
                                {
                                    streamWriter.Write(headerLabels[23].Replace(';', ' ') + "[Pixel];" + headerLabels[26].Replace(';', ' ') + " [Counts];");
                                }
                                else
                                {
                                    streamWriter.Write(headerLabels[23].Replace(';', ' ') + "[nm];" + headerLabels[26].Replace(';', ' ') + "[" + _measData_Calc.s_MeasUnitIrradiance.Replace("²", "2") + "/nm];");
                                }
                            }

                            if (!exportAll)
                            {
                                streamWriter.Write(Environment.NewLine);
                                break;
                            }

                            if (rB_modeRaw.Checked)
                            {
                                if (readingIndex + 1 == i_anzahl_importierteMessungen)
                                {
                                    streamWriter.Write("Dark #" + (readingIndex + 1) + " [Counts];" + Environment.NewLine);
                                }
                                else
                                {
                                    streamWriter.Write("Dark #" + (readingIndex + 1) + " [Counts];");
                                }
                            }
                            else
                            {
                                streamWriter.Write("Dark #" + (readingIndex + 1) + " " + _measDataDark_UvPad[readingIndex].s_MeasUnitIrradiance.Replace("²", "2") + "/nm;");
                                if (readingIndex + 1 == i_anzahl_importierteMessungen)
                                {
                                    streamWriter.Write(Environment.NewLine);
                                }
                            }
                        }

                        for (int pixel = 0; pixel < 512; pixel++)
                        {
                            // Dark rows use _measDataDark_Calc as the averaged column, then each
                            // stored dark reading with exportAll.
                            streamWriter.Write(wellenlaenge[pixel].ToString("F1") + ";" + _measDataDark_Calc.s_MeasSeries.Points[pixel].YValues[0] + ";");
                            if (exportAll)
                            {
                                for (int readingIndex = 0; readingIndex < i_anzahl_importierteMessungen; readingIndex++)
                                {
                                    streamWriter.Write(_measDataDark_UvPad[readingIndex].s_MeasSeries.Points[pixel].YValues[0] + ";");
                                }
                            }

                            streamWriter.Write(Environment.NewLine);
                        }
                    }

                    streamWriter.Flush();
                    streamWriter.Close();
                    streamWriter.Dispose();
                    streamWriter.Close();
                }
            }
            catch
            {
                // Any exception while writing shows one generic export error, and the file written
                // so far stays on disk.
                ShowMessageBox(LanguageR.AnnoText.e_ExportError2, MessageBoxIcon.Hand);
            }

            base.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Snaps the value to a multiple of 10. Decimal rounding is to even, so 123 becomes 120,
        /// 125 becomes 120 and 135 becomes 140. The assignment raises this handler again with the
        /// snapped value.
        /// </summary>
        private void nUD_IntTime_ValueChanged(object sender, EventArgs e)
        {
            nUD_IntTime.Focus();
            if (nUD_IntTime.Value % 10m > 0m)
            {
                nUD_IntTime.Value = Math.Round(nUD_IntTime.Value / 10m, 0) * 10m;
            }

            bITimeChange = true;
            // In continuous mode the change is only recorded and the debounce timer restarted.
            // Otherwise the displayed results are cleared because they no longer match the
            // setting.
            if (b_ContiMeasMode)
            {
                tIChange.Stop();
                tIChange.Start();
                return;
            }

            ClearMeasurments();
        }

        /// <summary>
        /// Fires 300 ms after the last integration-time change in continuous mode. It breaks the
        /// device's live measurement, requests cancellation of both workers and calls
        /// ContiConiMeas. ContiConiMeas retries until both workers are idle and then writes the
        /// pending time.
        /// </summary>
        private void TIChange_Tick(object sender, EventArgs e)
        {
            tIChange.Enabled = false;
            _uvPadControll.BreakLiveMeas();
            bW_GetLiveMeas.CancelAsync();
            bW_GetMeasValues.CancelAsync();
            base.Cursor = Cursors.WaitCursor;
            ContiConiMeas();
        }

        /// <summary>
        /// Writes the spinner value to the device only when it differs from i_IntTimelast, then
        /// reads the value back, divided by 100 when IS_PAD_2_0 is false. If the readback differs,
        /// it reports an error, sets the spinner to the device's value and returns false; otherwise
        /// it returns true.
        /// </summary>
        private bool setIntTime()
        {
            if ((int)nUD_IntTime.Value != i_IntTimelast)
            {
                // Same snap to a multiple of 10 as the ValueChanged handler.
                if (nUD_IntTime.Value % 10m > 0m)
                {
                    nUD_IntTime.Value = Math.Round(nUD_IntTime.Value / 10m, 0) * 10m;
                }

                _uvPadControll.i_IntegationTime = (int)nUD_IntTime.Value;
                i_IntTimelast = (int)nUD_IntTime.Value;
                _uvPadControll.UpdatePadDisplay();
                int deviceIntTime = _uvPadControll.i_IntegationTime;
                if (!SGlobals.IS_PAD_2_0)
                {
                    deviceIntTime /= 100;
                }

                if (deviceIntTime != (int)nUD_IntTime.Value)
                {
                    SetStipText(LanguageR.AnnoText.e_ErrorWihleSet, errror: true);
                    // Clamped like in the constructor. The assignment raises ValueChanged, which
                    // clears the displayed results.
                    nUD_IntTime.Value = ((deviceIntTime > (int)nUD_IntTime.Maximum) ? nUD_IntTime.Maximum : ((deviceIntTime < (int)nUD_IntTime.Minimum) ? nUD_IntTime.Minimum : deviceIntTime));
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Sets which controls are usable in each phase. Both start phases lock settings and
        /// exports and enable only Cancel. Both finished phases unlock the settings; exports are
        /// enabled after a light run and disabled after a dark run. user_abbruch also hides the
        /// progress display, and export_sperren disables only the exports. The dark start button is
        /// enabled only with manual dark correction.
        /// </summary>
        private void set_buttonStates(ButtonStade zustand)
        {
            switch (zustand)
            {
                case ButtonStade.start_light_messung:
                    groupBox_integratiosnzeit.Enabled = false;
                    groupBox_gain.Enabled = false;
                    groupBox_mittelungen.Enabled = false;
                    groupBox_messModus.Enabled = false;
                    gB_DarkCurrent.Enabled = false;
                    gB_WF.Enabled = false;
                    cLB_WFs.Enabled = false;
                    btn_messung_abbrechen.Enabled = true;
                    btn_start_light_messungen.Enabled = false;
                    btn_start_dark_messungen.Enabled = false;
                    btn_export_measurement.Enabled = false;
                    btn_export_Allmeasurements.Enabled = false;
                    break;
                case ButtonStade.start_dark_messung:
                    groupBox_integratiosnzeit.Enabled = false;
                    groupBox_gain.Enabled = false;
                    groupBox_mittelungen.Enabled = false;
                    groupBox_messModus.Enabled = false;
                    gB_DarkCurrent.Enabled = false;
                    gB_WF.Enabled = false;
                    cLB_WFs.Enabled = false;
                    btn_messung_abbrechen.Enabled = true;
                    btn_start_light_messungen.Enabled = false;
                    btn_start_dark_messungen.Enabled = false;
                    btn_export_measurement.Enabled = false;
                    btn_export_Allmeasurements.Enabled = false;
                    break;
                case ButtonStade.light_messung_beendet:
                    groupBox_integratiosnzeit.Enabled = true;
                    groupBox_gain.Enabled = true;
                    groupBox_mittelungen.Enabled = true;
                    groupBox_messModus.Enabled = true;
                    gB_DarkCurrent.Enabled = true;
                    gB_WF.Enabled = true;
                    cLB_WFs.Enabled = true;
                    btn_messung_abbrechen.Enabled = false;
                    btn_start_light_messungen.Enabled = true;
                    if (rB_dark_manuell.Checked)
                    {
                        btn_start_dark_messungen.Enabled = true;
                    }
                    else
                    {
                        btn_start_dark_messungen.Enabled = false;
                    }

                    btn_export_measurement.Enabled = true;
                    btn_export_Allmeasurements.Enabled = true;
                    break;
                case ButtonStade.dark_messung_beendet:
                    groupBox_integratiosnzeit.Enabled = true;
                    groupBox_gain.Enabled = true;
                    groupBox_mittelungen.Enabled = true;
                    groupBox_messModus.Enabled = true;
                    gB_DarkCurrent.Enabled = true;
                    gB_WF.Enabled = true;
                    cLB_WFs.Enabled = true;
                    btn_messung_abbrechen.Enabled = false;
                    btn_start_light_messungen.Enabled = true;
                    if (rB_dark_manuell.Checked)
                    {
                        btn_start_dark_messungen.Enabled = true;
                    }
                    else
                    {
                        btn_start_dark_messungen.Enabled = false;
                    }

                    btn_export_measurement.Enabled = false;
                    btn_export_Allmeasurements.Enabled = false;
                    break;
                case ButtonStade.user_abbruch:
                    groupBox_integratiosnzeit.Enabled = true;
                    groupBox_gain.Enabled = true;
                    groupBox_mittelungen.Enabled = true;
                    groupBox_messModus.Enabled = true;
                    gB_DarkCurrent.Enabled = true;
                    gB_WF.Enabled = true;
                    cLB_WFs.Enabled = true;
                    btn_messung_abbrechen.Enabled = false;
                    btn_export_measurement.Enabled = false;
                    btn_export_Allmeasurements.Enabled = false;
                    // After a cancel in manual dark mode the light button stays disabled, so a new
                    // dark run has to come first; otherwise the light button is enabled again.
                    if (rB_dark_manuell.Checked)
                    {
                        btn_start_dark_messungen.Enabled = true;
                        btn_start_light_messungen.Enabled = false;
                    }
                    else
                    {
                        btn_start_dark_messungen.Enabled = false;
                        btn_start_light_messungen.Enabled = true;
                    }

                    progressBarSimple1.Visible = false;
                    lbl_anzahl_importierte_messungen_progressbar.Visible = false;
                    break;
                case ButtonStade.export_sperren:
                    btn_export_measurement.Enabled = false;
                    btn_export_Allmeasurements.Enabled = false;
                    break;
            }

            // The four raw-export buttons follow the "export all" button, so they are usable
            // exactly when the CSV exports are.
            b_SaveDunkel.Enabled = btn_export_Allmeasurements.Enabled;
            b_SaveHell.Enabled = btn_export_Allmeasurements.Enabled;
            b_LC5.Enabled = btn_export_Allmeasurements.Enabled;
            b_HgNd.Enabled = btn_export_Allmeasurements.Enabled;
        }

        /// <summary>
        /// Scales the bar to the number of readings to average and shows "[ 0 / n ]" over it. The
        /// label is brought to the front so the bar does not hide it.
        /// </summary>
        private void Init_progressBar()
        {
            progressBarSimple1.d_MIN = 0.0;
            progressBarSimple1.d_MAX = (int)nUD_Average.Value;
            progressBarSimple1.d_Value = 0.0;
            lbl_anzahl_importierte_messungen_progressbar.Text = "[ 0 / " + nUD_Average.Value + " ] ";
            lbl_anzahl_importierte_messungen_progressbar.BackColor = Color.Transparent;
            progressBarSimple1.Visible = true;
            lbl_anzahl_importierte_messungen_progressbar.Visible = true;
            lbl_anzahl_importierte_messungen_progressbar.BringToFront();
        }

        /// <summary>
        /// Resets the band labels to a placeholder in the current unit and the value annotations to
        /// their prefix with a dash. The Tag check skips the annotations while IniAnnoText has not
        /// yet set their tags.
        /// </summary>
        private void CleasAnnoInfos()
        {
            lbl_E_UVC.Text = "-,-- " + s_Unit;
            lbl_E_UVB.Text = "-,-- " + s_Unit;
            lbl_E_UVA.Text = "-,-- " + s_Unit;
            lbl_E_VIS.Text = "-,-- " + s_Unit;
            lbl_E_GES.Text = "-,-- " + s_Unit;
            if (tA_AddCounts.Tag != null)
            {
                tA_AddCounts.Text = tA_AddCounts.Tag.ToString() + "-";
                tA_ImportMeas.Text = tA_ImportMeas.Tag.ToString() + "-";
                tA_Modulation.Text = tA_Modulation.Tag.ToString() + "- ";
                tA_DL.Text = tA_DL.Tag.ToString() + "-,--";
                tA_KalibFac.Text = tA_KalibFac.Tag.ToString() + "-,--";
                tA_MaxCounts.Text = tA_MaxCounts.Tag.ToString() + "-";
                tA_MOde.Text = tA_MOde.Tag.ToString() + "*";
                tA_IntTime.Text = tA_IntTime.Tag.ToString() + "-";
            }
        }

        /// <summary>
        /// Sets axis ranges for the coming run and removes all series. Dark and calibrated runs
        /// round the wavelength limits to 10 nm: a minimum of 196.3 becomes 200 and a maximum of
        /// 484.6 becomes 480. Dark runs then autoscale Y without forcing zero, and calibrated runs
        /// fix Y to 0 to 1 until data arrives. Raw mode shows pixels 0 to 511 with 37-pixel steps.
        /// </summary>
        private void setChart()
        {
            if (b_idDarkMeas)
            {
                c_Live.ChartAreas[0].AxisY.Maximum = 1.0;
                c_Live.ChartAreas[0].AxisX.Minimum = (int)(Math.Round(SGlobals._padInfos.wellenlaenge.Min() / 10.0, 0, MidpointRounding.AwayFromZero) * 10.0);
                c_Live.ChartAreas[0].AxisX.Maximum = (int)(Math.Round(SGlobals._padInfos.wellenlaenge.Max() / 10.0, 0) * 10.0);
                c_Live.ChartAreas[0].AxisX.Interval = 20.0;
                // NaN returns the limit to automatic scaling.
                c_Live.ChartAreas[0].AxisY.Maximum = double.NaN;
                c_Live.ChartAreas[0].AxisY.Minimum = double.NaN;
                c_Live.ChartAreas[0].AxisY.IsStartedFromZero = false;
            }
            else if (rB_modeKalib.Checked)
            {
                c_Live.ChartAreas[0].AxisY.Maximum = 1.0;
                c_Live.ChartAreas[0].AxisX.Minimum = (int)(Math.Round(SGlobals._padInfos.wellenlaenge.Min() / 10.0, 0, MidpointRounding.AwayFromZero) * 10.0);
                c_Live.ChartAreas[0].AxisX.Maximum = (int)(Math.Round(SGlobals._padInfos.wellenlaenge.Max() / 10.0, 0) * 10.0);
                c_Live.ChartAreas[0].AxisX.Interval = 20.0;
                c_Live.ChartAreas[0].AxisY.Maximum = 1.0;
                c_Live.ChartAreas[0].AxisY.Minimum = 0.0;
                c_Live.ChartAreas[0].AxisX.Title = "λ[nm]";
                c_Live.ChartAreas[0].AxisY.Title = "E[ " + s_Unit + "/nm ]";
            }

            else
            {
                c_Live.ChartAreas[0].AxisX.Minimum = 0.0;
                c_Live.ChartAreas[0].AxisX.Maximum = 511.0;
                c_Live.ChartAreas[0].AxisX.Interval = 37.0;
                c_Live.ChartAreas[0].AxisY.Maximum = 4000.0;
                c_Live.ChartAreas[0].AxisY.Minimum = 0.0;
                c_Live.ChartAreas[0].AxisX.Title = "Pixel";
                c_Live.ChartAreas[0].AxisY.Title = "Counts";
            }

            // With VariableCount, the chart chooses the number of Y intervals from the axis size.
            c_Live.ChartAreas[0].AxisY.IntervalAutoMode = IntervalAutoMode.VariableCount;
            // Removing all series makes the progress handler add a fresh series for the first
            // reading.
            c_Live.Series.Clear();
        }

        /// <summary>
        /// Tests the COM port first; if the device does not answer, it shows a notice and closes
        /// the form. Otherwise it ends continuous mode, locks the controls, hides the cursor
        /// readout and clears the reading lists. In manual dark mode the stored dark readings are
        /// kept, because the light result subtracts them.
        /// </summary>
        private void btn_start_light_messungen_Click(object sender, EventArgs e)
        {
            if (!_uvPadControll.TestComPort(_uvPadControll.COMPort))
            {
                PupUpForms.NotConnectedMessage notConnectedMessage = new PupUpForms.NotConnectedMessage();
                notConnectedMessage.StartPosition = FormStartPosition.CenterParent;
                notConnectedMessage.ShowDialog();
                Close();
            }
            else
            {
                base.Cursor = Cursors.WaitCursor;
                b_ContiMeasMode = false;
                set_buttonStates(ButtonStade.start_light_messung);
                b_idDarkMeas = false;
                HideCurser();
                if (rB_dark_manuell.Checked)
                {
                    _measData_UvPad.Clear();
                }
                else
                {
                    _measDataDark_UvPad.Clear();
                    _measData_UvPad.Clear();
                }

                setChart();
                StartLiveMeas();
            }
        }

        /// <summary>
        /// Starts a dark run after a modal notice. Clearing both lists drops the previous dark
        /// reference before the new one is collected.
        /// </summary>
        private void btn_start_dark_messungen_Click(object sender, EventArgs e)
        {
            set_buttonStates(ButtonStade.start_dark_messung);
            ShowMessageBox(LanguageR.AnnoText.s_DarkMeas, MessageBoxIcon.Asterisk);
            b_idDarkMeas = true;
            _measDataDark_UvPad.Clear();
            _measData_UvPad.Clear();
            setChart();
            StartLiveMeas();
        }

        private void btn_messung_abbrechen_Click(object sender, EventArgs e)
        {
            BreakMeas();
        }

        /// <summary>
        /// Stops acquisition from the UI thread. It ends continuous mode, re-enables the continuous
        /// button, tells the device to break the live measurement and requests cancellation of both
        /// workers without waiting for them.
        /// </summary>
        private void BreakMeas()
        {
            b_ContiMeasMode = false;
            b_continusMeas.Enabled = true;
            _uvPadControll.BreakLiveMeas();
            bW_GetLiveMeas.CancelAsync();
            bW_GetMeasValues.CancelAsync();
            base.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Starts continuous raw acquisition. It forces one reading per start, no dark correction
        /// and raw mode, and those control changes clear the chart through their handlers. The
        /// first cycle starts like a normal run; later cycles are started by ContiConiMeas from the
        /// completion handlers.
        /// </summary>
        private void b_ContiMeas_Click(object sender, EventArgs e)
        {
            base.Cursor = Cursors.WaitCursor;
            nUD_Average.Value = 1m;
            rB_dark_ohne.Checked = true;
            rB_modeRaw.Checked = true;
            b_continusMeas.Enabled = false;
            set_buttonStates(ButtonStade.start_light_messung);
            b_idDarkMeas = false;
            HideCurser();
            i_ContiModeCount = 1;
            _measDataDark_UvPad.Clear();
            _measData_UvPad.Clear();
            b_ContiMeasMode = true;
            setChart();
            StartLiveMeas();
        }

        /// <summary>
        /// Prepares and starts one acquisition. It reads the calibration factor, wavelength step
        /// and gain-specific add counts from the device, rebuilds the x values, and sends
        /// integration time, weighting function and gain to the device. The device is asked for
        /// three more readings than are averaged, because bW_GetMeasValues_DoWork discards the
        /// first three; with 8 averages it imports 11.
        /// </summary>
        private void StartLiveMeas()
        {
            resize();
            Init_progressBar();
            CleasAnnoInfos();
            // Codes 1 and 2 bracket this setup, so a 1 left in the label means the workers were
            // not started.
            iErrorCode = 1;
            if (cLB_WFs.CheckedItems.Count < 0)
            {
                cLB_WFs.SetItemChecked(0, value: true);
            }

            d_Kfactor = _uvPadControll.d_KalibFac;
            tA_KalibFac.Text = tA_KalibFac.Tag.ToString() + d_Kfactor;
            deltaLambda_importiert = _uvPadControll.i_deltaLambda;
            tA_DL.Text = tA_DL.Tag.ToString() + deltaLambda_importiert;
            berechne_wellenlaenge();
            addCounts_ausUVpad = ((!rB_highGain.Checked) ? _uvPadControll.i_AddCounts_LowGain : _uvPadControll.i_AddCounts_HighGain);
            tA_AddCounts.Text = tA_AddCounts.Tag.ToString() + addCounts_ausUVpad;
            i_anzahl_importierteMessungen = (int)nUD_Average.Value;
            _uvPadControll.i_ImportMeasCount = (int)nUD_Average.Value + 3;
            i_anzahl_importierteMessungen = (int)nUD_Average.Value;
            // Resetting the last value forces setIntTime to write the time even when it is
            // unchanged.
            i_IntTimelast = 0;
            setIntTime();
            // First checked index, or 0 when nothing is checked.
            _uvPadControll.i_WF = ((cLB_WFs.CheckedIndices.Count <= 0) ? 0 : cLB_WFs.CheckedIndices[0]);
            // Reads the time back from the device, so i_TInt matches what the device holds. Values
            // for non-PAD-2.0 devices are divided by 100.
            i_TInt = _uvPadControll.i_IntegationTime;
            if (!SGlobals.IS_PAD_2_0)
            {
                i_TInt /= 100;
            }

            tA_IntTime.Text = tA_IntTime.Tag?.ToString() + i_TInt + " ms";
            tA_WF.Text = tA_WF.Tag?.ToString() + _padInfos.wirkfunktionALLE[_uvPadControll.i_WF];
            _uvPadControll.SetGain(rB_highGain.Checked);
            _uvPadControll.UpdatePadDisplay();
            tA_MOde.Text = tA_MOde.Tag?.ToString() + (rB_modeKalib.Checked ? rB_modeKalib.Text : rB_modeRaw.Text);
            // Zeroing the counter makes the values worker wait for the first reading of this run.
            _uvPadControll.NumberOfMeas = 0;
            // CancelAsync only requests cancellation. RunWorkerAsync below throws
            // InvalidOperationException if a worker is still busy.
            if (bW_GetLiveMeas.IsBusy)
            {
                bW_GetLiveMeas.CancelAsync();
            }

            if (bW_GetMeasValues.IsBusy)
            {
                bW_GetMeasValues.CancelAsync();
            }

            bW_GetLiveMeas.RunWorkerAsync();
            bW_GetMeasValues.RunWorkerAsync();
            iErrorCode = 2;
        }

        /// <summary>
        /// One-shot retry tick for a delayed continuous restart. It counts the attempt and, after
        /// more than 50 attempts (at least half a second at 10 ms each), stops continuous mode with
        /// a message. Otherwise it tries ContiConiMeas again.
        /// </summary>
        private void TVorContiMeas_Tick(object sender, EventArgs e)
        {
            tVorContiMeas.Stop();
            iLiveErrorCount++;
            iErrorCode = 3;
            if (iLiveErrorCount > 50)
            {
                iErrorCode = 4;
                MessageBox.Show(LanguageR.AnnoText.s_LiveMeasBrak);
                bW_GetLiveMeas.CancelAsync();
                bW_GetMeasValues.CancelAsync();
                b_ContiMeasMode = false;
                b_continusMeas.Enabled = true;
            }
            else
            {
                ContiConiMeas();
            }
        }

        /// <summary>
        /// Starts the next continuous cycle once both workers are idle; if either is busy, it
        /// re-arms the retry timer and returns. Otherwise it clears the reading list, blocks the UI
        /// thread for 200 ms, writes a pending integration time and starts both workers. The import
        /// count is set to 100, so a cycle yields up to 97 readings after the three skipped ones.
        /// </summary>
        private void ContiConiMeas()
        {
            tVorContiMeas.Enabled = false;
            if (bW_GetLiveMeas.IsBusy || bW_GetMeasValues.IsBusy)
            {
                tVorContiMeas.Enabled = true;
                return;
            }

            iLiveErrorCount = 0;
            _measData_UvPad.Clear();
            iErrorCode = 5;
            Task.Delay(200).Wait();
            // Re-enables the integration-time group that set_buttonStates locked, so the time can
            // be changed while continuous mode runs.
            groupBox_integratiosnzeit.Enabled = true;
            if (bITimeChange)
            {
                bITimeChange = false;
                _uvPadControll.i_IntegationTime = (int)nUD_IntTime.Value;
                _uvPadControll.UpdatePadDisplay();
            }

            i_TInt = (int)nUD_IntTime.Value;
            tA_IntTime.Text = tA_IntTime.Tag?.ToString() + i_TInt + " ms";
            if (_uvPadControll.i_importmeascount != 100)
            {
                _uvPadControll.i_ImportMeasCount = 100;
            }

            iErrorCode = 6;
            // If a worker is still busy, RunWorkerAsync throws and the catch stops continuous mode
            // with a message.
            try
            {
                bW_GetLiveMeas.RunWorkerAsync();
                bW_GetMeasValues.RunWorkerAsync();
            }
            catch
            {
                BreakMeas();
                base.Cursor = Cursors.Default;
                MessageBox.Show(LanguageR.AnnoText.s_LiveMeasBrak, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                iErrorCode = 7;
            }
        }

        /// <summary>
        /// Runs the device's blocking live measurement; a false return marks the run cancelled. The
        /// argument is true unless automatic dark correction is selected.
        /// </summary>
        private void bW_GetLiveMeas_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            e.Cancel = !_uvPadControll.StartLiveMeas(!rB_dark_auto.Checked);
        }

        private void bW_GetLiveMeas_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
        }

        /// <summary>
        /// In continuous mode it decides who starts the next cycle. If the values worker is still
        /// busy, it sets bSTartContiMeas so that worker's completion handler continues; otherwise
        /// it continues directly. In single runs a cancelled result stops the values worker, shows
        /// a failure and unlocks the controls. Otherwise the buttons move to the finished state for
        /// a dark or light run. Averaging happens in the values worker's handler.
        /// </summary>
        private void bW_GetLiveMeas_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            iErrorCode = 8;
            // 80 marks a cancelled live run in the error label.
            if (e.Cancelled)
            {
                iErrorCode = 80;
            }

            if (b_ContiMeasMode)
            {
                if (bW_GetMeasValues.IsBusy)
                {
                    bSTartContiMeas = true;
                    iErrorCode = 16;
                }
                else
                {
                    iErrorCode = 17;
                    ContiConiMeas();
                }

                return;
            }

            if (e.Cancelled)
            {
                bW_GetMeasValues.CancelAsync();
                ShowMessageBox(LanguageR.AnnoText.e_LiveMeasFail, MessageBoxIcon.Hand);
                set_buttonStates(ButtonStade.user_abbruch);
            }
            else if (b_idDarkMeas)
            {
                set_buttonStates(ButtonStade.dark_messung_beendet);
                SetStipText(LanguageR.AnnoText.s_DarkFin, errror: false);
            }
            else
            {
                set_buttonStates(ButtonStade.light_messung_beendet);
                SetStipText(LanguageR.AnnoText.s_LiveMeasFin, errror: false);
            }

            base.Cursor = Cursors.Default;
        }

        private void TriggerNewMesData()
        {
        }

        /// <summary>
        /// Fills the 512 x values from the mode checked at call time. Raw mode uses the pixel
        /// index; otherwise it uses step times index plus the device offset. For example, a step of
        /// 0.5 and an offset of 200 give 200.0 at pixel 0 and 455.5 at pixel 511.
        /// </summary>
        private void berechne_wellenlaenge()
        {
            if (rB_modeRaw.Checked)
            {
                for (int i = 0; i < 512; i++)
                {
                    wellenlaenge[i] = i;
                }
            }
            else
            {
                for (int i = 511; i >= 0; i--)
                {
                    wellenlaenge[i] = deltaLambda_importiert * i + _padInfos.uv_offset;
                }
            }
        }

        /// <summary>
        /// Turns each new device reading into a MeasumentData record. It waits until NumberOfMeas
        /// exceeds the index measIndex and skips indexes 0 to 2. For later indexes it builds the record,
        /// appends it to _measData_UvPad and reports it with reading number measIndex - 3. It stops after
        /// i_ImportMeasCount indexes, after index 102, or on cancellation. It sets Result to false
        /// when one wait exceeds 60 s.
        /// </summary>
        private void bW_GetMeasValues_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            int measIndex = 0;
            int skipCount = 3;
            int readingNumber = 0;
            Stopwatch stopwatch = new Stopwatch();
            // Result stays true except on the 60 s timeout. The completion handler treats false as
            // a broken run.
            e.Result = true;
            while (!bW_GetMeasValues.CancellationPending)
            {
                // The timeout is measured per reading, not per run.
                stopwatch.Restart();
                stopwatch.Start();
                // Waits for reading measIndex to arrive. The loop spins without sleeping and checks
                // cancellation on every pass.
                while (_uvPadControll.NumberOfMeas <= measIndex && !bW_GetMeasValues.CancellationPending)
                {
                    if (bW_GetMeasValues.CancellationPending)
                    {
                        e.Cancel = true;
                        return;
                    }

                    if (stopwatch.ElapsedMilliseconds > 60000)
                    {
                        e.Result = false;
                        return;
                    }
                }

                if (bW_GetMeasValues.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }

                // The first three readings are fetched by the device but not stored.
                if (measIndex >= skipCount)
                {
                    if (measIndex > 102)
                    {
                        break;
                    }

                    readingNumber = measIndex - 3;
                    // Low-gain readings are scaled by 5 relative to high gain.
                    i_Gain = ((!rB_highGain.Checked) ? 5 : 1);
                    // Scale factor per reading: 1 in raw mode. In calibrated mode it is d_Kfactor
                    // * 2 / i_TInt for dark runs, and that times the gain factor for light runs.
                    // For example, factor 0.01 with low gain at 100 ms gives 0.01 * 5 * 2 / 100 =
                    // 0.001.
                    double scaleFactor = 1.0;
                    if (rB_modeKalib.Checked && b_idDarkMeas)
                    {
                        scaleFactor = d_Kfactor * 2.0 / i_TInt;
                    }
                    else if (rB_modeKalib.Checked && !b_idDarkMeas)
                    {
                        scaleFactor = d_Kfactor * i_Gain * 2.0 / i_TInt;
                    }

                    MeasumentData measumentData = new MeasumentData();
                    measumentData.d_kalibFactor = scaleFactor;
                    // Passes the reading index, the record carrying its factor, the x values and
                    // the chart's x minimum to the controller. The controller returns the filled
                    // record with its series.
                    measumentData = _uvPadControll.GetMeasurmentLiveRaw(measIndex, measumentData, wellenlaenge, c_Live.ChartAreas[0].AxisX.Minimum);
                    measumentData.i_MesNumber = readingNumber;
                    measumentData.l_integrationszeit_t = i_TInt;
                    measumentData.b_isRefMeas = false;
                    measumentData.dt_TimeStamp = DateTime.Now;
                    measumentData.wirkfunktionInMessung = "WF" + (_uvPadControll.i_WF + 1) + ": " + _padInfos.wirkfunktionALLE[_uvPadControll.i_WF];
                    measumentData.s_MeasUnitIrradiance = (rB_modeKalib.Checked ? s_Unit : "counts");
                    // The completion handler averages and exports from this list after the worker
                    // has finished.
                    _measData_UvPad.Add(measumentData);
                    // The progress value is the reading number, not a percent; the handler uses it
                    // as a count.
                    bW_GetMeasValues.ReportProgress(readingNumber, measumentData);
                }

                measIndex++;
                if (measIndex >= _uvPadControll.i_ImportMeasCount)
                {
                    break;
                }
            }

            e.Cancel = bW_GetMeasValues.CancellationPending;
            e.Result = true;
        }

        /// <summary>
        /// Shows each reading as it arrives. It updates the count label and bar, replaces series 0
        /// with the reading's series, and refreshes the annotations. For light runs the Y maximum
        /// only grows here, to 110 percent of the peak: a peak of 3000 raises it to 3300. Dark runs
        /// autoscale the top and set the bottom 10 percent below the reading's minimum.
        /// </summary>
        private void bW_GetMeasValues_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            int readingNumber = e.ProgressPercentage;
            MeasumentData measumentData = (MeasumentData)e.UserState;
            base.Cursor = Cursors.Default;
            lbl_anzahl_importierte_messungen_progressbar.Text = "[" + (readingNumber + 1) + "/" + progressBarSimple1.d_MAX + "]";
            if (readingNumber <= progressBarSimple1.d_MAX)
            {
                progressBarSimple1.d_Value = readingNumber;
            }

            progressBarSimple1.Step();
            if (c_Live.Series.Count <= 0)
            {
                c_Live.Series.Add(measumentData.s_MeasSeries);
            }
            else
            {
                c_Live.Series[0] = measumentData.s_MeasSeries;
            }

            if (!b_idDarkMeas)
            {
                // A peak that rounds below 1 after scaling, such as 0.3 giving 0.33 and then 0,
                // pins the axis at 1 so the plot keeps a visible range.
                if (Math.Round(measumentData.d_Max * 1.1, 0) < 1.0)
                {
                    c_Live.ChartAreas[0].AxisY.Maximum = 1.0;
                }
                else if (c_Live.ChartAreas[0].AxisY.Maximum < Math.Round(measumentData.d_Max * 1.1, 0))
                {
                    c_Live.ChartAreas[0].AxisY.Maximum = Math.Round(measumentData.d_Max * 1.1, 0);
                }
            }
            else
            {
                c_Live.ChartAreas[0].AxisY.Maximum = double.NaN;
                c_Live.ChartAreas[0].AxisY.Minimum = measumentData.d_Min - measumentData.d_Min * 0.1;
            }

            c_Live.Update();
            if (b_ContiMeasMode)
            {
                // Continuous mode counts readings across all cycles. Single runs show the reading
                // number against the average count.
                tA_ImportMeas.Text = tA_ImportMeas.Tag?.ToString() + i_ContiModeCount++;
            }
            else
            {
                tA_ImportMeas.Text = tA_ImportMeas.Tag?.ToString() + (readingNumber + 1) + " / " + (_uvPadControll.i_ImportMeasCount - 3);
            }

            // Raw mode shows the peak counts; calibrated mode shows the modulation percentage.
            if (rB_modeRaw.Checked)
            {
                tA_Modulation.Text = tA_Modulation.Tag?.ToString() + measumentData.d_Max;
            }
            else
            {
                tA_Modulation.Text = tA_Modulation.Tag?.ToString() + measumentData.l_aussteuerungInProzent + " %";
            }

            iErrorCode = 10;
        }

        /// <summary>
        /// Finishes a run of the values worker. A false Result breaks off with a message. In
        /// continuous mode it starts the next cycle only when the live worker has already finished
        /// and set bSTartContiMeas. In single runs it averages the light and dark readings,
        /// corrects and weights them in calibrated mode, integrates the bands for light runs and
        /// builds the result series. A cancelled single run computes nothing and leaves the cancel
        /// state; a cancelled continuous cycle goes on to the restart. An exception leaves code 12
        /// and breaks off with a message.
        /// </summary>
        private void bW_GetMeasurments_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            if (e.Cancelled && !b_ContiMeasMode)
            {
                set_buttonStates(ButtonStade.user_abbruch);
                return;
            }

            try
            {
                // A cancelled run has no Result. If DoWork threw, reading e.Result rethrows that
                // exception, and the catch below handles it.
                if (!e.Cancelled && !Convert.ToBoolean(e.Result))
                {
                    BreakMeas();
                    MessageBox.Show(LanguageR.AnnoText.s_LiveMeasBrak, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                else
                {
                    iErrorCode = 11;
                    if (b_ContiMeasMode)
                    {
                        if (bSTartContiMeas)
                        {
                            bSTartContiMeas = false;
                            iErrorCode = 18;
                            ContiConiMeas();
                        }
                        else
                        {
                            iErrorCode = 19;
                        }
                    }
                    else
                    {
                        _measData_Calc = new MeasumentData();
                        // Per-pixel means. An empty dark list gives zeros, so the subtraction then
                        // changes nothing.
                        double[] light_avg_messwerte = avg_imported_measurements(_measData_UvPad);
                        double[] dark_avg_messwerte = avg_imported_measurements(_measDataDark_UvPad);
                        double[] spektrum = new double[light_avg_messwerte.Length];
                        berechne_avg_aussteuerung_importierte_messungen(dunkelmessungen: false);
                        if (!b_idDarkMeas)
                        {
                            // Calibrated mode subtracts the dark mean and the add-count offset
                            // first and weights afterwards. In raw mode, berechne_Spektrum
                            // subtracts the dark mean itself when manual dark is selected.
                            if (rB_modeKalib.Checked)
                            {
                                light_avg_messwerte = dunkel_korrektur(light_avg_messwerte, dark_avg_messwerte);
                                spektrum = berechne_Spektrum(light_avg_messwerte, dark_avg_messwerte);
                            }
                            else
                            {
                                spektrum = berechne_Spektrum(light_avg_messwerte, dark_avg_messwerte);
                            }

                            iErrorCode = 20;
                            if (rB_modeKalib.Checked && !b_idDarkMeas)
                            {
                                calculate_UV_ranges(spektrum);
                            }
                        }
                        else
                        {
                            // Dark runs keep the unprocessed mean as their result.
                            for (int i = 0; i < 512; i++)
                            {
                                spektrum[i] = light_avg_messwerte[i];
                            }
                        }

                        iErrorCode = 21;
                        berechne_wellenlaenge();
                        Series series = new Series
                        {
                            Name = "M",
                            Color = Color.Blue,
                            BorderWidth = 1,
                            IsVisibleInLegend = true,
                            IsXValueIndexed = false,
                            XValueType = ChartValueType.Double,
                            ChartType = SeriesChartType.FastLine,
                            Tag = 0
                        };
                        // d_Min starts very high so the first compared value replaces it. d_Max
                        // starts from the new object's initial value.
                        _measData_Calc.d_Min = 1E+09;
                        for (int j = 0; j < spektrum.Length; j++)
                        {
                            if (j < 512)
                            {
                                series.Points.AddXY(wellenlaenge[j], spektrum[j]);
                                if (rB_modeRaw.Checked)
                                {
                                    if (_measData_Calc.d_Max < spektrum[j])
                                    {
                                        _measData_Calc.d_Max = spektrum[j];
                                    }

                                    if (_measData_Calc.d_Min > spektrum[j])
                                    {
                                        _measData_Calc.d_Min = spektrum[j];
                                    }
                                }
                                else
                                {
                                    // In calibrated mode, pixels below 200 nm do not count for the
                                    // extremes.
                                    if (_measData_Calc.d_Max < spektrum[j] && wellenlaenge[j] >= 200.0)
                                    {
                                        _measData_Calc.d_Max = spektrum[j];
                                    }

                                    if (_measData_Calc.d_Min > spektrum[j] && wellenlaenge[j] >= 200.0)
                                    {
                                        _measData_Calc.d_Min = spektrum[j];
                                    }
                                }
                            }
                        }

                        _measData_Calc.s_MeasSeries = series;
                        if (c_Live.Series.Count == 0)
                        {
                            c_Live.Series.Add(_measData_Calc.s_MeasSeries);
                        }
                        else
                        {
                            c_Live.Series[0] = _measData_Calc.s_MeasSeries;
                        }

                        iErrorCode = 22;
                        _measData_Calc.s_MeasUnitIrradiance = (rB_modeKalib.Checked ? s_Unit : "counts");
                        // calculate_UV_ranges fills the band array for calibrated light runs. The
                        // labels are updated only when the array is non-null.
                        if (_measData_Calc.d_values_MaxBes_MaxDosis != null)
                        {
                            // Array order is UVA, UVB, UVC, VIS.
                            lbl_E_UVA.Text = _measData_Calc.d_values_MaxBes_MaxDosis[0].ToString("F3") + " " + s_Unit;
                            lbl_E_UVB.Text = _measData_Calc.d_values_MaxBes_MaxDosis[1].ToString("F3") + " " + s_Unit;
                            lbl_E_UVC.Text = _measData_Calc.d_values_MaxBes_MaxDosis[2].ToString("F3") + " " + s_Unit;
                            lbl_E_VIS.Text = _measData_Calc.d_values_MaxBes_MaxDosis[3].ToString("F3") + " " + s_Unit;
                            lbl_E_GES.Text = _measData_Calc.d_values_MaxBes_Total.ToString("F3") + " " + s_Unit;
                        }

                        _measData_Calc.i_MesNumber = -1;
                        _measData_Calc.l_integrationszeit_t = i_TInt;
                        _measData_Calc.b_isRefMeas = false;
                        _measData_Calc.s_kommentarINmessung = textBox_kommentar.Text;
                        _measData_Calc.dt_TimeStamp = DateTime.Now;
                        _measData_Calc.wirkfunktionInMessung = "WF" + (_uvPadControll.i_WF + 1) + ": " + _padInfos.wirkfunktionALLE[_uvPadControll.i_WF];
                        iErrorCode = 23;
                        // The reported modulation is the maximum over all readings, not their
                        // mean.
                        _measData_Calc.l_aussteuerungInProzent = 0L;
                        for (int k = 0; k < _measData_UvPad.Count; k++)
                        {
                            if (_measData_Calc.l_aussteuerungInProzent < _measData_UvPad[k].l_aussteuerungInProzent)
                            {
                                _measData_Calc.l_aussteuerungInProzent = _measData_UvPad[k].l_aussteuerungInProzent;
                            }
                        }

                        if (rB_modeRaw.Checked)
                        {
                            tA_Modulation.Text = tA_Modulation.Tag?.ToString() + " max. " + _measData_Calc.d_Max.ToString("F1");
                        }
                        else
                        {
                            tA_Modulation.Text = tA_Modulation.Tag?.ToString() + " max. " + _measData_Calc.l_aussteuerungInProzent.ToString("F1") + " %";
                        }

                        if (!b_idDarkMeas)
                        {
                            // Y spans 0 to 110 percent of the peak, rounded to whole units. A
                            // result of 0 is raised to 1.
                            c_Live.ChartAreas[0].AxisY.Maximum = Math.Round(_measData_Calc.d_Max * 1.1, 0);
                            if (c_Live.ChartAreas[0].AxisY.Maximum == 0.0)
                            {
                                c_Live.ChartAreas[0].AxisY.Maximum = 1.0;
                            }

                            c_Live.ChartAreas[0].AxisY.Minimum = 0.0;
                            // A light modulation of 100 percent or more triggers the too-high
                            // warning.
                            if (_measData_Calc.l_aussteuerungInProzent >= 100)
                            {
                                ShowMessageBox(LanguageR.AnnoText.e_LightMeasToHige, MessageBoxIcon.Hand);
                            }
                        }
                        else
                        {
                            // Dark spectra have small values, so the limits keep five decimals and
                            // the bottom sits 10 percent below the minimum.
                            c_Live.ChartAreas[0].AxisY.Maximum = Math.Round(_measData_Calc.d_Max * 1.1, 5);
                            c_Live.ChartAreas[0].AxisY.Minimum = Math.Round(_measData_Calc.d_Min - _measData_Calc.d_Min * 0.1, 5);
                            // Replaces the dark reference. The readings are copied by reference
                            // into the dark list, and _measDataDark_Calc takes this result object.
                            _measDataDark_UvPad.Clear();
                            // A dark modulation of 20 percent or more triggers a warning.
                            if (_measData_Calc.l_aussteuerungInProzent >= 20)
                            {
                                ShowMessageBox(LanguageR.AnnoText.e_DarkTiHige, MessageBoxIcon.Hand);
                            }

                            foreach (MeasumentData item in _measData_UvPad)
                            {
                                _measDataDark_UvPad.Add(item);
                            }

                            _measDataDark_Calc = _measData_Calc;
                        }

                        iErrorCode = 24;
                        c_Live.Update();
                        // The band result panel is visible only for calibrated runs.
                        fLP_MeasResult.Visible = rB_modeKalib.Checked;
                        progressBarSimple1.Visible = false;
                        lbl_anzahl_importierte_messungen_progressbar.Visible = false;
                        iErrorCode = 25;
                    }
                }
            }
            catch
            {
                iErrorCode = 12;
                BreakMeas();
                set_buttonStates(ButtonStade.user_abbruch);
                MessageBox.Show(LanguageR.AnnoText.s_LiveMeasBrak, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Builds the displayed spectrum from the light mean for the selected mode pair. Calibrated
        /// with manual dark multiplies each pixel by the device's weighting value; the caller has
        /// already dark-corrected. Calibrated with auto dark, and raw without dark, pass the mean
        /// through. Raw with manual dark subtracts the dark mean. Any other pair, or a null
        /// weighting array, leaves zeros.
        /// </summary>
        private double[] berechne_Spektrum(double[] light_data, double[] dark_data)
        {
            double[] spektrum = new double[512];
            if (rB_modeKalib.Checked && rB_dark_manuell.Checked)
            {
                long[] l_Wirkfunktion = _uvPadControll.l_Wirkfunktion;
                if (l_Wirkfunktion != null)
                {
                    for (int i = 0; i < 512; i++)
                    {
                        spektrum[i] = light_data[i] * l_Wirkfunktion[i];
                    }
                }
            }
            else
            {
                for (int j = 0; j < 512; j++)
                {
                    if (rB_modeKalib.Checked && rB_dark_auto.Checked)
                    {
                        spektrum[j] = light_data[j];
                    }
                    else if (rB_modeRaw.Checked && rB_dark_manuell.Checked)
                    {
                        spektrum[j] = light_data[j] - dark_data[j];
                    }
                    else if (rB_modeRaw.Checked && rB_dark_ohne.Checked)
                    {
                        spektrum[j] = light_data[j];
                    }
                }

                iErrorCode = 13;
            }

            return spektrum;
        }

        /// <summary>
        /// Integrates the spectrum per band as a rectangle sum of value times wavelength step. The
        /// bands are UVC (240, 280], UVB (280, 315], UVA (315, 400] and VIS (400, 480] nm, and
        /// pixels outside 240 to 480 nm are ignored. The total is the sum of the four bands. For
        /// example, ten UVA pixels of 0.02 per nm with a 0.5 nm step add 0.1.
        /// </summary>
        private void calculate_UV_ranges(double[] spektrum)
        {
            // Recomputed so the band limits are compared with the wavelengths of the current mode.
            berechne_wellenlaenge();
            double total = 0.0;
            double vis = 0.0;
            double uva = 0.0;
            double uvb = 0.0;
            double uvc = 0.0;
            for (int i = 0; i < 512; i++)
            {
                if (wellenlaenge[i] > 240.0 && wellenlaenge[i] <= 280.0)
                {
                    uvc += spektrum[i] * deltaLambda_importiert;
                }
                else if (wellenlaenge[i] > 280.0 && wellenlaenge[i] <= 315.0)
                {
                    uvb += spektrum[i] * deltaLambda_importiert;
                }
                else if (wellenlaenge[i] > 315.0 && wellenlaenge[i] <= 400.0)
                {
                    uva += spektrum[i] * deltaLambda_importiert;
                }
                else if (wellenlaenge[i] > 400.0 && wellenlaenge[i] <= 480.0)
                {
                    vis += spektrum[i] * deltaLambda_importiert;
                }
            }

            total = uvc + uvb + uva + vis;
            _measData_Calc.d_values_MaxBes_MaxDosis = new double[8];
            _measData_Calc.d_values_MaxBes_MaxDosis[0] = uva;
            _measData_Calc.d_values_MaxBes_MaxDosis[1] = uvb;
            _measData_Calc.d_values_MaxBes_MaxDosis[2] = uvc;
            _measData_Calc.d_values_MaxBes_MaxDosis[3] = vis;
            _measData_Calc.d_values_MaxBes_Total = total;
        }

        /// <summary>
        /// Adds the modulation of each stored reading to the field and divides by the requested
        /// count. For example, readings of 40, 50 and 60 with the field at 0 give 50. It returns 0
        /// and leaves the field alone when the list size differs from the requested count.
        /// </summary>
        private int berechne_avg_aussteuerung_importierte_messungen(bool dunkelmessungen)
        {
            if (dunkelmessungen)
            {
                if (_measDataDark_UvPad.Count != i_anzahl_importierteMessungen)
                {
                    return 0;
                }

                for (int i = 0; i < i_anzahl_importierteMessungen; i++)
                {
                    aussterung_avg_measurements_counts += Convert.ToInt32(_measDataDark_UvPad[i].l_aussteuerungInProzent);
                }

                aussterung_avg_measurements_counts /= i_anzahl_importierteMessungen;
            }
            else
            {
                if (_measData_UvPad.Count != i_anzahl_importierteMessungen)
                {
                    return 0;
                }

                for (int j = 0; j < i_anzahl_importierteMessungen; j++)
                {
                    aussterung_avg_measurements_counts += Convert.ToInt32(_measData_UvPad[j].l_aussteuerungInProzent);
                }

                aussterung_avg_measurements_counts /= i_anzahl_importierteMessungen;
            }

            return aussterung_avg_measurements_counts;
        }

        /// <summary>
        /// In manual dark mode, subtracts the dark mean and an add-count offset of addCounts /
        /// i_TInt * d_Kfactor from each pixel; 100 counts at 50 ms with factor 0.5 remove 1.0. When
        /// the previous pixel went negative, its value is added to the current pixel (computed
        /// without the offset) and the previous pixel is set to 0. Pixel 0 is 0 and a negative last
        /// pixel is clamped to 0. Other modes return the input array itself.
        /// </summary>
        public double[] dunkel_korrektur(double[] light_avg_messwerte, double[] dark_avg_messwerte)
        {
            double[] korrigiert = new double[512];
            if (rB_dark_manuell.Checked)
            {
                korrigiert[0] = 0.0;
                for (int i = 1; i < 512; i++)
                {
                    korrigiert[i] = light_avg_messwerte[i] - dark_avg_messwerte[i] - Convert.ToDouble(addCounts_ausUVpad) / i_TInt * d_Kfactor;
                    if (korrigiert[i - 1] < 0.0)
                    {
                        korrigiert[i] = light_avg_messwerte[i] - dark_avg_messwerte[i] + korrigiert[i - 1];
                        korrigiert[i - 1] = 0.0;
                    }
                }

                if (korrigiert[511] < 0.0)
                {
                    korrigiert[511] = 0.0;
                }

                return korrigiert;
            }

            return light_avg_messwerte;
        }

        /// <summary>
        /// Per-pixel mean of the first Y value over all records. An empty list gives 512 zeros, and
        /// each record's series needs at least 512 points.
        /// </summary>
        private double[] avg_imported_measurements(List<MeasumentData> measurements)
        {
            double[] averages = new double[512];
            for (int i = 0; i < 512; i++)
            {
                for (int j = 0; j < measurements.Count; j++)
                {
                    averages[i] += measurements[j].s_MeasSeries.Points[i].YValues[0];
                }

                if (measurements.Count > 0)
                {
                    averages[i] /= measurements.Count;
                }
                else
                {
                    averages[i] = 0.0;
                }
            }

            return averages;
        }

        /// <summary>
        /// Invalidates the displayed results after a setting change. It resets the readouts,
        /// disables exports, removes the chart series and hides the cursor readout; the stored
        /// reading lists are kept.
        /// </summary>
        private void ClearMeasurments()
        {
            CleasAnnoInfos();
            set_buttonStates(ButtonStade.export_sperren);
            c_Live.Series.Clear();
            HideCurser();
            iErrorCode = 14;
        }

        /// <summary>
        /// Makes the list act as single choice: the selected item becomes the only checked one. The
        /// unit then follows that item's name, and results are cleared. With no selection it
        /// selects item 0, which raises this handler again.
        /// </summary>
        private void checkedListBox_WFs_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cLB_WFs.SelectedIndex < 0)
            {
                cLB_WFs.SetSelected(0, value: true);
            }

            for (int i = 0; i < cLB_WFs.Items.Count; i++)
            {
                if (i == cLB_WFs.SelectedIndex)
                {
                    cLB_WFs.SetItemChecked(i, value: true);
                }
                else
                {
                    cLB_WFs.SetItemChecked(i, value: false);
                }
            }

            if (cLB_WFs.SelectedItem.ToString().Contains("W/m"))
            {
                s_Unit = "W/m²";
            }
            else
            {
                s_Unit = "mW/cm²";
            }

            ClearMeasurments();
        }

        /// <summary>
        /// Keeps the dark options consistent with the mode. Raw mode offers manual or none;
        /// calibrated mode offers auto or manual. Switching to raw moves auto to manual, and
        /// leaving raw with none selected moves to auto. Weighting-function selection is hidden in
        /// raw mode. The handler runs for both check and uncheck, so it runs on every mode switch.
        /// </summary>
        private void rB_modeRaw_CheckedChanged(object sender, EventArgs e)
        {
            if (rB_dark_ohne.Checked)
            {
                rB_dark_auto.Checked = !rB_modeRaw.Checked;
            }

            if (Settings.Default.b_IsKalibMode)
            {
                lA_Line125.Visible = rB_modeRaw.Checked;
                lA_Line120.Visible = rB_modeRaw.Checked;
                lA_Line200.Visible = rB_modeRaw.Checked;
            }

            rB_dark_auto.Enabled = !rB_modeRaw.Checked;
            cLB_WFs.Visible = !rB_modeRaw.Checked;
            gB_WF.Enabled = !rB_modeRaw.Checked;
            rB_dark_ohne.Enabled = rB_modeRaw.Checked;
            if (rB_dark_auto.Checked)
            {
                rB_dark_manuell.Checked = rB_modeRaw.Checked;
            }

            setChart();
            ClearMeasurments();
        }

        /// <summary>
        /// Manual dark mode needs a dark run before a light run, so only the dark start button is
        /// enabled. Leaving manual mode enables the light button again.
        /// </summary>
        private void rB_dark_manuell_CheckedChanged(object sender, EventArgs e)
        {
            btn_start_dark_messungen.Enabled = rB_dark_manuell.Checked;
            btn_start_light_messungen.Enabled = !rB_dark_manuell.Checked;
            ClearMeasurments();
        }

        /// <summary>
        /// Looks up the text through SGlobals.getMBString. A result containing a tab is split into
        /// message and caption, with '$' turned into line breaks. Otherwise mText itself is shown
        /// with '$' replaced, without caption or icon.
        /// </summary>
        private DialogResult ShowMessageBox(string mText, MessageBoxIcon messageBoxIcon)
        {
            iErrorCode = 15;
            string[] mBString = SGlobals.getMBString(mText, null).Split('\t');
            DialogResult result;
            if (mBString.Length >= 2)
            {
                result = MessageBox.Show(mBString[0].Replace('$', '\n'), mBString[1], MessageBoxButtons.OK, messageBoxIcon);
            }
            else
            {
                result = MessageBox.Show(mText.Replace('$', '\n'));
            }

            return result;
        }

        /// <summary>
        /// Hooked to Click, not CheckedChanged. Switching in the other direction also resets the
        /// chart, through rB_modeRaw's handler.
        /// </summary>
        private void rB_modeKalib_Click(object sender, EventArgs e)
        {
            setChart();
            ClearMeasurments();
        }

        /// <summary>
        /// Draws a gray separator line across the middle of the picture box.
        /// </summary>
        private void pB_Line_Paint(object sender, PaintEventArgs e)
        {
            using (Pen pen = new Pen(Color.Gray))
            {
                e.Graphics.DrawLine(pen, 0, pB_Line.Height / 2, pB_Line.Width, pB_Line.Height / 2);
            }
        }

        private void rB_CheckedChanged(object sender, EventArgs e)
        {
            ClearMeasurments();
        }

        private void nUD_Average_ValueChanged(object sender, EventArgs e)
        {
            ClearMeasurments();
        }

        /// <summary>
        /// Writes a raw CSV for calibration work into the tB_Path folder. The name combines the
        /// module field, the integration time and a per-button suffix. A numeric module of 1000 or
        /// more gets prefix SN, a smaller number gets M, and other text gets no prefix; module 12
        /// at 100 ms from the bright button gives M12_t100_hell.csv. It asks before continuing
        /// unless the run used high gain, raw mode, no dark correction and at least three readings.
        /// </summary>
        private void btn_RAW_export_Click(object sender, EventArgs e)
        {
            double sum = 0.0;
            int summedCount = 0;
            string filePath = string.Empty;
            if (i_Gain != 1 || i_anzahl_importierteMessungen < 3 || !rB_dark_ohne.Checked || !rB_modeRaw.Checked)
            {
                if (MessageBox.Show(LanguageR.AnnoText.s_MeasNoCalib.Replace('$', '\n'), LanguageR.GUITexte.s_Note, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return;
                }
            }

            try
            {
                string fileSuffix = "";
                string pixelValues = string.Empty;
                if (sender == b_SaveHell)
                {
                    fileSuffix = "_hell";
                }
                else if (sender == b_SaveDunkel)
                {
                    fileSuffix = "_dunkel";
                }
                else if (sender == b_LC5)
                {
                    // The LC5 file needs the percent field, because its value becomes part of the
                    // file name.
                    if (tB_Prozent.Text == "")
                    {
                        MessageBox.Show(LanguageR.AnnoText.s_LC5Percent, LanguageR.GUITexte.s_Note, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }

                    fileSuffix = "_LC5_" + tB_Prozent.Text + "Prozent";
                }
                else
                {
                    fileSuffix = "_HgND";
                }

                int moduleNumber = 0;
                filePath = ((!int.TryParse(tB_Modul.Text, out moduleNumber)) ? (tB_Path.Text + "\\" + tB_Modul.Text + "_t" + i_TInt + fileSuffix + ".csv") : (((moduleNumber >= 1000) ? (tB_Path.Text + "\\SN" + tB_Modul.Text) : (tB_Path.Text + "\\M" + tB_Modul.Text)) + "_t" + i_TInt + fileSuffix + ".csv"));
                // An existing file is overwritten only after the user confirms.
                if (File.Exists(filePath) && MessageBox.Show(LanguageR.AnnoText.s_ExportNamePresent.Replace('$', '\n'), LanguageR.GUITexte.s_Note, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return;
                }

                using (StreamWriter streamWriter = new StreamWriter(filePath))
                {
                    streamWriter.WriteLine("Export RAW-Modus:;");
                    streamWriter.WriteLine("ADC Einstellung:;226");
                    streamWriter.WriteLine("Integrationszeit:;" + i_TInt);
                    streamWriter.WriteLine("Verstaerkung:;" + ((i_Gain == 1) ? "50" : "51"));
                    streamWriter.WriteLine("Anzahl eingelesene Messungen:;" + i_anzahl_importierteMessungen);
                    streamWriter.WriteLine("Pixel;Counts gemittelt;Counts #1;Counts #2;Counts #3");
                    for (int i = 0; i < 512; i++)
                    {
                        streamWriter.Write(i + ";");
                        pixelValues = string.Empty;
                        sum = 0.0;
                        summedCount = 0;
                        // Averages the last up to three readings per pixel, stopping at index 0.
                        // With 8 readings it uses indexes 7, 6 and 5.
                        for (int readingIndex = i_anzahl_importierteMessungen - 1; readingIndex > i_anzahl_importierteMessungen - 4; readingIndex--)
                        {
                            if (readingIndex < 0)
                            {
                                break;
                            }

                            sum += _measData_UvPad[readingIndex].s_MeasSeries.Points[i].YValues[0];
                            summedCount++;
                        }

                        // LC5 and HgND files round the mean to whole counts; the others keep two
                        // decimals.
                        if (sender == b_LC5 || sender == b_HgNd)
                        {
                            pixelValues = Math.Round(sum / summedCount, 0) + ";";
                        }
                        else
                        {
                            pixelValues = Math.Round(sum / summedCount, 2) + ";";
                        }

                        // Then the same three readings are listed one by one, oldest first,
                        // guarded by the number of readings averaged.
                        if (i_anzahl_importierteMessungen > 2)
                        {
                            pixelValues = pixelValues + _measData_UvPad[i_anzahl_importierteMessungen - 3].s_MeasSeries.Points[i].YValues[0] + ";";
                        }

                        if (i_anzahl_importierteMessungen > 1)
                        {
                            pixelValues = pixelValues + _measData_UvPad[i_anzahl_importierteMessungen - 2].s_MeasSeries.Points[i].YValues[0] + ";";
                        }

                        if (i_anzahl_importierteMessungen > 0)
                        {
                            pixelValues = pixelValues + _measData_UvPad[i_anzahl_importierteMessungen - 1].s_MeasSeries.Points[i].YValues[0] + ";";
                        }

                        streamWriter.Write(pixelValues);
                        streamWriter.Write(Environment.NewLine);
                    }

                    streamWriter.Flush();
                    streamWriter.Close();
                    _statusStrip.SetEventText(false, filePath + " gespeichert!");
                }
            }
            catch
            {
                MessageBox.Show(filePath + " speichern war nicht möglich!", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void b_SaveFolder_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                tB_Path.Text = folderBrowserDialog.SelectedPath;
            }
        }

        /// <summary>
        /// Hides the readout and parks the chart cursor at -1, outside the plotted range.
        /// </summary>
        private void HideCurser()
        {
            tA_MaxValue.Text = tA_MaxValue.Tag?.ToString() + "[]";
            tA_MaxValue.Visible = false;
            c_Live.ChartAreas[0].CursorX.Position = -1.0;
        }

        /// <summary>
        /// Moves the chart cursor to the mouse and labels the last data point whose x is at or left
        /// of the axis value there. If no point qualifies, it uses the series' last point; with
        /// points every 0.5 nm, a mouse at 312.7 picks 312.5. The label shows x rounded to whole
        /// units, and y with 2 decimals up to 10, else 1. Outside the chart width the readout is
        /// hidden.
        /// </summary>
        private void CurserMove(Point mousePoint, int mouseX)
        {
            if (c_Live.Series.Count != 0)
            {
                if (mouseX >= 0 && mouseX < c_Live.Width)
                {
                    c_Live.ChartAreas[0].CursorX.SetCursorPixelPosition(mousePoint, true);
                    double cursorX = c_Live.ChartAreas[0].AxisX.PixelPositionToValue(mouseX);
                    DataPoint dataPoint = c_Live.Series[0].Points.Select((DataPoint x) => x).Where((DataPoint x) => x.XValue <= cursorX).DefaultIfEmpty(c_Live.Series[0].Points.Last())
                        .Last();
                    tA_MaxValue.X = cursorX;
                    tA_MaxValue.Y = 1.0;
                    tA_MaxValue.Text = tA_MaxValue.Tag?.ToString() + "[" + Math.Round(dataPoint.XValue, 0) + " / " + Math.Round(dataPoint.YValues[0], (!(dataPoint.YValues[0] > 10.0)) ? 2 : 1) + "]";
                    tA_MaxValue.Visible = true;
                }
                else
                {
                    HideCurser();
                }
            }
        }

        /// <summary>
        /// Dragging moves the cursor only while no worker runs and a mouse button is held.
        /// </summary>
        private void c_Live_MouseMove(object sender, MouseEventArgs e)
        {
            if (!bW_GetLiveMeas.IsBusy && !bW_GetMeasValues.IsBusy && b_MouseDown)
            {
                CurserMove(new Point(e.X, e.Y), e.X);
            }
        }

        /// <summary>
        /// A click sets the cursor once, again only while both workers are idle.
        /// </summary>
        private void c_Live_MouseClick(object sender, MouseEventArgs e)
        {
            if (!bW_GetLiveMeas.IsBusy && !bW_GetMeasValues.IsBusy)
            {
                CurserMove(new Point(e.X, e.Y), e.X);
            }
        }

        private void c_Live_MouseDown(object sender, MouseEventArgs e)
        {
            b_MouseDown = true;
        }

        private void c_Live_MouseUp(object sender, MouseEventArgs e)
        {
            b_MouseDown = false;
        }

        private void c_Live_MouseLeave(object sender, EventArgs e)
        {
            b_MouseDown = false;
        }

        private void c_Live_Click(object sender, EventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: creates the controls, applies localized resources and wires the events.
        /// The constructor removes the annotations and the two series added to the chart here
        /// again, through IniAnnoText and setChart.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(LiveScope));
            TextAnnotation textAnnotation1 = new TextAnnotation();
            TextAnnotation textAnnotation2 = new TextAnnotation();
            TextAnnotation textAnnotation3 = new TextAnnotation();
            TextAnnotation textAnnotation4 = new TextAnnotation();
            TextAnnotation textAnnotation5 = new TextAnnotation();
            TextAnnotation textAnnotation6 = new TextAnnotation();
            TextAnnotation textAnnotation7 = new TextAnnotation();
            TextAnnotation textAnnotation8 = new TextAnnotation();
            TextAnnotation textAnnotation9 = new TextAnnotation();
            VerticalLineAnnotation verticalLineAnnotation1 = new VerticalLineAnnotation();
            ChartArea chartArea1 = new ChartArea();
            Series series1 = new Series();
            Series series2 = new Series();
            splitContainer1 = new SplitContainer();
            sC_Kalib = new SplitContainer();
            c_Live = new Chart();
            progressBarSimple1 = new ProgressBarSimple();
            lbl_anzahl_importierte_messungen_progressbar = new Label();
            g_Kalib = new GroupBox();
            lError = new Label();
            label7 = new Label();
            b_SaveFolder = new Button();
            tB_Path = new TextBox();
            l_Path = new Label();
            b_HgNd = new Button();
            flowLayoutPanel2 = new FlowLayoutPanel();
            tB_Prozent = new TextBox();
            label6 = new Label();
            b_LC5 = new Button();
            b_SaveDunkel = new Button();
            b_SaveHell = new Button();
            b_continusMeas = new Button();
            flowLayoutPanel1 = new FlowLayoutPanel();
            label5 = new Label();
            tB_Modul = new TextBox();
            tableLayoutPanel1 = new TableLayoutPanel();
            groupBox_einstellungen = new GroupBox();
            tLP_Settings = new TableLayoutPanel();
            btn_start_light_messungen = new Button();
            gB_WF = new GroupBox();
            cLB_WFs = new CheckedListBox();
            btn_start_dark_messungen = new Button();
            btn_messung_abbrechen = new Button();
            groupBox_integratiosnzeit = new GroupBox();
            cB_RAW_ITime = new ComboBox();
            nUD_IntTime = new NumericUpDown();
            lbl_t_Int_hinweis = new Label();
            label_ms = new Label();
            groupBox_gain = new GroupBox();
            flowLayoutPanel3 = new FlowLayoutPanel();
            rB_highGain = new RadioButton();
            rB_lowGain = new RadioButton();
            groupBox_mittelungen = new GroupBox();
            nUD_Average = new NumericUpDown();
            gB_DarkCurrent = new GroupBox();
            flowLayoutPanel5 = new FlowLayoutPanel();
            rB_dark_auto = new RadioButton();
            rB_dark_manuell = new RadioButton();
            rB_dark_ohne = new RadioButton();
            groupBox_messModus = new GroupBox();
            flowLayoutPanel4 = new FlowLayoutPanel();
            rB_modeKalib = new RadioButton();
            rB_modeRaw = new RadioButton();
            groupBox_kommentar = new GroupBox();
            textBox_kommentar = new TextBox();
            groupBox_messergebnisse = new GroupBox();
            fLP_MeasResult = new FlowLayoutPanel();
            label_E_ges = new Label();
            lbl_E_GES = new Label();
            pB_Line = new PictureBox();
            label_E_UVA = new Label();
            lbl_E_UVA = new Label();
            label_E_UVB = new Label();
            lbl_E_UVB = new Label();
            label_E_UVC = new Label();
            lbl_E_UVC = new Label();
            label_E_VIS = new Label();
            lbl_E_VIS = new Label();
            tLP_Save = new TableLayoutPanel();
            btn_export_measurement = new Button();
            btn_export_Allmeasurements = new Button();
            tabControl1 = new TabControl();
            live_messung = new TabPage();
            bW_GetLiveMeas = new BackgroundWorker();
            bW_GetMeasValues = new BackgroundWorker();
            toolTip1 = new ToolTip(components);
            ((ISupportInitialize)splitContainer1).BeginInit();
            splitContainer1.Panel1.SuspendLayout();
            splitContainer1.Panel2.SuspendLayout();
            splitContainer1.SuspendLayout();
            ((ISupportInitialize)sC_Kalib).BeginInit();
            sC_Kalib.Panel1.SuspendLayout();
            sC_Kalib.Panel2.SuspendLayout();
            sC_Kalib.SuspendLayout();
            ((ISupportInitialize)c_Live).BeginInit();
            g_Kalib.SuspendLayout();
            flowLayoutPanel2.SuspendLayout();
            flowLayoutPanel1.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            groupBox_einstellungen.SuspendLayout();
            tLP_Settings.SuspendLayout();
            gB_WF.SuspendLayout();
            groupBox_integratiosnzeit.SuspendLayout();
            ((ISupportInitialize)nUD_IntTime).BeginInit();
            groupBox_gain.SuspendLayout();
            flowLayoutPanel3.SuspendLayout();
            groupBox_mittelungen.SuspendLayout();
            ((ISupportInitialize)nUD_Average).BeginInit();
            gB_DarkCurrent.SuspendLayout();
            flowLayoutPanel5.SuspendLayout();
            groupBox_messModus.SuspendLayout();
            flowLayoutPanel4.SuspendLayout();
            groupBox_kommentar.SuspendLayout();
            groupBox_messergebnisse.SuspendLayout();
            fLP_MeasResult.SuspendLayout();
            ((ISupportInitialize)pB_Line).BeginInit();
            tLP_Save.SuspendLayout();
            tabControl1.SuspendLayout();
            SuspendLayout();
            splitContainer1.BorderStyle = BorderStyle.Fixed3D;
            resources.ApplyResources(splitContainer1, "splitContainer1");
            splitContainer1.FixedPanel = FixedPanel.Panel2;
            splitContainer1.Name = "splitContainer1";
            splitContainer1.Panel1.BackColor = SystemColors.ControlLightLight;
            splitContainer1.Panel1.Controls.Add(sC_Kalib);
            splitContainer1.Panel2.BackColor = SystemColors.InactiveBorder;
            splitContainer1.Panel2.Controls.Add(tableLayoutPanel1);
            resources.ApplyResources(sC_Kalib, "sC_Kalib");
            sC_Kalib.Name = "sC_Kalib";
            sC_Kalib.Panel1.Controls.Add(c_Live);
            sC_Kalib.Panel1.Controls.Add(progressBarSimple1);
            sC_Kalib.Panel1.Controls.Add(lbl_anzahl_importierte_messungen_progressbar);
            sC_Kalib.Panel2.Controls.Add(g_Kalib);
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
            verticalLineAnnotation1.AnchorX = 15.0;
            verticalLineAnnotation1.AxisXName = "ChartArea1\\rX";
            verticalLineAnnotation1.IsInfinitive = true;
            verticalLineAnnotation1.Name = "VerticalLineAnnotation1";
            verticalLineAnnotation1.SmartLabelStyle.AllowOutsidePlotArea = LabelOutsidePlotAreaStyle.No;
            verticalLineAnnotation1.SmartLabelStyle.IsOverlappedHidden = false;
            verticalLineAnnotation1.YAxisName = "ChartArea1\\rY";
            c_Live.Annotations.Add(textAnnotation1);
            c_Live.Annotations.Add(textAnnotation2);
            c_Live.Annotations.Add(textAnnotation3);
            c_Live.Annotations.Add(textAnnotation4);
            c_Live.Annotations.Add(textAnnotation5);
            c_Live.Annotations.Add(textAnnotation6);
            c_Live.Annotations.Add(textAnnotation7);
            c_Live.Annotations.Add(textAnnotation8);
            c_Live.Annotations.Add(textAnnotation9);
            c_Live.Annotations.Add(verticalLineAnnotation1);
            chartArea1.Area3DStyle.Inclination = 0;
            chartArea1.Area3DStyle.LightStyle = LightStyle.Realistic;
            chartArea1.Area3DStyle.Rotation = 0;
            chartArea1.AxisX.Interval = 36.5;
            chartArea1.AxisX.MajorGrid.Enabled = false;
            chartArea1.AxisX.Title = "λ[nm]";
            chartArea1.AxisX2.Maximum = 120.0;
            chartArea1.AxisX2.Minimum = 120.0;
            chartArea1.AxisY.MajorGrid.Enabled = false;
            chartArea1.AxisY.Minimum = 0.0;
            chartArea1.AxisY.Title = "E [mW/cm²/nm]";
            chartArea1.BackColor = Color.White;
            chartArea1.BackImageAlignment = ChartImageAlignmentStyle.Top;
            chartArea1.BackImageTransparentColor = Color.White;
            chartArea1.BackSecondaryColor = Color.White;
            chartArea1.CursorX.Interval = 0.0;
            chartArea1.CursorX.LineColor = Color.Green;
            chartArea1.Name = "ChartArea1";
            chartArea1.ShadowColor = Color.White;
            chartArea1.ShadowOffset = 500;
            c_Live.ChartAreas.Add(chartArea1);
            resources.ApplyResources(c_Live, "c_Live");
            c_Live.Name = "c_Live";
            series1.BackSecondaryColor = Color.Transparent;
            series1.BorderColor = Color.Transparent;
            series1.BorderDashStyle = ChartDashStyle.NotSet;
            series1.ChartArea = "ChartArea1";
            series1.ChartType = SeriesChartType.FastLine;
            series1.Name = "rohdaten_spektrum";
            series2.BackSecondaryColor = Color.Transparent;
            series2.BorderColor = Color.Transparent;
            series2.ChartArea = "ChartArea1";
            series2.ChartType = SeriesChartType.FastLine;
            series2.Color = Color.Red;
            series2.Name = "dunkelstromLinie";
            c_Live.Series.Add(series1);
            c_Live.Series.Add(series2);
            c_Live.Click += c_Live_Click;
            c_Live.MouseClick += c_Live_MouseClick;
            c_Live.MouseDown += c_Live_MouseDown;
            c_Live.MouseLeave += c_Live_MouseLeave;
            c_Live.MouseMove += c_Live_MouseMove;
            c_Live.MouseUp += c_Live_MouseUp;
            progressBarSimple1.BackColor = SystemColors.ControlLight;
            progressBarSimple1.d_MAX = 100.0;
            progressBarSimple1.d_Value = 0.0;
            resources.ApplyResources(progressBarSimple1, "progressBarSimple1");
            progressBarSimple1.Name = "progressBarSimple1";
            resources.ApplyResources(lbl_anzahl_importierte_messungen_progressbar, "lbl_anzahl_importierte_messungen_progressbar");
            lbl_anzahl_importierte_messungen_progressbar.Name = "lbl_anzahl_importierte_messungen_progressbar";
            g_Kalib.Controls.Add(lError);
            g_Kalib.Controls.Add(label7);
            g_Kalib.Controls.Add(b_SaveFolder);
            g_Kalib.Controls.Add(tB_Path);
            g_Kalib.Controls.Add(l_Path);
            g_Kalib.Controls.Add(b_HgNd);
            g_Kalib.Controls.Add(flowLayoutPanel2);
            g_Kalib.Controls.Add(b_LC5);
            g_Kalib.Controls.Add(b_SaveDunkel);
            g_Kalib.Controls.Add(b_SaveHell);
            g_Kalib.Controls.Add(b_continusMeas);
            g_Kalib.Controls.Add(flowLayoutPanel1);
            resources.ApplyResources(g_Kalib, "g_Kalib");
            g_Kalib.Name = "g_Kalib";
            g_Kalib.TabStop = false;
            resources.ApplyResources(lError, "lError");
            lError.Name = "lError";
            resources.ApplyResources(label7, "label7");
            label7.Name = "label7";
            resources.ApplyResources(b_SaveFolder, "b_SaveFolder");
            b_SaveFolder.Name = "b_SaveFolder";
            b_SaveFolder.UseVisualStyleBackColor = true;
            b_SaveFolder.Click += b_SaveFolder_Click;
            resources.ApplyResources(tB_Path, "tB_Path");
            tB_Path.Name = "tB_Path";
            resources.ApplyResources(l_Path, "l_Path");
            l_Path.Name = "l_Path";
            resources.ApplyResources(b_HgNd, "b_HgNd");
            b_HgNd.Name = "b_HgNd";
            b_HgNd.UseVisualStyleBackColor = true;
            b_HgNd.Click += btn_RAW_export_Click;
            flowLayoutPanel2.Controls.Add(tB_Prozent);
            flowLayoutPanel2.Controls.Add(label6);
            resources.ApplyResources(flowLayoutPanel2, "flowLayoutPanel2");
            flowLayoutPanel2.Name = "flowLayoutPanel2";
            resources.ApplyResources(tB_Prozent, "tB_Prozent");
            tB_Prozent.Name = "tB_Prozent";
            resources.ApplyResources(label6, "label6");
            label6.Name = "label6";
            resources.ApplyResources(b_LC5, "b_LC5");
            b_LC5.Name = "b_LC5";
            b_LC5.UseVisualStyleBackColor = true;
            b_LC5.Click += btn_RAW_export_Click;
            resources.ApplyResources(b_SaveDunkel, "b_SaveDunkel");
            b_SaveDunkel.Name = "b_SaveDunkel";
            b_SaveDunkel.UseVisualStyleBackColor = true;
            b_SaveDunkel.Click += btn_RAW_export_Click;
            resources.ApplyResources(b_SaveHell, "b_SaveHell");
            b_SaveHell.Name = "b_SaveHell";
            b_SaveHell.UseVisualStyleBackColor = true;
            b_SaveHell.Click += btn_RAW_export_Click;
            b_continusMeas.BackColor = Color.YellowGreen;
            resources.ApplyResources(b_continusMeas, "b_continusMeas");
            b_continusMeas.Name = "b_continusMeas";
            b_continusMeas.UseVisualStyleBackColor = false;
            b_continusMeas.Click += b_ContiMeas_Click;
            flowLayoutPanel1.Controls.Add(label5);
            flowLayoutPanel1.Controls.Add(tB_Modul);
            resources.ApplyResources(flowLayoutPanel1, "flowLayoutPanel1");
            flowLayoutPanel1.Name = "flowLayoutPanel1";
            resources.ApplyResources(label5, "label5");
            label5.Name = "label5";
            resources.ApplyResources(tB_Modul, "tB_Modul");
            tB_Modul.Name = "tB_Modul";
            resources.ApplyResources(tableLayoutPanel1, "tableLayoutPanel1");
            tableLayoutPanel1.Controls.Add(groupBox_einstellungen, 0, 0);
            tableLayoutPanel1.Controls.Add(groupBox_kommentar, 1, 0);
            tableLayoutPanel1.Controls.Add(groupBox_messergebnisse, 2, 0);
            tableLayoutPanel1.Controls.Add(tLP_Save, 0, 1);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            groupBox_einstellungen.Controls.Add(tLP_Settings);
            resources.ApplyResources(groupBox_einstellungen, "groupBox_einstellungen");
            groupBox_einstellungen.Name = "groupBox_einstellungen";
            groupBox_einstellungen.TabStop = false;
            resources.ApplyResources(tLP_Settings, "tLP_Settings");
            tLP_Settings.Controls.Add(btn_start_light_messungen, 2, 1);
            tLP_Settings.Controls.Add(gB_WF, 4, 0);
            tLP_Settings.Controls.Add(btn_start_dark_messungen, 1, 1);
            tLP_Settings.Controls.Add(btn_messung_abbrechen, 0, 1);
            tLP_Settings.Controls.Add(groupBox_integratiosnzeit, 0, 0);
            tLP_Settings.Controls.Add(groupBox_gain, 1, 0);
            tLP_Settings.Controls.Add(groupBox_mittelungen, 2, 0);
            tLP_Settings.Controls.Add(gB_DarkCurrent, 3, 0);
            tLP_Settings.Controls.Add(groupBox_messModus, 5, 0);
            tLP_Settings.Name = "tLP_Settings";
            btn_start_light_messungen.BackColor = Color.LimeGreen;
            tLP_Settings.SetColumnSpan(btn_start_light_messungen, 2);
            btn_start_light_messungen.DialogResult = DialogResult.No;
            resources.ApplyResources(btn_start_light_messungen, "btn_start_light_messungen");
            btn_start_light_messungen.FlatAppearance.BorderColor = Color.DarkGreen;
            btn_start_light_messungen.FlatAppearance.MouseDownBackColor = Color.ForestGreen;
            btn_start_light_messungen.FlatAppearance.MouseOverBackColor = Color.Lime;
            btn_start_light_messungen.Name = "btn_start_light_messungen";
            btn_start_light_messungen.UseVisualStyleBackColor = false;
            btn_start_light_messungen.Click += btn_start_light_messungen_Click;
            gB_WF.Controls.Add(cLB_WFs);
            resources.ApplyResources(gB_WF, "gB_WF");
            gB_WF.Name = "gB_WF";
            tLP_Settings.SetRowSpan(gB_WF, 2);
            gB_WF.TabStop = false;
            cLB_WFs.BackColor = SystemColors.InactiveBorder;
            cLB_WFs.BorderStyle = BorderStyle.None;
            resources.ApplyResources(cLB_WFs, "cLB_WFs");
            cLB_WFs.FormattingEnabled = true;
            cLB_WFs.Name = "cLB_WFs";
            cLB_WFs.SelectedIndexChanged += checkedListBox_WFs_SelectedIndexChanged;
            resources.ApplyResources(btn_start_dark_messungen, "btn_start_dark_messungen");
            btn_start_dark_messungen.Name = "btn_start_dark_messungen";
            btn_start_dark_messungen.UseVisualStyleBackColor = true;
            btn_start_dark_messungen.Click += btn_start_dark_messungen_Click;
            btn_messung_abbrechen.BackColor = Color.Yellow;
            resources.ApplyResources(btn_messung_abbrechen, "btn_messung_abbrechen");
            btn_messung_abbrechen.FlatAppearance.BorderColor = Color.Olive;
            btn_messung_abbrechen.FlatAppearance.MouseDownBackColor = Color.Khaki;
            btn_messung_abbrechen.FlatAppearance.MouseOverBackColor = Color.LightGoldenrodYellow;
            btn_messung_abbrechen.Name = "btn_messung_abbrechen";
            btn_messung_abbrechen.UseVisualStyleBackColor = false;
            btn_messung_abbrechen.Click += btn_messung_abbrechen_Click;
            groupBox_integratiosnzeit.Controls.Add(cB_RAW_ITime);
            groupBox_integratiosnzeit.Controls.Add(nUD_IntTime);
            groupBox_integratiosnzeit.Controls.Add(lbl_t_Int_hinweis);
            groupBox_integratiosnzeit.Controls.Add(label_ms);
            resources.ApplyResources(groupBox_integratiosnzeit, "groupBox_integratiosnzeit");
            groupBox_integratiosnzeit.Name = "groupBox_integratiosnzeit";
            groupBox_integratiosnzeit.TabStop = false;
            resources.ApplyResources(cB_RAW_ITime, "cB_RAW_ITime");
            cB_RAW_ITime.FormattingEnabled = true;
            cB_RAW_ITime.Items.AddRange(new object[]
            {
                resources.GetString("cB_RAW_ITime.Items"),
                resources.GetString("cB_RAW_ITime.Items1"),
                resources.GetString("cB_RAW_ITime.Items2"),
                resources.GetString("cB_RAW_ITime.Items3"),
                resources.GetString("cB_RAW_ITime.Items4"),
                resources.GetString("cB_RAW_ITime.Items5"),
                resources.GetString("cB_RAW_ITime.Items6"),
                resources.GetString("cB_RAW_ITime.Items7"),
                resources.GetString("cB_RAW_ITime.Items8"),
                resources.GetString("cB_RAW_ITime.Items9"),
                resources.GetString("cB_RAW_ITime.Items10"),
                resources.GetString("cB_RAW_ITime.Items11"),
                resources.GetString("cB_RAW_ITime.Items12"),
                resources.GetString("cB_RAW_ITime.Items13"),
                resources.GetString("cB_RAW_ITime.Items14"),
                resources.GetString("cB_RAW_ITime.Items15"),
                resources.GetString("cB_RAW_ITime.Items16"),
                resources.GetString("cB_RAW_ITime.Items17"),
                resources.GetString("cB_RAW_ITime.Items18"),
                resources.GetString("cB_RAW_ITime.Items19"),
                resources.GetString("cB_RAW_ITime.Items20"),
                resources.GetString("cB_RAW_ITime.Items21"),
                resources.GetString("cB_RAW_ITime.Items22"),
                resources.GetString("cB_RAW_ITime.Items23"),
                resources.GetString("cB_RAW_ITime.Items24"),
                resources.GetString("cB_RAW_ITime.Items25")
            });
            cB_RAW_ITime.Name = "cB_RAW_ITime";
            resources.ApplyResources(nUD_IntTime, "nUD_IntTime");
            nUD_IntTime.Increment = new decimal(new int[] { 10, 0, 0, 0 });
            nUD_IntTime.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            nUD_IntTime.Minimum = new decimal(new int[] { 10, 0, 0, 0 });
            nUD_IntTime.Name = "nUD_IntTime";
            nUD_IntTime.Value = new decimal(new int[] { 10, 0, 0, 0 });
            nUD_IntTime.ValueChanged += nUD_IntTime_ValueChanged;
            resources.ApplyResources(lbl_t_Int_hinweis, "lbl_t_Int_hinweis");
            lbl_t_Int_hinweis.ForeColor = Color.Red;
            lbl_t_Int_hinweis.Name = "lbl_t_Int_hinweis";
            resources.ApplyResources(label_ms, "label_ms");
            label_ms.Name = "label_ms";
            groupBox_gain.Controls.Add(flowLayoutPanel3);
            resources.ApplyResources(groupBox_gain, "groupBox_gain");
            groupBox_gain.Name = "groupBox_gain";
            groupBox_gain.TabStop = false;
            flowLayoutPanel3.Controls.Add(rB_highGain);
            flowLayoutPanel3.Controls.Add(rB_lowGain);
            resources.ApplyResources(flowLayoutPanel3, "flowLayoutPanel3");
            flowLayoutPanel3.Name = "flowLayoutPanel3";
            resources.ApplyResources(rB_highGain, "rB_highGain");
            rB_highGain.Checked = true;
            rB_highGain.Name = "rB_highGain";
            rB_highGain.TabStop = true;
            rB_highGain.UseVisualStyleBackColor = true;
            rB_highGain.CheckedChanged += rB_CheckedChanged;
            resources.ApplyResources(rB_lowGain, "rB_lowGain");
            rB_lowGain.Name = "rB_lowGain";
            rB_lowGain.UseVisualStyleBackColor = true;
            rB_lowGain.CheckedChanged += rB_CheckedChanged;
            groupBox_mittelungen.Controls.Add(nUD_Average);
            resources.ApplyResources(groupBox_mittelungen, "groupBox_mittelungen");
            groupBox_mittelungen.Name = "groupBox_mittelungen";
            groupBox_mittelungen.TabStop = false;
            resources.ApplyResources(nUD_Average, "nUD_Average");
            nUD_Average.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
            nUD_Average.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            nUD_Average.Name = "nUD_Average";
            nUD_Average.Value = new decimal(new int[] { 8, 0, 0, 0 });
            nUD_Average.ValueChanged += nUD_Average_ValueChanged;
            gB_DarkCurrent.Controls.Add(flowLayoutPanel5);
            resources.ApplyResources(gB_DarkCurrent, "gB_DarkCurrent");
            gB_DarkCurrent.Name = "gB_DarkCurrent";
            gB_DarkCurrent.TabStop = false;
            flowLayoutPanel5.Controls.Add(rB_dark_auto);
            flowLayoutPanel5.Controls.Add(rB_dark_manuell);
            flowLayoutPanel5.Controls.Add(rB_dark_ohne);
            resources.ApplyResources(flowLayoutPanel5, "flowLayoutPanel5");
            flowLayoutPanel5.Name = "flowLayoutPanel5";
            resources.ApplyResources(rB_dark_auto, "rB_dark_auto");
            rB_dark_auto.Checked = true;
            rB_dark_auto.Name = "rB_dark_auto";
            rB_dark_auto.TabStop = true;
            rB_dark_auto.UseVisualStyleBackColor = true;
            rB_dark_auto.CheckedChanged += rB_CheckedChanged;
            resources.ApplyResources(rB_dark_manuell, "rB_dark_manuell");
            rB_dark_manuell.Name = "rB_dark_manuell";
            rB_dark_manuell.UseVisualStyleBackColor = true;
            rB_dark_manuell.CheckedChanged += rB_dark_manuell_CheckedChanged;
            resources.ApplyResources(rB_dark_ohne, "rB_dark_ohne");
            rB_dark_ohne.Name = "rB_dark_ohne";
            rB_dark_ohne.UseVisualStyleBackColor = true;
            rB_dark_ohne.CheckedChanged += rB_CheckedChanged;
            groupBox_messModus.Controls.Add(flowLayoutPanel4);
            resources.ApplyResources(groupBox_messModus, "groupBox_messModus");
            groupBox_messModus.Name = "groupBox_messModus";
            tLP_Settings.SetRowSpan(groupBox_messModus, 2);
            groupBox_messModus.TabStop = false;
            flowLayoutPanel4.Controls.Add(rB_modeKalib);
            flowLayoutPanel4.Controls.Add(rB_modeRaw);
            resources.ApplyResources(flowLayoutPanel4, "flowLayoutPanel4");
            flowLayoutPanel4.Name = "flowLayoutPanel4";
            resources.ApplyResources(rB_modeKalib, "rB_modeKalib");
            rB_modeKalib.Checked = true;
            rB_modeKalib.Name = "rB_modeKalib";
            rB_modeKalib.TabStop = true;
            rB_modeKalib.UseVisualStyleBackColor = true;
            rB_modeKalib.Click += rB_modeKalib_Click;
            resources.ApplyResources(rB_modeRaw, "rB_modeRaw");
            rB_modeRaw.Name = "rB_modeRaw";
            rB_modeRaw.UseVisualStyleBackColor = true;
            rB_modeRaw.CheckedChanged += rB_modeRaw_CheckedChanged;
            groupBox_kommentar.Controls.Add(textBox_kommentar);
            resources.ApplyResources(groupBox_kommentar, "groupBox_kommentar");
            groupBox_kommentar.Name = "groupBox_kommentar";
            groupBox_kommentar.TabStop = false;
            textBox_kommentar.BorderStyle = BorderStyle.None;
            resources.ApplyResources(textBox_kommentar, "textBox_kommentar");
            textBox_kommentar.Name = "textBox_kommentar";
            groupBox_messergebnisse.Controls.Add(fLP_MeasResult);
            resources.ApplyResources(groupBox_messergebnisse, "groupBox_messergebnisse");
            groupBox_messergebnisse.Name = "groupBox_messergebnisse";
            groupBox_messergebnisse.TabStop = false;
            fLP_MeasResult.Controls.Add(label_E_ges);
            fLP_MeasResult.Controls.Add(lbl_E_GES);
            fLP_MeasResult.Controls.Add(pB_Line);
            fLP_MeasResult.Controls.Add(label_E_UVA);
            fLP_MeasResult.Controls.Add(lbl_E_UVA);
            fLP_MeasResult.Controls.Add(label_E_UVB);
            fLP_MeasResult.Controls.Add(lbl_E_UVB);
            fLP_MeasResult.Controls.Add(label_E_UVC);
            fLP_MeasResult.Controls.Add(lbl_E_UVC);
            fLP_MeasResult.Controls.Add(label_E_VIS);
            fLP_MeasResult.Controls.Add(lbl_E_VIS);
            resources.ApplyResources(fLP_MeasResult, "fLP_MeasResult");
            fLP_MeasResult.Name = "fLP_MeasResult";
            resources.ApplyResources(label_E_ges, "label_E_ges");
            label_E_ges.Name = "label_E_ges";
            resources.ApplyResources(lbl_E_GES, "lbl_E_GES");
            lbl_E_GES.Name = "lbl_E_GES";
            resources.ApplyResources(pB_Line, "pB_Line");
            pB_Line.Name = "pB_Line";
            pB_Line.TabStop = false;
            pB_Line.Paint += pB_Line_Paint;
            resources.ApplyResources(label_E_UVA, "label_E_UVA");
            label_E_UVA.Name = "label_E_UVA";
            resources.ApplyResources(lbl_E_UVA, "lbl_E_UVA");
            lbl_E_UVA.Name = "lbl_E_UVA";
            resources.ApplyResources(label_E_UVB, "label_E_UVB");
            label_E_UVB.Name = "label_E_UVB";
            resources.ApplyResources(lbl_E_UVB, "lbl_E_UVB");
            lbl_E_UVB.Name = "lbl_E_UVB";
            resources.ApplyResources(label_E_UVC, "label_E_UVC");
            label_E_UVC.Name = "label_E_UVC";
            resources.ApplyResources(lbl_E_UVC, "lbl_E_UVC");
            lbl_E_UVC.Name = "lbl_E_UVC";
            resources.ApplyResources(label_E_VIS, "label_E_VIS");
            label_E_VIS.Name = "label_E_VIS";
            resources.ApplyResources(lbl_E_VIS, "lbl_E_VIS");
            lbl_E_VIS.Name = "lbl_E_VIS";
            resources.ApplyResources(tLP_Save, "tLP_Save");
            tableLayoutPanel1.SetColumnSpan(tLP_Save, 3);
            tLP_Save.Controls.Add(btn_export_measurement, 0, 0);
            tLP_Save.Controls.Add(btn_export_Allmeasurements, 1, 0);
            tLP_Save.Name = "tLP_Save";
            resources.ApplyResources(btn_export_measurement, "btn_export_measurement");
            btn_export_measurement.Name = "btn_export_measurement";
            btn_export_measurement.UseVisualStyleBackColor = true;
            btn_export_measurement.Click += btn_export_measurements_Click;
            resources.ApplyResources(btn_export_Allmeasurements, "btn_export_Allmeasurements");
            btn_export_Allmeasurements.Name = "btn_export_Allmeasurements";
            btn_export_Allmeasurements.UseVisualStyleBackColor = true;
            btn_export_Allmeasurements.Click += btn_export_measurements_Click;
            tabControl1.Controls.Add(live_messung);
            resources.ApplyResources(tabControl1, "tabControl1");
            tabControl1.Name = "tabControl1";
            tabControl1.SelectedIndex = 0;
            resources.ApplyResources(live_messung, "live_messung");
            live_messung.Name = "live_messung";
            live_messung.UseVisualStyleBackColor = true;
            bW_GetLiveMeas.WorkerReportsProgress = true;
            bW_GetLiveMeas.WorkerSupportsCancellation = true;
            bW_GetLiveMeas.DoWork += bW_GetLiveMeas_DoWork;
            bW_GetLiveMeas.ProgressChanged += bW_GetLiveMeas_ProgressChanged;
            bW_GetLiveMeas.RunWorkerCompleted += bW_GetLiveMeas_RunWorkerCompleted;
            bW_GetMeasValues.WorkerReportsProgress = true;
            bW_GetMeasValues.WorkerSupportsCancellation = true;
            bW_GetMeasValues.DoWork += bW_GetMeasValues_DoWork;
            bW_GetMeasValues.ProgressChanged += bW_GetMeasValues_ProgressChanged;
            bW_GetMeasValues.RunWorkerCompleted += bW_GetMeasurments_RunWorkerCompleted;
            resources.ApplyResources(this, "$this");
            base.AutoScaleMode = AutoScaleMode.Font;
            BackColor = SystemColors.GradientInactiveCaption;
            base.Controls.Add(splitContainer1);
            base.Controls.Add(tabControl1);
            base.Name = "LiveScope";
            FormClosing += LiveScope_FormClosing;
            Load += LiveScope_Load;
            ResizeEnd += LiveScope_ResizeEnd;
            Resize += LiveScope_Resize;
            splitContainer1.Panel1.ResumeLayout(false);
            splitContainer1.Panel2.ResumeLayout(false);
            ((ISupportInitialize)splitContainer1).EndInit();
            splitContainer1.ResumeLayout(false);
            sC_Kalib.Panel1.ResumeLayout(false);
            sC_Kalib.Panel1.PerformLayout();
            sC_Kalib.Panel2.ResumeLayout(false);
            ((ISupportInitialize)sC_Kalib).EndInit();
            sC_Kalib.ResumeLayout(false);
            ((ISupportInitialize)c_Live).EndInit();
            g_Kalib.ResumeLayout(false);
            g_Kalib.PerformLayout();
            flowLayoutPanel2.ResumeLayout(false);
            flowLayoutPanel2.PerformLayout();
            flowLayoutPanel1.ResumeLayout(false);
            flowLayoutPanel1.PerformLayout();
            tableLayoutPanel1.ResumeLayout(false);
            groupBox_einstellungen.ResumeLayout(false);
            tLP_Settings.ResumeLayout(false);
            gB_WF.ResumeLayout(false);
            groupBox_integratiosnzeit.ResumeLayout(false);
            groupBox_integratiosnzeit.PerformLayout();
            ((ISupportInitialize)nUD_IntTime).EndInit();
            groupBox_gain.ResumeLayout(false);
            flowLayoutPanel3.ResumeLayout(false);
            flowLayoutPanel3.PerformLayout();
            groupBox_mittelungen.ResumeLayout(false);
            ((ISupportInitialize)nUD_Average).EndInit();
            gB_DarkCurrent.ResumeLayout(false);
            flowLayoutPanel5.ResumeLayout(false);
            flowLayoutPanel5.PerformLayout();
            groupBox_messModus.ResumeLayout(false);
            flowLayoutPanel4.ResumeLayout(false);
            flowLayoutPanel4.PerformLayout();
            groupBox_kommentar.ResumeLayout(false);
            groupBox_kommentar.PerformLayout();
            groupBox_messergebnisse.ResumeLayout(false);
            fLP_MeasResult.ResumeLayout(false);
            ((ISupportInitialize)pB_Line).EndInit();
            tLP_Save.ResumeLayout(false);
            tabControl1.ResumeLayout(false);
            ResumeLayout(false);
        }

        /// <summary>
        /// UI phases passed to set_buttonStates. conti_Meas has no case there, so it only syncs the
        /// raw-export buttons with the export button.
        /// </summary>
        private enum ButtonStade
        {
            start_light_messung,
            start_dark_messung,
            light_messung_beendet,
            dark_messung_beendet,
            user_abbruch,
            export_sperren,
            conti_Meas
        }
    }
}
