/*
 * Runs live spectral measurements on a pad device, then shows, averages and exports them. A start
 * button resets the frame lists, sets up the chart and calls StartLiveMeas, which pushes
 * integration time, gain, weighting function and frame count to the controller and starts two
 * background workers. One worker drives the device run; the other polls the controller's frame
 * counter, fetches each new frame and reports it to the UI thread for live plotting. When the
 * polling worker finishes, its completion handler averages the frames, applies dark correction and
 * weighting, computes band irradiances in calibrated mode and stores the result in _measData_Calc;
 * after a dark run the same frames and result become the dark reference that later light runs
 * subtract. Changing any setting clears the shown result and locks export until the next light
 * run, and the CSV exports read the stored frames, results and current control states.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using System.Windows.Forms.DataVisualization.Charting;
using System.Threading;
using System.Globalization;
using UVpadViewer2_0.Properties;


namespace UVpadViewer2_0
{
    public partial class LiveScope : Form
    {
        /// <summary>
        /// Status bar owned by this form, built in the constructor from the caller's strip;
        /// SetStipText and the calibration export post their messages to it.
        /// </summary>
        StatusStrip _statusStrip;

        /// <summary>
        /// Controller used for every device call in this form. It is a separate instance: the
        /// constructor copies only the COM port from the caller's controller and hooks up the
        /// new-data callback.
        /// </summary>
        private UVPadControll _uvPadControll = new UVPadControll();
        /// <summary>
        /// Frames of the current run, one per kept device frame, appended by the polling worker in
        /// arrival order. A light start with manual dark clears only this list, and the exports
        /// index it by frame number.
        /// </summary>
        private List<MeasumentData> _measData_UvPad = new List<MeasumentData>(100);
        /// <summary>
        /// Frames of the last completed dark run, copied from _measData_UvPad when that run
        /// finishes. They are averaged and subtracted in manual-dark mode, and every dark start and
        /// every light start without manual dark clears them.
        /// </summary>
        private List<MeasumentData> _measDataDark_UvPad = new List<MeasumentData>(100);
        /// <summary>
        /// Averaged and processed result of the last completed run, replaced by a new object at the
        /// start of each completion handler; the export writes its spectrum and band values.
        /// </summary>
        private MeasumentData _measData_Calc = new MeasumentData();
        /// <summary>
        /// Averaged dark result. After a dark run it is the very object _measData_Calc held, so the
        /// new object assigned to _measData_Calc on the next run leaves it intact.
        /// </summary>
        private MeasumentData _measDataDark_Calc = new MeasumentData();

        /// <summary>
        /// Device data; the constructor replaces this default instance with the caller's, and its
        /// weighting function names, wavelength offset and calibration dates feed the list, the
        /// wavelength scale and the export header.
        /// </summary>
        private PadInfos _padInfos = new PadInfos();

        /// <summary>
        /// Chart text annotations created here rather than taken from the designer: IniAnnoText
        /// removes the designer's annotations and stacks these in slots. Each one's Tag holds its
        /// label, and its Text is that label plus the current value.
        /// </summary>
        TextAnnotation tA_IntTime = new TextAnnotation();
        TextAnnotation tA_Modulation = new TextAnnotation();
        TextAnnotation tA_ImportMeas = new TextAnnotation();
        TextAnnotation tA_MOde = new TextAnnotation();
        TextAnnotation tA_WF = new TextAnnotation();
        TextAnnotation tA_DL = new TextAnnotation();
        TextAnnotation tA_KalibFac = new TextAnnotation();
        TextAnnotation tA_AddCounts = new TextAnnotation();
        TextAnnotation tA_MaxCounts = new TextAnnotation();
        /// <summary>
        /// Cursor readout showing x and y under the mouse; it stays hidden until CurserMove finds a
        /// data point.
        /// </summary>
        TextAnnotation tA_MaxValue = new TextAnnotation();
        /// <summary>
        /// Dotted red reference lines at x 120, x 200 and y 125, added only in calibration mode and
        /// shown only while raw mode is selected, where x is the pixel index.
        /// </summary>
        VerticalLineAnnotation lA_Line120 = new VerticalLineAnnotation();
        VerticalLineAnnotation lA_Line200 = new VerticalLineAnnotation();
        HorizontalLineAnnotation lA_Line125 = new HorizontalLineAnnotation();
        /// <summary>
        /// Annotation slots in display order; each entry's index picks both its Y position and its
        /// label from the resource string.
        /// </summary>
        readonly List<Annotation> annotations = new List<Annotation>();
        /// <summary>
        /// X value for each of the 512 pixels: the pixel index in raw mode, otherwise the
        /// wavelength in nm. Charts, band sums, exports and the cursor lookup all read it, so
        /// berechne_wellenlaenge has to run after a mode change before it is used.
        /// </summary>
        readonly double[] wellenlaenge = new double[512];
        
        /// <summary>
        /// Integration time in ms as shown to the user, set in StartLiveMeas from the controller's
        /// value, divided by 100 for pads other than 2.0. It divides the calibration factor and the
        /// offset-count correction, and it names the calibration export file.
        /// </summary>
        int i_TInt = 1;
        /// <summary>
        /// Gain factor of the last run, 1 for high and 5 for low gain, set by the polling worker.
        /// It scales the calibration factor, and the calibration export checks it for high gain.
        /// </summary>
        int i_Gain = 1;
        /// <summary>
        /// Last integration time written to the device; setIntTime writes only when the box differs
        /// from it.
        /// </summary>
        int i_IntTimelast = 0;
        /// <summary>
        /// Number of frames averaged in the current run, fixed from nUD_Average when the run
        /// starts; the exports use it as the frame count.
        /// </summary>
        int i_anzahl_importierteMessungen = 0;
        /// <summary>
        /// Wavelength step in nm per pixel from the controller, used for the wavelength scale and
        /// as the bin width in the band sums.
        /// </summary>
        double deltaLambda_importiert = 0.0;
        /// <summary>
        /// Calibration factor read from the controller at run start.
        /// </summary>
        double d_Kfactor = 1;
        public double uv_offset =0.0;
        /// <summary>
        /// Integer mean modulation of the last run's frames, written by
        /// berechne_avg_aussteuerung_importierte_messungen.
        /// </summary>
        int aussterung_avg_measurements_counts = 0;
        /// <summary>
        /// Offset counts for the selected gain, read at run start and subtracted in
        /// dunkel_korrektur.
        /// </summary>
        int addCounts_ausUVpad = 0;
        /// <summary>
        /// Counts controller callbacks; it is reset at each run start.
        /// </summary>
        int iTestCounterForMeas = 0;

        /// <summary>
        /// True from a dark start until the next light start. It chooses the dark chart scaling and
        /// makes the completion handler store the result as the dark reference.
        /// </summary>
        bool b_idDarkMeas;
        /// <summary>
        /// True while a mouse button is held on the chart, so MouseMove tracks the cursor only
        /// during a drag.
        /// </summary>
        bool b_MouseDown;
        #region//----- Ini -----

        /// <summary>
        /// The integration time read from the device is clamped into 10..12150 for the box, while
        /// i_IntTimelast keeps the unclamped value, so a clamped start differs and the first
        /// setIntTime writes it. Setting nUD_IntTime.Value here can raise ValueChanged before
        /// IniAnnoText has set the annotation tags, which is why CleasAnnoInfos checks a tag for
        /// null.
        /// </summary>
        internal LiveScope(UVPadControll _UVPadControll, StatusStrip _StatusStrip, PadInfos _PadInfos)
        {
            this.InitializeComponent();
            this._padInfos = _PadInfos;
            this._uvPadControll.COMPort = _UVPadControll.COMPort;
            // Every new-frame signal from the controller goes to TriggerNewMesData.
            this._uvPadControll.TriggerNewMeasDataRecive = new Action(this.TriggerNewMesData);
            int deviceIntTime = this._uvPadControll.i_IntegationTime;
            this.nUD_IntTime.Value = deviceIntTime > (int)this.nUD_IntTime.Maximum ? this.nUD_IntTime.Maximum : (deviceIntTime < (int)this.nUD_IntTime.Minimum ? this.nUD_IntTime.Minimum : deviceIntTime);
            this.i_IntTimelast = deviceIntTime;
            this._statusStrip = new StatusStrip(_StatusStrip);
            this._statusStrip.Dock = DockStyle.Bottom;
            this._statusStrip.tS_ProgressBar.Visible = false;
            this.Controls.Add(this._statusStrip);
            this._statusStrip.tDDB_Language.Enabled = false;
            resize();
            // IniAnnoText has to run before CleasAnnoInfos, since the latter writes placeholders
            // only once the annotation tags exist.
            IniAnnoText();
            this.CleasAnnoInfos();
            // Entries that are null in wirkfunktionALLE are skipped, while StartLiveMeas uses the
            // checked list index directly as the index into wirkfunktionALLE.
            this.cLB_WFs.Items.Clear();
            foreach (string wflive in this._padInfos.wirkfunktionALLE)
            {
                if (wflive != null)
                {
                    this.cLB_WFs.Items.Add(wflive);
                }
            }
            // The first weighting function starts checked so that StartLiveMeas has a selection.
            if (this.cLB_WFs.Items.Count > 0)
            {
                this.cLB_WFs.SetItemChecked(0, true);
            }
            // setChart also removes the designer's two series.
            this.setChart();
        }

        /// <summary>
        /// In calibration mode, an application setting, the calibration panel is shown and the form
        /// starts in raw mode without dark correction at 100 ms; otherwise that panel is collapsed.
        /// The save folder for calibration exports defaults to the user's documents folder.
        /// </summary>
        private void LiveScope_Load(object sender, EventArgs e)
        {
            resize();
            this.sC_Kalib.Panel2Collapsed = !Settings.Default.b_IsKalibMode;
            if (Settings.Default.b_IsKalibMode)
            {
                this.rB_modeRaw.Checked = true;
                this.rB_dark_ohne.Checked = true;
                this.nUD_IntTime.Value = 100;
            }
            tB_Path.Text = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
         }

        /// <summary>
        /// Replaces the designer annotations with the ten text fields and, in calibration mode, the
        /// three reference lines. Slot n gets Y = 2 + 6·n percent of the chart height, so slot 0
        /// sits at 2 and slot 9 at 56; X = 98 with width -100 anchors each right-aligned box at the
        /// right edge. Each label is field n of the semicolon-separated resource string, which
        /// therefore needs at least ten fields.
        /// </summary>
        private void IniAnnoText()
        {
            int slot = 0;
            this.c_Live.Annotations.Clear();
            this.annotations.Clear();
            this.annotations.Add(this.tA_Modulation);
            this.annotations.Add(this.tA_IntTime);
            this.annotations.Add(this.tA_ImportMeas);
            this.annotations.Add(this.tA_MOde);
            this.annotations.Add(this.tA_WF);
            this.annotations.Add(this.tA_DL);
            this.annotations.Add(this.tA_KalibFac);
            this.annotations.Add(this.tA_AddCounts);
            this.annotations.Add(this.tA_MaxCounts);
            this.annotations.Add(this.tA_MaxValue);
            // The last five slots start hidden but keep their positions in the stack.
            this.tA_DL.Visible = false;
            this.tA_KalibFac.Visible = false;
            this.tA_AddCounts.Visible = false;
            this.tA_MaxCounts.Visible = false;
            this.tA_MaxValue.Visible = false;
            foreach (TextAnnotation annotation in this.annotations)
            {
                annotation.X = 98.0;
                annotation.Width = -100.0;
                annotation.Y = 2 + slot * 6;
                annotation.ForeColor = SystemColors.ControlDark;
                annotation.Alignment = ContentAlignment.MiddleRight;
                annotation.AllowTextEditing = true;
                annotation.Tag = LanguageR.GUITexte.s_AnnotationLiveScope.Split(';')[slot];
                annotation.Text = annotation.Tag?.ToString() + "---";
                annotation.Font = new Font(annotation.Font, FontStyle.Italic);
                this.c_Live.Annotations.Add(annotation);
                ++slot;
            }
            // Each reference line is tied to the chart's axes and clipped to the chart area, so it
            // is placed in data units; IsInfinitive stretches it across the whole area.
            if (Settings.Default.b_IsKalibMode)
            {
                lA_Line125.AxisX = c_Live.ChartAreas[0].AxisX;
                lA_Line125.AxisY = c_Live.ChartAreas[0].AxisY;
                lA_Line125.ClipToChartArea = c_Live.ChartAreas[0].Name;
                lA_Line125.AnchorX = 0;
                lA_Line125.AnchorY = 125.0;
                lA_Line125.LineColor = System.Drawing.Color.Red;
                lA_Line125.IsInfinitive = true;
                lA_Line125.LineDashStyle = ChartDashStyle.Dot;
                c_Live.Annotations.Add(lA_Line125);

                lA_Line200.AxisX = c_Live.ChartAreas[0].AxisX;
                lA_Line200.AxisY = c_Live.ChartAreas[0].AxisY;
                lA_Line200.ClipToChartArea = c_Live.ChartAreas[0].Name;
                lA_Line200.AnchorX = 200.0;
                lA_Line200.AnchorY = 0;
                lA_Line200.LineColor = System.Drawing.Color.Red;
                lA_Line200.IsInfinitive = true;
                lA_Line200.LineDashStyle = ChartDashStyle.Dot;
                c_Live.Annotations.Add(lA_Line200);

                lA_Line120.AxisX = c_Live.ChartAreas[0].AxisX;
                lA_Line120.AxisY = c_Live.ChartAreas[0].AxisY;
                lA_Line120.ClipToChartArea = c_Live.ChartAreas[0].Name;
                lA_Line120.AnchorX = 120.0;
                lA_Line120.AnchorY =0;
                lA_Line120.LineColor = System.Drawing.Color.Red;
                lA_Line120.IsInfinitive = true;
                lA_Line120.LineDashStyle = ChartDashStyle.Dot;
                
                c_Live.Annotations.Add(lA_Line120);

                // The lines start visible only if raw mode is already selected;
                // rB_modeRaw_CheckedChanged keeps them in step later.
                this.lA_Line125.Visible = this.rB_modeRaw.Checked;
                this.lA_Line120.Visible = this.rB_modeRaw.Checked;
                this.lA_Line200.Visible = this.rB_modeRaw.Checked;
            }
        }


        #endregion

        #region//----- Allg. Funktionen-----

        /// <summary>
        /// Forwards to the status strip, whose method takes the error flag first.
        /// </summary>
        private void SetStipText(string text, bool errror)
        {
            this._statusStrip.SetEventText(errror, text);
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
        /// Centres the progress label over the progress bar. Example: a bar at x 100 that is 200
        /// wide and a label 60 wide give x = 100 + 100 - 30 = 170.
        /// </summary>
        private void resize()
        {
            int x = this.progressBarSimple1.Location.X + this.progressBarSimple1.Bounds.Width / 2 - this.lbl_anzahl_importierte_messungen_progressbar.Bounds.Width / 2;
            int y = this.progressBarSimple1.Location.Y + this.progressBarSimple1.Bounds.Height / 2 - this.lbl_anzahl_importierte_messungen_progressbar.Bounds.Height / 2;
            this.lbl_anzahl_importierte_messungen_progressbar.Location = new Point(x, y);
        }

        /// <summary>
        /// Asks for a target path with a filter chosen by file_type, deletes any existing file of
        /// that name and creates it empty, then returns the path. Cancelling returns an empty
        /// string. A failure while deleting or creating shows the export error and also returns
        /// empty, which the caller treats as no file.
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
                    this.ShowMessageBox(UVpadViewer2_0.LanguageR.AnnoText.e_ExportError2, MessageBoxIcon.Hand);
                    return string.Empty;
                }
            }
            return string.Empty;
        }

        #endregion

        #region //----- Btn_Click-Events-----

        /// <summary>
        /// Writes the current result as a semicolon-separated file: a header with device, version,
        /// calibration dates and settings, optional band irradiances, integration times, a
        /// modulation row, then 512 rows of x and averaged value. The all-frames button adds a
        /// timestamp row and one column per frame, and raw mode with manual dark appends a block
        /// for the dark run. Any exception while writing shows the export error and leaves the
        /// partly written file.
        /// </summary>
        private void btn_export_measurements_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            string exportPath = this.createFile("csv");
            // Header labels come from one resource string, one label per line. labelIndex advances
            // once per header row, so skipped rows still have to consume their label.
            string[] headerLabels = LanguageR.CSVText.s_RowHederLiveAll.Replace("$\r", ";").Split('\n');
            // A "$" at a line end of the resource becomes ';', so a label already ends with the
            // field separator and its value lands in the next column.
            int labelIndex = 0;
            int langDE = 0;
            if (SGlobals.ausgewaehlteSprache == "DE")
                langDE = 1;
            // Both export buttons share this handler; the sender decides whether per-frame columns
            // are written.
            bool exportAll = sender == this.btn_export_Allmeasurements;
            if (exportPath != string.Empty)
            {
                try
                {
                    using (StreamWriter streamWriter = new StreamWriter(File.OpenWrite(exportPath)))
                    {
                        Thread.Sleep(100);
                        streamWriter.Write(headerLabels[labelIndex++] + _padInfos.geraeteName + Environment.NewLine);
                        Version version = Assembly.GetExecutingAssembly().GetName().Version;
                        streamWriter.Write(headerLabels[labelIndex++] + version.ToString().Remove(version.ToString().LastIndexOf('.')) + Environment.NewLine);
                        streamWriter.Write(_padInfos.geraeteName + headerLabels[labelIndex++] + _padInfos.uvpad_Serienummer + Environment.NewLine);
                        if (langDE == 1)
                            streamWriter.Write(headerLabels[labelIndex++] + _padInfos.uvpad_kali_am_de + Environment.NewLine);
                        else
                            streamWriter.Write(headerLabels[labelIndex++] + _padInfos.uvpad_kali_am_en + Environment.NewLine);
                        if (langDE == 1)
                            streamWriter.Write(headerLabels[labelIndex++] + this._padInfos.uvpad_kali_bis_de + Environment.NewLine + Environment.NewLine);
                        else
                            streamWriter.Write(headerLabels[labelIndex++] + this._padInfos.uvpad_kali_bis_en + Environment.NewLine + Environment.NewLine);
                        // Timestamp of the averaged result, formatted with the current culture's
                        // general pattern.
                        streamWriter.Write(headerLabels[labelIndex++] + this._measData_Calc.dt_TimeStamp.ToString("G") + Environment.NewLine);
                        if (this.rB_highGain.Checked)
                            streamWriter.Write(headerLabels[labelIndex++] + "High gain" + Environment.NewLine);
                        else
                            streamWriter.Write(headerLabels[labelIndex++] + "Low gain" + Environment.NewLine);
                        streamWriter.Write(headerLabels[labelIndex++] + this.nUD_Average.Value.ToString() + Environment.NewLine);
                        if (this.rB_modeKalib.Checked)
                            streamWriter.Write(headerLabels[labelIndex++] + this.rB_modeKalib.Text + Environment.NewLine);
                        else
                            streamWriter.Write(headerLabels[labelIndex++] + this.rB_modeRaw.Text + Environment.NewLine);
                        if (this.rB_dark_auto.Checked)
                            streamWriter.Write(headerLabels[labelIndex++] + this.rB_dark_auto.Text + Environment.NewLine);
                        else if (this.rB_dark_manuell.Checked)
                            streamWriter.Write(headerLabels[labelIndex++] + this.rB_dark_manuell.Text + Environment.NewLine);
                        else
                            streamWriter.Write(headerLabels[labelIndex++] + this.rB_dark_ohne.Text + Environment.NewLine);
                        streamWriter.Write(headerLabels[labelIndex++] + this._measData_Calc.wirkfunktionInMessung + Environment.NewLine);
                        // Semicolons in the comment become commas so that it stays in one cell.
                        streamWriter.Write(headerLabels[labelIndex++] + this.textBox_kommentar.Text.Replace(";", ",") + Environment.NewLine + Environment.NewLine);
                        // In calibrated mode the six band labels (a heading, the total, then VIS,
                        // UVA, UVB and UVC from indices 3, 0, 1, 2) are written only for German.
                        // Raw mode skips those six labels so that later labels keep their
                        // positions.
                        if (this.rB_modeKalib.Checked)
                        {
                            if (langDE == 1)
                            {
                                string unitSuffix = ";" + this._measData_Calc.s_MeasUnitIrradiance + Environment.NewLine;

                                streamWriter.Write(headerLabels[labelIndex++] + Environment.NewLine);
                                streamWriter.Write(headerLabels[labelIndex++] + this._measData_Calc.d_values_MaxBes_Total.ToString("F2") + unitSuffix);
                                streamWriter.Write(headerLabels[labelIndex++] + this._measData_Calc.d_values_MaxBes_MaxDosis[3].ToString("F2") + unitSuffix);
                                streamWriter.Write(headerLabels[labelIndex++] + this._measData_Calc.d_values_MaxBes_MaxDosis[0].ToString("F2") + unitSuffix);
                                streamWriter.Write(headerLabels[labelIndex++] + this._measData_Calc.d_values_MaxBes_MaxDosis[1].ToString("F2") + unitSuffix);
                                streamWriter.Write(headerLabels[labelIndex++] + this._measData_Calc.d_values_MaxBes_MaxDosis[2].ToString("F2") + unitSuffix);
                            }
                            streamWriter.Write(Environment.NewLine);
                        }
                        else
                            labelIndex += 6;
                        // Label positions after this depend on the skips: with manual dark the
                        // dark integration time uses one label, otherwise that label is skipped. A
                        // section heading, the timestamp row (all frames only) and the modulation
                        // row follow.
                        streamWriter.Write(headerLabels[labelIndex++] + this._measData_Calc.l_integrationszeit_t.ToString() + ";[ms]" + Environment.NewLine);
                        if (this.rB_dark_manuell.Checked)
                            streamWriter.Write(headerLabels[labelIndex++] + this._measDataDark_Calc.l_integrationszeit_t.ToString() + ";[ms]" + Environment.NewLine + Environment.NewLine);
                        else
                            ++labelIndex;
                        streamWriter.Write(Environment.NewLine + headerLabels[labelIndex++] + Environment.NewLine);
                        if (exportAll)
                        {
                            streamWriter.Write(headerLabels[labelIndex++] + ";");
                            for (int frame = 0; frame < this.i_anzahl_importierteMessungen; ++frame)
                                streamWriter.Write(this._measData_UvPad[frame].dt_TimeStamp.ToString("G") + ";");
                            streamWriter.Write(Environment.NewLine);
                        }
                        else
                            ++labelIndex;
                        // The first modulation value is the largest over the run's frames, taken
                        // in the completion handler; the per-frame values follow when exporting
                        // all.
                        streamWriter.Write(headerLabels[labelIndex++] + this._measData_Calc.l_aussteuerungInProzent.ToString() + ";");
                        if (exportAll)
                        {
                            for (int frame = 0; frame < this.i_anzahl_importierteMessungen; ++frame)
                                streamWriter.Write(this._measData_UvPad[frame].l_aussteuerungInProzent.ToString() + ";");
                        }
                        streamWriter.Write(Environment.NewLine);
                        // The column headers for x and the averaged value are written with the
                        // first frame; without all frames the loop writes a line break and stops
                        // there. With zero frames no header row is written.
                        for (int frame = 0; frame < this.i_anzahl_importierteMessungen; ++frame)
                        {
                            if (frame == 0)
                            {
                                if (this.rB_modeRaw.Checked)
                                    streamWriter.Write(headerLabels[labelIndex++].Replace(';', ' ') + "[Pixel];" + headerLabels[labelIndex++].Replace(';', ' ') + " [Counts];");
                                else
                                    streamWriter.Write(headerLabels[labelIndex++].Replace(';', ' ') + "[nm];" + headerLabels[labelIndex++].Replace(';', ' ') + "[" + this._measData_Calc.s_MeasUnitIrradiance.Replace("²", "2") + "/nm];");
                            }
                            if (exportAll)
                            {
                                if (this.rB_modeRaw.Checked)
                                {
                                    // The same label is reused for every frame column; labelIndex is
                                    // not advanced here.
                                    streamWriter.Write(headerLabels[labelIndex].Replace(';', ' ') + " #" + (frame + 1) + " [Counts];");
                                    if (frame + 1 == this.i_anzahl_importierteMessungen)
                                        streamWriter.Write(Environment.NewLine);
                                }
                                else
                                {
                                    streamWriter.Write("Spek #" + (frame + 1) + " [" + this._measData_UvPad[frame].s_MeasUnitIrradiance.Replace("²", "2") + "/nm];");
                                    if (frame + 1 == this.i_anzahl_importierteMessungen)
                                        streamWriter.Write(Environment.NewLine);
                                }
                            }
                            else
                            {
                                streamWriter.Write(Environment.NewLine);
                                break;
                            }
                        }
                        // Device weighting values per pixel, applied to the per-frame columns in
                        // calibrated manual-dark mode.
                        long[] wLValues = this._uvPadControll.l_Wirkfunktion;
                        // Each row holds x with one decimal, the averaged value from
                        // _measData_Calc's series, then the frame values; every series read here
                        // needs at least 512 points.
                        for (int pixel = 0; pixel < 512; ++pixel)
                        {
                            streamWriter.Write(this.wellenlaenge[pixel].ToString("F1") + ";" + this._measData_Calc.s_MeasSeries.Points[pixel].YValues[0].ToString() + ";");
                            if (exportAll)
                            {
                                for (int frame = 0; frame < this.i_anzahl_importierteMessungen; ++frame)
                                {
                                    // Calibrated with manual dark: per-frame values are dark
                                    // subtracted and weighted like the average. Raw with manual
                                    // dark: only subtracted. Each frame takes the dark frame of
                                    // the same number; when the dark run had fewer frames, the
                                    // frames beyond them take the averaged dark spectrum.
                                    MeasumentData dark = frame < this._measDataDark_UvPad.Count ? this._measDataDark_UvPad[frame] : this._measDataDark_Calc;
                                    if (this.rB_modeKalib.Checked && this.rB_dark_manuell.Checked)
                                        streamWriter.Write(((this._measData_UvPad[frame].s_MeasSeries.Points[pixel].YValues[0] - dark.s_MeasSeries.Points[pixel].YValues[0]) * wLValues[pixel]).ToString() + ";");
                                    else if (this.rB_modeRaw.Checked && this.rB_dark_manuell.Checked)
                                        streamWriter.Write((this._measData_UvPad[frame].s_MeasSeries.Points[pixel].YValues[0] - dark.s_MeasSeries.Points[pixel].YValues[0]).ToString() + ";");
                                    else
                                        streamWriter.Write(this._measData_UvPad[frame].s_MeasSeries.Points[pixel].YValues[0].ToString() + ";");
                                }
                            }
                            streamWriter.Write(Environment.NewLine);
                        }
                        streamWriter.Write(Environment.NewLine);
                        // The dark block is written only for raw mode with manual dark, using
                        // the label positions 21 to 26 of the light block, with one column per
                        // dark frame.
                        if (this.rB_modeRaw.Checked && this.rB_dark_manuell.Checked)
                        {
                            streamWriter.Write("[" + headerLabels[26].TrimEnd(';') + "]" + Environment.NewLine);
                            if (exportAll)
                            {
                                streamWriter.Write(headerLabels[21] + ";");
                                for (int frame = 0; frame < this._measDataDark_UvPad.Count; ++frame)
                                    streamWriter.Write(this._measDataDark_UvPad[frame].dt_TimeStamp.ToString("G") + ";");
                                streamWriter.Write(Environment.NewLine);
                            }
                            streamWriter.Write(headerLabels[22] + this._measDataDark_Calc.l_aussteuerungInProzent.ToString() + ";");
                            if (exportAll)
                            {
                                for (int frame = 0; frame < this._measDataDark_UvPad.Count; ++frame)
                                    streamWriter.Write(this._measDataDark_UvPad[frame].l_aussteuerungInProzent.ToString() + ";");
                            }
                            streamWriter.Write(Environment.NewLine);
                            // Recomputes the x values; in this raw-mode block they are pixel
                            // indices.
                            this.berechne_wellenlaenge();
                            // Same header pattern as the light block, with one column per dark
                            // frame.
                            for (int frame = 0; frame < this._measDataDark_UvPad.Count; ++frame)
                            {
                                if (frame == 0)
                                {
                                    if (this.rB_modeRaw.Checked)
                                        streamWriter.Write(headerLabels[23].Replace(';', ' ') + "[Pixel];" + headerLabels[24].Replace(';', ' ') + " [Counts];");
                                    else
                                        streamWriter.Write(headerLabels[23].Replace(';', ' ') + "[nm];" + headerLabels[24].Replace(';', ' ') + "[" + this._measData_Calc.s_MeasUnitIrradiance.Replace("²", "2") + "/nm];");
                                }
                                if (exportAll)
                                {
                                    if (this.rB_modeRaw.Checked)
                                    {
                                        if (frame + 1 == this._measDataDark_UvPad.Count)
                                            streamWriter.Write("Dark #" + (frame + 1) + " [Counts];" + Environment.NewLine);
                                        else
                                            streamWriter.Write("Dark #" + (frame + 1) + " [Counts];");
                                    }
                                    else
                                    {
                                        streamWriter.Write("Dark #" + (frame + 1) + " " + this._measDataDark_UvPad[frame].s_MeasUnitIrradiance.Replace("²", "2") + "/nm;");
                                        if (frame + 1 == this._measDataDark_UvPad.Count)
                                            streamWriter.Write(Environment.NewLine);
                                    }
                                }
                                else
                                {
                                    streamWriter.Write(Environment.NewLine);
                                    break;
                                }
                            }
                            // Dark rows pair the averaged dark spectrum with each dark frame's
                            // counts.
                            for (int pixel = 0; pixel < 512; ++pixel)
                            {
                                streamWriter.Write(this.wellenlaenge[pixel].ToString("F1") + ";" + this._measDataDark_Calc.s_MeasSeries.Points[pixel].YValues[0].ToString() + ";");
                                if (exportAll)
                                {
                                    for (int frame = 0; frame < this._measDataDark_UvPad.Count; ++frame)
                                        streamWriter.Write(this._measDataDark_UvPad[frame].s_MeasSeries.Points[pixel].YValues[0].ToString() + ";");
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
                    this.ShowMessageBox(UVpadViewer2_0.LanguageR.AnnoText.e_ExportError2, MessageBoxIcon.Hand);
                }
            }
            else
                this.ShowMessageBox(UVpadViewer2_0.LanguageR.AnnoText.e_ExportFailed, MessageBoxIcon.Hand);
            this.Cursor = Cursors.Default;
        }

        #endregion

        #region //----- Controll-Elements-----

        /// <summary>
        /// Leaving the box commits the integration time to the device.
        /// </summary>
        private void nUD_IntTime_Leave(object sender, EventArgs e)
        {
            this.setIntTime();
        }

        /// <summary>
        /// Snaps a typed value to a multiple of 10 with decimal Math.Round's banker's rounding: 15
        /// becomes 1.5, then 2, then 20, but 25 becomes 2.5, then 2, then 20. Setting Value
        /// re-enters this handler, which then finds no remainder and only clears. Any change clears
        /// the shown result; the device is not written until setIntTime runs.
        /// </summary>
        private void nUD_IntTime_ValueChanged(object sender, EventArgs e)
        {
            this.nUD_IntTime.Focus();
            if (this.nUD_IntTime.Value % 10M > Decimal.Zero)
                this.nUD_IntTime.Value = Math.Round(this.nUD_IntTime.Value / 10M, 0) * 10M;
            this.ClearMeasurments();
        }

        /// <summary>
        /// Return commits the value like leaving the box does.
        /// </summary>
        private void nUD_IntTime_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                this.setIntTime();
        }

        /// <summary>
        /// Writes the box value to the device only when it differs from the last written value,
        /// then reads it back. If the device holds something else, it reports an error and shows
        /// the clamped read-back instead. On pads other than 2.0 the read-back is divided by 100
        /// before comparing, so 10000 compares as 100. i_IntTimelast then takes the shown value, so
        /// the same value is not written twice.
        /// </summary>
        private void setIntTime()
        {
            if ((int)this.nUD_IntTime.Value != this.i_IntTimelast)
            {
                if (this.nUD_IntTime.Value % 10.0M > Decimal.Zero)
                    this.nUD_IntTime.Value = Math.Round(this.nUD_IntTime.Value / 10.0M, 0) * 10.0M;
                this._uvPadControll.i_IntegationTime = (int)this.nUD_IntTime.Value;
                int deviceIntTime = this._uvPadControll.i_IntegationTime;
                if (!SGlobals.IS_PAD_2_0)
                    deviceIntTime /= 100;
                if (deviceIntTime != this.nUD_IntTime.Value)
                {
                    this.SetStipText(UVpadViewer2_0.LanguageR.AnnoText.e_ErrorWihleSet, true);
                    this.nUD_IntTime.Value = deviceIntTime > (int)this.nUD_IntTime.Maximum ? this.nUD_IntTime.Maximum : (deviceIntTime < (int)this.nUD_IntTime.Minimum ? this.nUD_IntTime.Minimum : deviceIntTime);
                }
                this.i_IntTimelast = (int)this.nUD_IntTime.Value;
            }
        }
        
        /// <summary>
        /// Applies one of the named UI states; an unknown name changes nothing but the last four
        /// lines. During a run every setting and start button is locked and only cancel works.
        /// After a light run export is enabled; after a dark run it stays locked. On cancel with
        /// manual dark only the dark start is enabled, so a new dark run comes before the next
        /// light run.
        /// </summary>
        private void set_buttonStates(string zustand)
        {
            if (zustand == "start_light_messung")
            {
                this.groupBox_integratiosnzeit.Enabled = false;
                this.groupBox_gain.Enabled = false;
                this.groupBox_mittelungen.Enabled = false;
                this.groupBox_messModus.Enabled = false;
                this.gB_DarkCurrent.Enabled = false;
                this.gB_WF.Enabled = false;
                this.cLB_WFs.Enabled = false;
                this.btn_messung_abbrechen.Enabled = true;
                this.btn_start_light_messungen.Enabled = false;
                this.btn_start_dark_messungen.Enabled = false;
                this.btn_export_measurement.Enabled = false;
                this.btn_export_Allmeasurements.Enabled = false;
            }
            else if (zustand == "start_dark_messung")
            {
                this.groupBox_integratiosnzeit.Enabled = false;
                this.groupBox_gain.Enabled = false;
                this.groupBox_mittelungen.Enabled = false;
                this.groupBox_messModus.Enabled = false;
                this.gB_DarkCurrent.Enabled = false;
                this.gB_WF.Enabled = false;
                this.cLB_WFs.Enabled = false;
                this.btn_messung_abbrechen.Enabled = true;
                this.btn_start_light_messungen.Enabled = false;
                this.btn_start_dark_messungen.Enabled = false;
                this.btn_export_measurement.Enabled = false;
                this.btn_export_Allmeasurements.Enabled = false;
            }
            else if (zustand == "light_messung_beendet")
            {
                this.groupBox_integratiosnzeit.Enabled = true;
                this.groupBox_gain.Enabled = true;
                this.groupBox_mittelungen.Enabled = true;
                this.groupBox_messModus.Enabled = true;
                this.gB_DarkCurrent.Enabled = true;
                this.gB_WF.Enabled = true;
                this.cLB_WFs.Enabled = true;
                this.btn_messung_abbrechen.Enabled = false;
                this.btn_start_light_messungen.Enabled = true;
                // The dark start is offered only in manual-dark mode.
                if (this.rB_dark_manuell.Checked)
                    this.btn_start_dark_messungen.Enabled = true;
                else
                    this.btn_start_dark_messungen.Enabled = false;
                this.btn_export_measurement.Enabled = true;
                this.btn_export_Allmeasurements.Enabled = true;
            }
            else if (zustand == "dark_messung_beendet")
            {
                this.groupBox_integratiosnzeit.Enabled = true;
                this.groupBox_gain.Enabled = true;
                this.groupBox_mittelungen.Enabled = true;
                this.groupBox_messModus.Enabled = true;
                this.gB_DarkCurrent.Enabled = true;
                this.gB_WF.Enabled = true;
                this.cLB_WFs.Enabled = true;
                this.btn_messung_abbrechen.Enabled = false;
                this.btn_start_light_messungen.Enabled = true;
                if (this.rB_dark_manuell.Checked)
                    this.btn_start_dark_messungen.Enabled = true;
                else
                    this.btn_start_dark_messungen.Enabled = false;
                this.btn_export_measurement.Enabled = false;
                this.btn_export_Allmeasurements.Enabled = false;
            }
            else if (zustand == "user_abbruch")
            {
                this.groupBox_integratiosnzeit.Enabled = true;
                this.groupBox_gain.Enabled = true;
                this.groupBox_mittelungen.Enabled = true;
                this.groupBox_messModus.Enabled = true;
                this.gB_DarkCurrent.Enabled = true;
                this.gB_WF.Enabled = true;
                this.cLB_WFs.Enabled = true;
                this.btn_messung_abbrechen.Enabled = false;
                this.btn_export_measurement.Enabled = false;
                this.btn_export_Allmeasurements.Enabled = false;
                if (this.rB_dark_manuell.Checked)
                {
                    this.btn_start_dark_messungen.Enabled = true;
                    this.btn_start_light_messungen.Enabled = false;
                }
                else
                {
                    this.btn_start_dark_messungen.Enabled = false;
                    this.btn_start_light_messungen.Enabled = true;
                }
                this.progressBarSimple1.Visible = false;
                this.lbl_anzahl_importierte_messungen_progressbar.Visible = false;
            }
            else if (zustand == "export_sperren")
            {
                this.btn_export_measurement.Enabled = false;
                this.btn_export_Allmeasurements.Enabled = false;
            }
            // The four calibration save buttons follow the export-all button in every state.
            this.b_SaveDunkel.Enabled = btn_export_Allmeasurements.Enabled;
            this.b_SaveHell.Enabled = btn_export_Allmeasurements.Enabled;
            this.b_LC5.Enabled = btn_export_Allmeasurements.Enabled;
            this.b_HgNd.Enabled = btn_export_Allmeasurements.Enabled;
        }

        /// <summary>
        /// Prepares the progress bar for a run of nUD_Average frames; 8 frames give the range 0..8
        /// and the label "[ 0 / 8 ] ".
        /// </summary>
        private void Init_progressBar()
        {
            this.progressBarSimple1.d_MIN = 0.0;
            this.progressBarSimple1.d_MAX = (int)this.nUD_Average.Value;
            this.progressBarSimple1.d_Value = 0.0;
            this.lbl_anzahl_importierte_messungen_progressbar.Text = "[ 0 / " + this.nUD_Average.Value.ToString() + " ] ";
            this.lbl_anzahl_importierte_messungen_progressbar.BackColor = Color.Transparent;
            this.progressBarSimple1.Visible = true;
            this.lbl_anzahl_importierte_messungen_progressbar.Visible = true;
            this.lbl_anzahl_importierte_messungen_progressbar.BringToFront();
        }

        /// <summary>
        /// Resets the band labels and annotation values to placeholders. The annotation part runs
        /// only once IniAnnoText has set the tags; the tag of tA_AddCounts stands for all of them,
        /// since that loop sets every tag together. tA_WF and tA_MaxValue are left as they are.
        /// </summary>
        private void CleasAnnoInfos()
        {
            this.lbl_E_UVC.Text = "-,-- mW/cm²";
            this.lbl_E_UVB.Text = "-,-- mW/cm²";
            this.lbl_E_UVA.Text = "-,-- mW/cm²";
            this.lbl_E_VIS.Text = "-,-- mW/cm²";
            this.lbl_E_GES.Text = "-,-- mW/cm²";
            if (this.tA_AddCounts.Tag != null)
            {
                this.tA_AddCounts.Text = this.tA_AddCounts.Tag.ToString() + "-";
                this.tA_ImportMeas.Text = this.tA_ImportMeas.Tag.ToString() + "-";
                this.tA_Modulation.Text = this.tA_Modulation.Tag.ToString() + "- %";
                this.tA_DL.Text = this.tA_DL.Tag.ToString() + "-,--";
                this.tA_KalibFac.Text = this.tA_KalibFac.Tag.ToString() + "-,--";
                this.tA_MaxCounts.Text = this.tA_MaxCounts.Tag.ToString() + "-";
                this.tA_MOde.Text = this.tA_MOde.Tag.ToString() + "*";
                this.tA_IntTime.Text = this.tA_IntTime.Tag.ToString() + "-";
            }
        }

        /// <summary>
        /// Sets the axis ranges for the next run and removes all series. Dark runs use X 200..440
        /// with an automatic Y that need not start at zero, and keep the previous axis titles.
        /// Calibrated light uses 200..440 nm in steps of 20 and Y 0..1, which the live and final
        /// handlers then adjust. Raw uses pixels 0..511 in steps of 37 and counts 0..4000.
        /// b_idDarkMeas has to be set before the call.
        /// </summary>
        private void setChart()
        {
            if (this.b_idDarkMeas)
            {
                this.c_Live.ChartAreas[0].AxisY.Maximum = 1.0;
                this.c_Live.ChartAreas[0].AxisX.Minimum = 200.0;
                this.c_Live.ChartAreas[0].AxisX.Maximum = 440.0;
                this.c_Live.ChartAreas[0].AxisX.Interval = 20.0;
                this.c_Live.ChartAreas[0].AxisY.Maximum = double.NaN;
                this.c_Live.ChartAreas[0].AxisY.Minimum = double.NaN;
                this.c_Live.ChartAreas[0].AxisY.IsStartedFromZero = false;
            }
            else if (this.rB_modeKalib.Checked)
            {
                this.c_Live.ChartAreas[0].AxisY.Maximum = 1.0;
                this.c_Live.ChartAreas[0].AxisX.Minimum = 200.0;
                this.c_Live.ChartAreas[0].AxisX.Maximum = 440.0;
                this.c_Live.ChartAreas[0].AxisX.Interval = 20.0;
                this.c_Live.ChartAreas[0].AxisY.Maximum = 1.0;
                this.c_Live.ChartAreas[0].AxisY.Minimum = 0.0;
                this.c_Live.ChartAreas[0].AxisX.Title = "λ[nm]";
                this.c_Live.ChartAreas[0].AxisY.Title = "E[mW / cm²/ nm]";
            }
            else
            {
                this.c_Live.ChartAreas[0].AxisX.Minimum = 0.0;
                this.c_Live.ChartAreas[0].AxisX.Maximum = 511.0;
                this.c_Live.ChartAreas[0].AxisX.Interval = 37.0;
                this.c_Live.ChartAreas[0].AxisY.Maximum = 4000.0;
                this.c_Live.ChartAreas[0].AxisY.Minimum = 0.0;
                this.c_Live.ChartAreas[0].AxisX.Title = "Pixel";
                this.c_Live.ChartAreas[0].AxisY.Title = "Counts";
            }
            this.c_Live.ChartAreas[0].AxisY.IntervalAutoMode = IntervalAutoMode.VariableCount;
            this.c_Live.Series.Clear();
        }

        /// <summary>
        /// Starts a light run. With manual dark the frames of the last dark run are kept for
        /// subtraction; otherwise both frame lists are emptied. b_idDarkMeas is cleared before
        /// setChart so that the light axes are chosen.
        /// </summary>
        private void btn_start_light_messungen_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            this.set_buttonStates("start_light_messung");
            this.b_idDarkMeas = false;
            HideCurser();
            if (this.rB_dark_manuell.Checked)
                this._measData_UvPad.Clear();
            else
            {
                this._measDataDark_UvPad.Clear();
                this._measData_UvPad.Clear();
            }
            this.setChart();
            this.StartLiveMeas();
        }

        /// <summary>
        /// Starts a dark run once the user closes the notice box, which blocks until then. Both
        /// lists are cleared, and the completion handler refills the dark list from this run's
        /// frames.
        /// </summary>
        private void btn_start_dark_messungen_Click(object sender, EventArgs e)
        {
            this.set_buttonStates("start_dark_messung");
            this.ShowMessageBox(UVpadViewer2_0.LanguageR.AnnoText.s_DarkMeas, MessageBoxIcon.Asterisk);
            this.b_idDarkMeas = true;
            this._measDataDark_UvPad.Clear();
            this._measData_UvPad.Clear();
            this.setChart();
            this.StartLiveMeas();
        }

        /// <summary>
        /// Stops the device run and asks both workers to stop. The polling worker ends at its next
        /// cancellation check, and the device worker's completion handler sets the button state
        /// from its result.
        /// </summary>
        private void btn_messung_abbrechen_Click(object sender, EventArgs e)
        {
            this._uvPadControll.BreakLiveMeas();
            this.bW_GetLiveMeas.CancelAsync();
            this.bW_GetMeasValues.CancelAsync();
            this.Cursor = Cursors.Default;
        }

        #endregion

        #region //----- Live-Modus -----

        /// <summary>
        /// Pushes all run settings to the controller and starts both workers. The controller
        /// imports three more frames than are averaged, because the polling worker drops the first
        /// three: 8 averages import 11 frames, and frames 3..10 become frames 0..7. Calibration
        /// factor, wavelength step and gain-specific offset counts are read here once and reused by
        /// the calculations after the run.
        /// </summary>
        private void StartLiveMeas()
        {
            // Mono's NumericUpDown may not have taken a typed number into Value yet; use the number shown.
            if (decimal.TryParse(this.nUD_Average.Text, out decimal typed))
                this.nUD_Average.Value = Math.Max(this.nUD_Average.Minimum, Math.Min(this.nUD_Average.Maximum, typed));
            this.resize();
            this.Init_progressBar();
            this.CleasAnnoInfos();
            if (this.cLB_WFs.CheckedItems.Count < 0)
                this.cLB_WFs.SetItemChecked(0, true);
            d_Kfactor = this._uvPadControll.d_KalibFac;
            this.tA_KalibFac.Text = this.tA_KalibFac.Tag.ToString() + this.d_Kfactor.ToString();
            deltaLambda_importiert = this._uvPadControll.i_deltaLambda;
            this.tA_DL.Text = this.tA_DL.Tag.ToString() + this.deltaLambda_importiert.ToString();
            // Needs deltaLambda_importiert from the lines above.
            this.berechne_wellenlaenge();
            this.addCounts_ausUVpad = this.rB_highGain.Checked ? this._uvPadControll.i_AddCounts_HighGain : this._uvPadControll.i_AddCounts_LowGain;
            this.tA_AddCounts.Text = this.tA_AddCounts.Tag.ToString() + this.addCounts_ausUVpad.ToString();
            long[] wLValues = this._uvPadControll.l_Wirkfunktion;

            i_anzahl_importierteMessungen = (int)this.nUD_Average.Value;
            this._uvPadControll.i_ImportMeasCount = (int)this.nUD_Average.Value + 3;
            this._uvPadControll.i_IntegationTime = (int)this.nUD_IntTime.Value;
            // The checked weighting function index goes to the controller, or 0 when none is
            // checked.
            this._uvPadControll.i_WF = this.cLB_WFs.CheckedIndices.Count > 0 ? this.cLB_WFs.CheckedIndices[0] : 0;


            // i_TInt is the value shown and used in the calculations; the read-back is divided by
            // 100 on pads other than 2.0.
            this.i_TInt = this._uvPadControll.i_IntegationTime;
            if (!SGlobals.IS_PAD_2_0)
                this.i_TInt /= 100;
            this.tA_IntTime.Text = this.tA_IntTime.Tag?.ToString() + this.i_TInt.ToString() + " ms";
            this.tA_WF.Text = this.tA_WF.Tag?.ToString() + this._padInfos.wirkfunktionALLE[this._uvPadControll.i_WF];
            this._uvPadControll.SetGain(rB_highGain.Checked);
            this._uvPadControll.UpdatePadDisplay();
            this.tA_MOde.Text = this.tA_MOde.Tag?.ToString() + (this.rB_modeKalib.Checked ? this.rB_modeKalib.Text : this.rB_modeRaw.Text);
            // Resets the frame counter that the polling worker waits on.
            this._uvPadControll.NumberOfMeas = 0;
            this.iTestCounterForMeas = 0;
                if (this.bW_GetLiveMeas.IsBusy)
                    this.bW_GetLiveMeas.CancelAsync();
                if (this.bW_GetMeasValues.IsBusy)
                    this.bW_GetMeasValues.CancelAsync();
            // The device run and the polling loop run on separate thread-pool threads; their
            // progress and completion events come back on the UI thread.
            this.bW_GetLiveMeas.RunWorkerAsync();
            this.bW_GetMeasValues.RunWorkerAsync();
        }

        /// <summary>
        /// Runs the device measurement, passing true unless automatic dark is selected. A false
        /// result marks the worker as cancelled, which its completion handler reports as a failed
        /// run.
        /// </summary>
        private void bW_GetLiveMeas_DoWork(object sender, DoWorkEventArgs e)
        {
           e.Cancel = !this._uvPadControll.StartLiveMeas(!this.rB_dark_auto.Checked);
        }

        private void bW_GetLiveMeas_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
        }

        /// <summary>
        /// Restores the controls once the device run ends. A cancelled result stops the polling
        /// worker, shows the failure message and applies the cancel state; otherwise the finished
        /// state matches the run type. This can happen before the polling worker's completion has
        /// averaged the frames.
        /// </summary>
        private void bW_GetLiveMeas_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Cancelled)
            {
                this.bW_GetMeasValues.CancelAsync();
                this.ShowMessageBox(UVpadViewer2_0.LanguageR.AnnoText.e_LiveMeasFail, MessageBoxIcon.Hand);
                this.set_buttonStates("user_abbruch");
            }
            else if (this.b_idDarkMeas)
            {
                this.set_buttonStates("dark_messung_beendet");
                this.SetStipText(UVpadViewer2_0.LanguageR.AnnoText.s_DarkFin, false);
            }
            else
            {
                this.set_buttonStates("light_messung_beendet");
                this.SetStipText(UVpadViewer2_0.LanguageR.AnnoText.s_LiveMeasFin, false);
            }
            this.Cursor = Cursors.Default;
        }

        #endregion

        #region //----- Import / Export der Messungen ----- 

        /// <summary>
        /// Controller callback for each new frame; it only counts them.
        /// </summary>
        private void TriggerNewMesData()
        {
            ++this.iTestCounterForMeas;
        }

        /// <summary>
        /// Fills wellenlaenge. Raw mode uses the pixel index; otherwise λ = Δλ·i + offset, with the
        /// pad's offset string parsed after a decimal comma is turned into a point. Example: Δλ 0.5
        /// and offset "200,0" give 200 nm at pixel 0 and 455.5 nm at pixel 511. An offset that does
        /// not parse throws.
        /// </summary>
        private void berechne_wellenlaenge()
        {
            int pixel;
            if (this.rB_modeRaw.Checked)
            {
                for (pixel = 0; pixel < 512; ++pixel)
                    this.wellenlaenge[pixel] = pixel;
            }
            else
            {
                double offset = Convert.ToDouble(this._padInfos.uv_offset.Replace(',', '.'), CultureInfo.InvariantCulture);
                for (int i = 511; i >= 0; --i)
                    this.wellenlaenge[i] = this.deltaLambda_importiert * i + offset;
            }
        }

        /// <summary>
        /// Polls the controller's frame counter and turns each new frame into a MeasumentData.
        /// Frames 0..2 are skipped, and counters 3..102 give frame numbers 0..99, so at most 100
        /// frames are kept. The scale is K·2/TInt for dark runs and K·gain·2/TInt for light runs in
        /// calibrated mode, and 1 in raw mode: K 0.5, low gain 5 and 100 ms give 0.5·5·2/100 =
        /// 0.05. Each frame is appended to _measData_UvPad and passed to the UI thread with its
        /// frame number.
        /// </summary>
        private void bW_GetMeasValues_DoWork(object sender, DoWorkEventArgs e)
        {
            int iMesCounter = 0;
            int measNumber = 0;
            while (!this.bW_GetMeasValues.CancellationPending)
            {
                // Waits without sleeping until the controller reports more frames than have been
                // processed, checking for cancellation on each pass.
                while (this._uvPadControll.NumberOfMeas <= iMesCounter)
                {
                    if (this.bW_GetMeasValues.CancellationPending)
                    {
                        e.Cancel = true;
                        return;
                    }
                }
                if (iMesCounter >= 3)
                {
                    if (iMesCounter > 102)
                        break;
                    measNumber = iMesCounter - 3;
                    this.i_Gain = this.rB_highGain.Checked ? 1 : 5;

                    double d_KalibGainTIntFrakt = 1;
                    if (this.rB_modeKalib.Checked && this.b_idDarkMeas)
                        d_KalibGainTIntFrakt = (this.d_Kfactor * 2 / this.i_TInt);
                    else if (this.rB_modeKalib.Checked && !this.b_idDarkMeas)
                        d_KalibGainTIntFrakt = (this.d_Kfactor * this.i_Gain * 2 / this.i_TInt);

                    MeasumentData md = new MeasumentData();
                    md.d_kalibFactor = d_KalibGainTIntFrakt;
                    // The controller fills the frame from its counter index, using the wavelength
                    // scale and the chart's current X minimum.
                    md = this._uvPadControll.GetMeasurmentLiveRaw(iMesCounter, md, wellenlaenge, this.c_Live.ChartAreas[0].AxisX.Minimum);
                    md.i_MesNumber = measNumber;
                    md.l_integrationszeit_t = this.i_TInt;
                    md.b_isRefMeas = false;
                    md.dt_TimeStamp = DateTime.Now;
                    // Label of the selected weighting function, numbered from 1: index 0 gives
                    // "WF1: " plus its name.
                    md.wirkfunktionInMessung = "WF" + (this._uvPadControll.i_WF + 1) + ": " + this._padInfos.wirkfunktionALLE[this._uvPadControll.i_WF];
                    md.s_MeasUnitIrradiance = this.rB_modeKalib.Checked ? "mW/cm2" : "counts"; 
                    this._measData_UvPad.Add(md);
                    this.bW_GetMeasValues.ReportProgress(measNumber, md);
                }
                iMesCounter++;
                // The loop ends once the counter reaches the import count set in StartLiveMeas,
                // for example 11 for 8 averages.
                if (iMesCounter >= this._uvPadControll.i_ImportMeasCount)
                    break;
            }
            // Reports cancellation only if it was requested, so the completion handler skips
            // averaging.
            e.Cancel = this.bW_GetMeasValues.CancellationPending;
        }

        /// <summary>
        /// Shows one frame live on the UI thread: progress label and bar, the frame's series as
        /// series 0, and the Y scale. In light runs the Y maximum only grows during a run, to 110 %
        /// of the frame peak rounded, so a peak of 3200 gives 3520; a frame whose scaled peak
        /// rounds below 1 sets it to 1. Dark runs let the Y maximum float and put the minimum 10 %
        /// below the frame minimum, so 50 gives 45.
        /// </summary>
        private void bW_GetMeasValues_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {         
            int iCounter = e.ProgressPercentage;
            MeasumentData md = (MeasumentData)e.UserState;
            this.Cursor = Cursors.Default;
            // The shown count is one-based: frame number 0 reads [1/8].
            this.lbl_anzahl_importierte_messungen_progressbar.Text = "[" + (iCounter + 1).ToString() + "/" + this.progressBarSimple1.d_MAX.ToString() + "]";
            if (iCounter <= this.progressBarSimple1.d_MAX)
                this.progressBarSimple1.d_Value = iCounter;
            this.progressBarSimple1.Step();
            if (this.c_Live.Series.Count > 0)
                this.c_Live.Series[0] = md.s_MeasSeries;
            else
                this.c_Live.Series.Add(md.s_MeasSeries);
            if (!this.b_idDarkMeas)
            {
                if (Math.Round(md.d_Max * 1.1, 0) < 1.0)
                    this.c_Live.ChartAreas[0].AxisY.Maximum = 1.0;
                else if (this.c_Live.ChartAreas[0].AxisY.Maximum < Math.Round(md.d_Max * 1.1, 0))
                    this.c_Live.ChartAreas[0].AxisY.Maximum = Math.Round(md.d_Max * 1.1, 0);
            }
            else
            {
                this.c_Live.ChartAreas[0].AxisY.Maximum = double.NaN;
                this.c_Live.ChartAreas[0].AxisY.Minimum = md.d_Min - md.d_Min * 0.1;
            }
            this.c_Live.Update();
            // The import count minus the three dropped frames equals the averaged count.
            this.tA_ImportMeas.Text = this.tA_ImportMeas.Tag?.ToString() + (iCounter + 1) + " / " + (this._uvPadControll.i_ImportMeasCount - 3);
            this.tA_Modulation.Text = this.tA_Modulation.Tag?.ToString() + md.l_aussteuerungInProzent.ToString() + " %";

        }

        /// <summary>
        /// Builds the run result once the polling worker has finished, unless it was cancelled.
        /// Frames are averaged per pixel, and so are the dark frames, giving zeros when there are
        /// none. Light runs are dark-corrected and weighted according to mode, calibrated light
        /// runs get band sums, and dark runs keep the plain average. The spectrum is plotted as
        /// series 0, extremes and modulation are taken and the Y scale is set; after a dark run the
        /// frames and result become the dark reference. Any exception ends the handler without a
        /// message.
        /// </summary>
        private void bW_GetMeasurments_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Cancelled)
                return;
            try
            {
                this._measData_Calc = new MeasumentData();
                double[] AvgMeasValues = this.avg_imported_measurements(this._measData_UvPad);
                double[] AvgMeasValuesDark = this.avg_imported_measurements(this._measDataDark_UvPad);
                double[] spektrum = new double[AvgMeasValues.Length];
                // Updates aussterung_avg_measurements_counts, which stays as it was if the frame
                // count differs from the expected count.
                this.berechne_avg_aussteuerung_importierte_messungen(false);
                if (!this.b_idDarkMeas)
                {
                    if (this.rB_modeKalib.Checked)
                    {
                        // In calibrated mode, manual dark is subtracted with the offset correction
                        // first, then berechne_Spektrum applies the weighting. In raw mode,
                        // berechne_Spektrum subtracts the averaged dark itself.
                        double[] lightSpektrum = this.dunkel_korrektur(AvgMeasValues, AvgMeasValuesDark);
                        spektrum = this.berechne_Spektrum(lightSpektrum, AvgMeasValuesDark);
                    }
                    else
                        spektrum = this.berechne_Spektrum(AvgMeasValues, AvgMeasValuesDark);
                    if (this.rB_modeKalib.Checked && !this.b_idDarkMeas)
                        this.calculate_UV_ranges(spektrum);
                }
                else
                {
                    // A dark run keeps the plain averaged counts.
                    for (int index = 0; index < 512; ++index)
                        spektrum[index] = AvgMeasValues[index];
                }
                this.berechne_wellenlaenge();
                Series series = new Series();
                series.Name = "M";
                series.Color = Color.Blue;
                series.BorderWidth = 1;
                series.IsVisibleInLegend = true;
                series.IsXValueIndexed = false;
                series.XValueType = ChartValueType.Double;
                series.ChartType = SeriesChartType.FastLine;
                series.Tag = 0;

                // d_Min starts high so that the first point at or above 200 replaces it. Only
                // points with x ≥ 200 count for either extreme, which in raw mode means pixels 200
                // and up.
                this._measData_Calc.d_Min = 1000000000.0;
                for (int index = 0; index < spektrum.Length; ++index)
                    {
                        if (index < spektrum.Length)
                        {
                            series.Points.AddXY(this.wellenlaenge[index], spektrum[index]);
                            if (this._measData_Calc.d_Max < spektrum[index] && this.wellenlaenge[index] >= 200.0)
                                this._measData_Calc.d_Max = spektrum[index];
                            if (this._measData_Calc.d_Min > spektrum[index] && wellenlaenge[index] >= 200.0)
                                this._measData_Calc.d_Min = spektrum[index];
                        }
                    }
                    this._measData_Calc.s_MeasSeries = series;
                    if (this.c_Live.Series.Count == 0)
                        this.c_Live.Series.Add(this._measData_Calc.s_MeasSeries);
                    else
                        this.c_Live.Series[0] = this._measData_Calc.s_MeasSeries;
                    this._measData_Calc.s_MeasUnitIrradiance = this.rB_modeKalib.Checked ? "mW/cm2" : "counts";
                // In this form the band values are set only by calculate_UV_ranges.
                if (this._measData_Calc.d_values_MaxBes_MaxDosis != null)
                {
                    this.lbl_E_UVA.Text = this._measData_Calc.d_values_MaxBes_MaxDosis[0].ToString("F3") + " mW/cm²";
                    this.lbl_E_UVB.Text = this._measData_Calc.d_values_MaxBes_MaxDosis[1].ToString("F3") + " mW/cm²";
                    this.lbl_E_UVC.Text = this._measData_Calc.d_values_MaxBes_MaxDosis[2].ToString("F3") + " mW/cm²";
                    this.lbl_E_VIS.Text = this._measData_Calc.d_values_MaxBes_MaxDosis[3].ToString("F3") + " mW/cm²";
                    this.lbl_E_GES.Text = this._measData_Calc.d_values_MaxBes_Total.ToString("F3") + " mW/cm²";
                }
                this._measData_Calc.i_MesNumber = -1;
                this._measData_Calc.l_integrationszeit_t = this.i_TInt;
                this._measData_Calc.b_isRefMeas = false;
                this._measData_Calc.s_kommentarINmessung = this.textBox_kommentar.Text;
                this._measData_Calc.dt_TimeStamp = DateTime.Now;
                this._measData_Calc.wirkfunktionInMessung = "WF" + (this._uvPadControll.i_WF + 1) + ": " + this._padInfos.wirkfunktionALLE[this._uvPadControll.i_WF];
                    // The modulation reported for the run is the maximum over its frames, not the
                    // mean.
                    this._measData_Calc.l_aussteuerungInProzent = 0L;
                    for (int index = 0; index < this._measData_UvPad.Count; ++index)
                    {
                        if (this._measData_Calc.l_aussteuerungInProzent < this._measData_UvPad[index].l_aussteuerungInProzent)
                            this._measData_Calc.l_aussteuerungInProzent = this._measData_UvPad[index].l_aussteuerungInProzent;
                    }
                    this.tA_Modulation.Text = this.tA_Modulation.Tag?.ToString() + " max. " + this._measData_Calc.l_aussteuerungInProzent.ToString() + " %";
                    if (!this.b_idDarkMeas)
                    {
                        // Light result: Y runs from 0 to 110 % of the peak, rounded, with 1 used
                        // when that rounds to 0. A maximum modulation of 100 % or more raises a
                        // warning.
                        this.c_Live.ChartAreas[0].AxisY.Maximum = Math.Round(this._measData_Calc.d_Max * 1.1, 0);
                        if (this.c_Live.ChartAreas[0].AxisY.Maximum == 0.0)
                            this.c_Live.ChartAreas[0].AxisY.Maximum = 1.0;
                        this.c_Live.ChartAreas[0].AxisY.Minimum = 0.0;
                        if (this._measData_Calc.l_aussteuerungInProzent >= 100L)
                            this.ShowMessageBox(UVpadViewer2_0.LanguageR.AnnoText.e_LightMeasToHige, MessageBoxIcon.Hand);
                    }
                    else
                    {
                        // Dark result: the limits lie 10 % outside the extremes, rounded to five
                        // decimals. The run's frames replace the dark list, the result becomes
                        // _measDataDark_Calc, and a maximum modulation of 20 % or more raises a
                        // warning.
                        this.c_Live.ChartAreas[0].AxisY.Maximum = Math.Round(this._measData_Calc.d_Max * 1.1, 5);
                        this.c_Live.ChartAreas[0].AxisY.Minimum = Math.Round(this._measData_Calc.d_Min - this._measData_Calc.d_Min * 0.1, 5);
                        this._measDataDark_UvPad.Clear();
                        if (this._measData_Calc.l_aussteuerungInProzent >= 20L)
                            this.ShowMessageBox(UVpadViewer2_0.LanguageR.AnnoText.e_DarkTiHige, MessageBoxIcon.Hand);
                        foreach (MeasumentData measData in this._measData_UvPad)
                            this._measDataDark_UvPad.Add(measData);
                        this._measDataDark_Calc = this._measData_Calc;
                    }
                    this.c_Live.Update();
                    // The band labels are shown only in calibrated mode.
                    this.fLP_MeasResult.Visible = this.rB_modeKalib.Checked;
                    this.progressBarSimple1.Visible = false;
                    this.lbl_anzahl_importierte_messungen_progressbar.Visible = false;
            }
            catch
            {
            }
        }

        #endregion

        #region//----- Berechnung -----

        /// <summary>
        /// Combines the averaged light and dark counts into the plotted spectrum for the selected
        /// mode pair. Calibrated with manual dark multiplies each pixel by the device weighting,
        /// the dark having been removed in dunkel_korrektur. Calibrated with automatic dark and raw
        /// without dark pass the light values on, and raw with manual dark subtracts the dark.
        /// Other pairs, and a null weighting array, leave zeros.
        /// </summary>
        private double[] berechne_Spektrum(double[] light_data, double[] dark_data)
        {
            double[] data_processed = new double[512];
            if (this.rB_modeKalib.Checked && this.rB_dark_manuell.Checked)
            {
                long[] iWLValues = this._uvPadControll.l_Wirkfunktion;
                if (iWLValues != null)
                {
                    for (int i = 0; i < 512; ++i)
                        data_processed[i] = light_data[i] * (double)iWLValues[i];
                }
            }
            else
            {
                for (int i = 0; i < 512; ++i)
                {
                    if (this.rB_modeKalib.Checked && this.rB_dark_auto.Checked)
                        data_processed[i] = light_data[i];
                    else if (this.rB_modeRaw.Checked && this.rB_dark_manuell.Checked)
                        data_processed[i] = light_data[i] - dark_data[i];
                    else if (this.rB_modeRaw.Checked && this.rB_dark_ohne.Checked)
                        data_processed[i] = light_data[i];
                }
            }
            return data_processed;
        }

        /// <summary>
        /// Sums the spectrum into bands as a rectangle integral, value × Δλ per pixel, over
        /// half-open ranges: UVC (240, 280], UVB (280, 315], UVA (315, 400] and VIS (400, 480] nm.
        /// Pixels outside 240..480 count for nothing, and the total is the sum of the four bands.
        /// Example: a value of 0.02 at 300 nm with Δλ 0.5 adds 0.01 to UVB. The results are stored
        /// as UVA, UVB, UVC, VIS, the order in which the labels and export read them.
        /// </summary>
        private void calculate_UV_ranges(double[] spektrum)
        {
            this.berechne_wellenlaenge();
            double total = 0.0, E_vis = 0.0, E_uva = 0.0, E_uvb = 0.0, E_uvc = 0.0;

            for (int index = 0; index < 512; ++index)
            {
                if ((double)wellenlaenge[index] > 240.0 && (double)wellenlaenge[index] <= 280.0)
                {
                    E_uvc = E_uvc + spektrum[index] * Convert.ToDouble(deltaLambda_importiert);
                }
                else if ((double)wellenlaenge[index] > 280.0 && (double)wellenlaenge[index] <= 315.0)
                {
                    E_uvb = E_uvb + spektrum[index] * Convert.ToDouble(deltaLambda_importiert);
                }
                else if ((double)wellenlaenge[index] > 315.0 && (double)wellenlaenge[index] <= 400.0)
                {
                    E_uva = E_uva + spektrum[index] * Convert.ToDouble(deltaLambda_importiert);
                }
                else if ((double)wellenlaenge[index] > 400.0 && (double)wellenlaenge[index] <= 480.0)
                {
                    E_vis = E_vis + spektrum[index] * Convert.ToDouble(deltaLambda_importiert);
                }
            }
            total = E_uvc + E_uvb + E_uva + E_vis;
            this._measData_Calc.d_values_MaxBes_MaxDosis = new double[4];
            this._measData_Calc.d_values_MaxBes_MaxDosis[0] = E_uva;
            this._measData_Calc.d_values_MaxBes_MaxDosis[1] = E_uvb;
            this._measData_Calc.d_values_MaxBes_MaxDosis[2] = E_uvc;
            this._measData_Calc.d_values_MaxBes_MaxDosis[3] = E_vis;
            this._measData_Calc.d_values_MaxBes_Total = total;
        }

        /// <summary>
        /// Mean modulation in percent over the expected number of frames, using integer division: 8
        /// frames summing to 77 give 9. If the list holds a different number of frames, it returns
        /// 0 and leaves the field unchanged.
        /// </summary>
        private int berechne_avg_aussteuerung_importierte_messungen(bool dunkelmessungen)
        {
            if (dunkelmessungen)
            {
                if (this._measDataDark_UvPad.Count != this.i_anzahl_importierteMessungen)
                    return 0;
                this.aussterung_avg_measurements_counts = 0;
                for (int index = 0; index < this.i_anzahl_importierteMessungen; ++index)
                    this.aussterung_avg_measurements_counts += Convert.ToInt32(this._measDataDark_UvPad[index].l_aussteuerungInProzent);
                this.aussterung_avg_measurements_counts /= this.i_anzahl_importierteMessungen;
            }
            else
            {
                if (this._measData_UvPad.Count != this.i_anzahl_importierteMessungen)
                    return 0;
                this.aussterung_avg_measurements_counts = 0;
                for (int index = 0; index < this.i_anzahl_importierteMessungen; ++index)
                    this.aussterung_avg_measurements_counts += Convert.ToInt32(this._measData_UvPad[index].l_aussteuerungInProzent);
                this.aussterung_avg_measurements_counts /= this.i_anzahl_importierteMessungen;
            }
            return this.aussterung_avg_measurements_counts;
        }

        /// <summary>
        /// Subtracts the manual dark and the offset addCounts / TInt · K from every pixel except
        /// pixel 0, which is set to 0. A negative pixel is not kept: the next pixel is recomputed
        /// as its light minus dark plus that negative value, without the offset, and the negative
        /// pixel becomes 0. Example with offset 0.5: pixel 1 gives 9 - 9.2 - 0.5 = -0.7, so pixel 2
        /// with light 10 and dark 9 becomes 1 - 0.7 = 0.3 and pixel 1 becomes 0. A negative last
        /// pixel is clipped to 0. Without manual dark the light array itself is returned.
        /// </summary>
        public double[] dunkel_korrektur(double[] light_avg_messwerte, double[] dark_avg_messwerte)
        {
            double[] corrected = new double[512];
            if (this.rB_dark_manuell.Checked)
            {
                corrected[0] = 0.0;
                for (int index = 1; index < 512; ++index)
                {
                    corrected[index] = light_avg_messwerte[index] - dark_avg_messwerte[index] - (double)Convert.ToInt32(this.addCounts_ausUVpad) / (double)Convert.ToInt32(this.i_TInt) * this.d_Kfactor;
                    if (corrected[index - 1] < 0.0)
                    {
                        corrected[index] = light_avg_messwerte[index] - dark_avg_messwerte[index] + corrected[index - 1];
                        corrected[index - 1] = 0.0;
                    }
                }
                if (corrected[511] < 0.0)
                    corrected[511] = 0.0;
                return corrected;
            }
            return light_avg_messwerte;
        }
        /// <summary>
        /// Averages the frames pixel by pixel over the first 512 points of each series, and an
        /// empty list gives all zeros. Example: values 10, 12 and 14 at one pixel give 12.
        /// </summary>
        private double[] avg_imported_measurements(List<MeasumentData> lmd)
        {
            double[] avgCounts = new double[512];
            for (int pixel = 0; pixel < 512; ++pixel)
            {
                for (int frame = 0; frame < lmd.Count; ++frame)
                    avgCounts[pixel] += lmd[frame].s_MeasSeries.Points[pixel].YValues[0];
                if (lmd.Count > 0)
                    avgCounts[pixel] = avgCounts[pixel] / lmd.Count;
                else
                    avgCounts[pixel] = 0.0;
            }
            return avgCounts;
        }

        #endregion


        #region//----- RadioButten änderung -----

        /// <summary>
        /// Shared reaction to any setting change: placeholders, export locked, series removed,
        /// cursor hidden. The frame lists stay, so a kept dark run survives.
        /// </summary>
        private void ClearMeasurments()
        {
            this.CleasAnnoInfos();
            this.set_buttonStates("export_sperren");
            this.c_Live.Series.Clear();
            this.HideCurser();
        }

        /// <summary>
        /// Makes the list behave as a single choice, so the selected item becomes the only checked
        /// one. With no selection, item 0 is selected first, which raises this handler again.
        /// </summary>
        private void checkedListBox_WFs_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.cLB_WFs.SelectedIndex < 0)
                this.cLB_WFs.SetSelected(0, true);
            for (int index = 0; index < this.cLB_WFs.Items.Count; ++index)
            {
                if (index == this.cLB_WFs.SelectedIndex)
                    this.cLB_WFs.SetItemChecked(index, true);
                else
                    this.cLB_WFs.SetItemChecked(index, false);
            }
            this.ClearMeasurments();
        }

        /// <summary>
        /// Keeps the dark options consistent with the mode: automatic dark only in calibrated mode,
        /// no dark only in raw mode. Switching to raw moves automatic dark to manual, and switching
        /// to calibrated moves no dark to automatic. The weighting list is hidden and locked in raw
        /// mode, and in calibration mode the reference lines follow raw mode. The handler runs for
        /// both check and uncheck.
        /// </summary>
        private void rB_modeRaw_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rB_dark_ohne.Checked)
                this.rB_dark_auto.Checked = !this.rB_modeRaw.Checked;
            if (Settings.Default.b_IsKalibMode)
            {
                this.lA_Line125.Visible = this.rB_modeRaw.Checked;
                this.lA_Line120.Visible = this.rB_modeRaw.Checked;
                this.lA_Line200.Visible = this.rB_modeRaw.Checked;
            }
            this.rB_dark_auto.Enabled = !this.rB_modeRaw.Checked;
            this.cLB_WFs.Visible = !this.rB_modeRaw.Checked;
            this.gB_WF.Enabled = !this.rB_modeRaw.Checked;
            this.rB_dark_ohne.Enabled = this.rB_modeRaw.Checked;
            if (this.rB_dark_auto.Checked)
                this.rB_dark_manuell.Checked = this.rB_modeRaw.Checked;
            this.setChart();
            this.ClearMeasurments();
        }

        /// <summary>
        /// While manual dark is checked only the dark start is enabled; otherwise only the light
        /// start is.
        /// </summary>
        private void rB_dark_manuell_CheckedChanged(object sender, EventArgs e)
        {
            this.btn_start_dark_messungen.Enabled = this.rB_dark_manuell.Checked;
            this.btn_start_light_messungen.Enabled = !this.rB_dark_manuell.Checked;
            this.ClearMeasurments();
        }

        /// <summary>
        /// Looks up the message text and splits it at a tab into text and caption. With both parts
        /// it shows an OK box with caption and icon; otherwise it shows the passed text without
        /// caption or icon.
        /// </summary>
        private DialogResult ShowMessageBox(string mText, MessageBoxIcon messageBoxIcon)
        {
            DialogResult dr;
            string[] sMessage = SGlobals.getMBString(mText, null).Split('\t');
            if (sMessage.Length >= 2)
            {
                dr = MessageBox.Show(sMessage[0], sMessage[1], MessageBoxButtons.OK, messageBoxIcon);
            }
            else
            {
                dr = MessageBox.Show(mText);
                return dr;
            }
            return dr;
        }

        /// <summary>
        /// Clicking calibrated mode resets the axes and clears the result;
        /// rB_modeRaw_CheckedChanged also runs when raw gets unchecked.
        /// </summary>
        private void rB_modeKalib_Click(object sender, EventArgs e)
        {
            this.setChart();
            this.ClearMeasurments();
        }
        #endregion

        #region //----- LineSeparatre ----

        /// <summary>
        /// Draws a grey line across the middle of the picture box as a separator between results.
        /// </summary>
        private void pB_Line_Paint(object sender, PaintEventArgs e)
        {
            using (Pen pen = new Pen(Color.Gray))
                e.Graphics.DrawLine(pen, 0, pB_Line.Height / 2, pB_Line.Width, pB_Line.Height / 2);
        }

        #endregion

        #region//----- RawModeKalAnnzeige Funktionen -----
        /// <summary>
        /// Gain and dark option changes clear the result. It runs for both the button being
        /// unchecked and the one being checked, so one change clears twice.
        /// </summary>
        private void rB_CheckedChanged(object sender, EventArgs e)
        {
            this.ClearMeasurments();    
        }

        /// <summary>
        /// A new frame count clears the shown result.
        /// </summary>
        private void nUD_Average_ValueChanged(object sender, EventArgs e)
        {
            this.ClearMeasurments();
        }

        /// <summary>
        /// Saves the last run for calibration as a CSV in the chosen folder, with a suffix per
        /// button: _hell, _dunkel, _LC5_&lt;percent&gt;Prozent, otherwise _HgND. Any setting other
        /// than high gain, at least 3 frames, no dark and raw mode has to be confirmed first. Each
        /// of the 512 rows holds the pixel, the mean of the last three frames and those three
        /// frames oldest first; with 8 frames those are frames 5, 6 and 7. Any failure shows an
        /// error naming the file.
        /// </summary>
        private void btn_RAW_export_Click(object sender, EventArgs e)
        {
            double dcsum = 0;
            int dccnt =0;
            string dc;
            string sFilename = string.Empty;
            if (this.i_Gain != 1 || this.i_anzahl_importierteMessungen < 3 || !this.rB_dark_ohne.Checked || !this.rB_modeRaw.Checked)
            {
                if (MessageBox.Show("Die aktuelle Messeinstellung stimmt nicht für eine Kalibrierung!\nDennoch abspeichern?", "Hinweis", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    return;
            }
            
            try
            {
                string sAnhangName = "";
                if (sender ==b_SaveHell)
                {
                    sAnhangName = "_hell";
                }else if (sender == b_SaveDunkel)
                {
                    sAnhangName = "_dunkel";
                }
                else if (sender == b_LC5)
                {
                    if (tB_Prozent.Text == "")
                    {
                        MessageBox.Show("Prozentzahl des LC5 eingeben!.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    sAnhangName = "_LC5_" + tB_Prozent.Text+ "Prozent";
                }
                else
                {
                    sAnhangName = "_HgND";
                }
                // A numeric module number below 1000 gets the prefix M and larger ones get SN;
                // other text is used as typed. At 100 ms a bright save for 42 gives
                // M42_t100_hell.csv, and 1234 gives SN1234_t100_hell.csv.
                int modelNr = 0;

                if (int.TryParse(tB_Modul.Text, out modelNr))
                {
                    if (modelNr < 1000)
                    {
                        sFilename = tB_Path.Text + Path.DirectorySeparatorChar + "M" + tB_Modul.Text + "_t" + this.i_TInt.ToString() + sAnhangName + ".csv";
                    }
                    else
                    {
                        sFilename = tB_Path.Text + Path.DirectorySeparatorChar + "SN" + tB_Modul.Text + "_t" + this.i_TInt.ToString() + sAnhangName + ".csv";
                    }
                }
                else
                {
                    sFilename = tB_Path.Text + Path.DirectorySeparatorChar + tB_Modul.Text + "_t" + this.i_TInt.ToString() + sAnhangName + ".csv";
                }
                if (File.Exists(sFilename) && MessageBox.Show("Ein Export-file mit diesem Namen existiert bereits.\n\nFortfahren und überschreiben?", "Hinweis", MessageBoxButtons.YesNo,  MessageBoxIcon.Question) == DialogResult.No)
                    return; 
                using (StreamWriter streamWriter = new StreamWriter(sFilename))
                {
                    streamWriter.WriteLine("Export RAW-Modus:;");
                    streamWriter.WriteLine("ADC Einstellung:;226");
                    streamWriter.WriteLine("Integrationszeit:;" + this.i_TInt.ToString());
                    // Gain code 50 stands for high gain and 51 for low gain.
                    streamWriter.WriteLine("Verstaerkung:;" + (this.i_Gain == 1 ? "50" : "51"));
                    streamWriter.WriteLine("Anzahl eingelesene Messungen:;" + this.i_anzahl_importierteMessungen.ToString());
                    streamWriter.WriteLine("Pixel;Counts gemittelt;Counts #1;Counts #2;Counts #3");
                    for (int i = 0; i < 512; ++i)
                    {
                        streamWriter.Write(i.ToString()+";");
                        dc = string.Empty;
                        dcsum = 0;
                        dccnt = 0;
                        // Walks back from the last frame over at most three frames and stops below
                        // index 0, so fewer frames give a mean over those present.
                        for (int index = this.i_anzahl_importierteMessungen - 1; index > this.i_anzahl_importierteMessungen - 4; --index)
                        {
                            if (index < 0)
                                break;
                            dcsum += this._measData_UvPad[index].s_MeasSeries.Points[i].YValues[0];
                            dccnt++;
                        }
                        dc = (dcsum / dccnt).ToString() + ";";

                        if (this._measData_UvPad.Count > 2)
                            dc += this._measData_UvPad[this.i_anzahl_importierteMessungen - 3].s_MeasSeries.Points[i].YValues[0].ToString() + ";";
                        if (this._measData_UvPad.Count > 1)
                            dc += this._measData_UvPad[this.i_anzahl_importierteMessungen - 2].s_MeasSeries.Points[i].YValues[0].ToString() + ";";
                        if (this._measData_UvPad.Count > 0)
                            dc += this._measData_UvPad[this.i_anzahl_importierteMessungen - 1].s_MeasSeries.Points[i].YValues[0].ToString() + ";";
                        streamWriter.Write(dc);
                        streamWriter.Write(Environment.NewLine);
                    }
                    streamWriter.Flush();
                    streamWriter.Close();
                    this._statusStrip.SetEventText(false, sFilename + " gespeichert!");
                }
          
            }
            catch
            {
                MessageBox.Show(sFilename + " speichern war nicht möglich!", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        /// <summary>
        /// Lets the user pick the folder that the calibration exports go to.
        /// </summary>
        private void b_SaveFolder_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog folderDlg = new FolderBrowserDialog();

            if (folderDlg.ShowDialog() == DialogResult.OK)
            {
                tB_Path.Text = folderDlg.SelectedPath;
            }
        }

        #region //----- Mouse KOntroll -----
        /// <summary>
        /// Hides the readout and moves the cursor to -1, outside every X range that setChart sets
        /// (raw from 0, calibrated and dark from 200).
        /// </summary>
        void HideCurser()
        {
            tA_MaxValue.Text = tA_MaxValue.Tag?.ToString() + "[]";
            tA_MaxValue.Visible = false;
            c_Live.ChartAreas[0].CursorX.Position = -1;
        }
        /// <summary>
        /// Places the cursor at the mouse and shows the nearest point's values. The index assumes
        /// evenly spaced x values: calibrated with x0 200 and step 0.5, x 250.3 gives 50.3 / 0.5 =
        /// 100.6, rounded to 101; in raw mode x 37.4 gives 37. Positions outside the chart width or
        /// past the series hide the readout.
        /// </summary>
        void CurserMove(Point mousePoint, int ex)
        {
            if (ex >= 0 && ex < this.c_Live.Width)
            {
                c_Live.ChartAreas[0].CursorX.SetCursorPixelPosition(mousePoint, true);
                // The point index is the pixel whose wavelength (pixel index in raw mode) lies
                // nearest to the axis value.
                double x = c_Live.ChartAreas[0].AxisX.PixelPositionToValue(ex);
                int i = (int)Math.Round((x - this.wellenlaenge[0]) / (this.wellenlaenge[1] - this.wellenlaenge[0]));
                if (this.c_Live.Series.Count > 0 && i >= 0 && i < this.c_Live.Series[0].Points.Count)
                {
                    DataPoint dp = this.c_Live.Series[0].Points[i];
                    if (dp != null)
                    {
                        tA_MaxValue.Text = tA_MaxValue.Tag?.ToString() + "xy[" + Math.Round(x, 0) + " / " + Math.Round(dp.YValues[0], 1) + "]";
                    }
                    else
                    {
                        tA_MaxValue.Text = tA_MaxValue.Tag?.ToString() + "x[" + Math.Round(x, 0) + "]";
                    }
                    tA_MaxValue.Visible = true;
                }
                else
                {
                    HideCurser();
                }
            }
            else
            {
                HideCurser();
            }
        }
        /// <summary>
        /// Tracks only while a button is held, a flag set by MouseDown and cleared by MouseUp or
        /// MouseLeave.
        /// </summary>
        private void c_Live_MouseMove(object sender, MouseEventArgs e)
        {
            if(b_MouseDown)
            CurserMove(new Point(e.X,e.Y),e.X);
        }

        /// <summary>
        /// A single click places the cursor without a drag.
        /// </summary>
        private void c_Live_MouseClick(object sender, MouseEventArgs e)
        {          
                CurserMove(new Point(e.X, e.Y), e.X);
        }

        private void c_Live_MouseDown(object sender, MouseEventArgs e)
        {
            b_MouseDown = true;
        }

        private void c_Live_MouseUp(object sender, MouseEventArgs e)
        {
            b_MouseDown = false;
        }

        /// <summary>
        /// Leaving the chart ends a drag, so returning without a button held does not keep
        /// tracking.
        /// </summary>
        private void c_Live_MouseLeave(object sender, EventArgs e)
        {
            b_MouseDown = false;
        }
        #endregion


    }
}
