/*
 * Tests the main window by calling Form1's private event handlers directly and reading its private
 * controls and lists through Priv, with the helpers below fetching the grid, status strip, lists,
 * display and charts. Fresh.Connected(n, f => ...) hands each test a connected window whose grid
 * holds n device rows. Fresh.WaitIdle is called after handlers whose results show up later, such
 * as reconnecting, reloading or deleting. AutoDialogs receives the answers to the dialogs in
 * order, either values or actions on the opened form, and collects the message box texts in Seen.
 */
namespace UVpadViewer2_0.Tests
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;
    using System.Windows.Forms.DataVisualization.Charting;
    using UVpadViewer2_0.LanguageR;
    using Xunit;

    /// <summary>
    /// The main window's jobs, run through Form1's own handlers against the device stand-in.
    /// </summary>
    public class Form1Tests
    {
        /// <summary>
        /// Shared empty argument for the handlers called below.
        /// </summary>
        private static readonly EventArgs None = EventArgs.Empty;

        /// <summary>
        /// Cuts a getMBString result at its first tab, leaving the text that Seen records; for
        /// "A\tB" it returns "A", and a result without a tab comes back whole.
        /// </summary>
        internal static string Box(string text)
        {
            return SGlobals.getMBString(text, null).Split('\t')[0];
        }

        /// <summary>
        /// Members are looked up by their name strings here and below, so renaming a field in Form1
        /// breaks these tests only when they run.
        /// </summary>
        internal static DataGridView Grid(Form1 f)
        {
            return Priv.Get<DataGridView>(f, "dGV_MeasSelection");
        }

        internal static UVpadViewer2_0.StatusStrip Strip(Form1 f)
        {
            return Priv.Get<UVpadViewer2_0.StatusStrip>(f, "_BottomStatusStrip");
        }

        internal static MeasumentDataLists Lists(Form1 f)
        {
            return Priv.Get<MeasumentDataLists>(f, "_dataLists");
        }

        [Fact]
        public void ConnectAndDisconnect()
        {
            Fresh.Connected(2, f =>
            {
                Assert.Equal("UVpad [1234]", Strip(f).tSSL_NameandNumber.Text);
                Assert.Equal(Color.LightGreen, Strip(f).tSSL_NameandNumber.BackColor);
                Assert.EndsWith(" - FW: 2.0.0", f.Text);
                Assert.Equal(GUITexte.s_Disconect, Priv.Get<ToolStripMenuItem>(f, "tSMI_Dis_Connect").Text);
                Assert.Equal(2, Grid(f).Rows.Count);
                // A row is marked before disconnecting so the side panel has a measurement to
                // clear.
                Click(f, "Export_Marker", 0);

                // The same handler toggles: this call disconnects and the next one reconnects.
                Priv.Call(f, "tSMI_Dis_Connect_Click", null, None);
                Assert.Equal(0, Grid(f).Rows.Count);
                // The side panel shows no measurement any more.
                Assert.Empty(Display(f).cB_MeasSelectInfo.Items);
                Assert.Empty(Display(f).cB_MeasSelectTime.Items);
                Assert.All(Display(f).irradMenu.dGV_DoseMax.Rows.Cast<DataGridViewRow>(), r => Assert.Equal("-", r.Cells[0].Value));
                Assert.Equal(GUITexte.s_NoDevice, Strip(f).tSSL_NameandNumber.Text);
                Assert.Equal(Color.LightPink, Strip(f).tSSL_NameandNumber.BackColor);
                Assert.False(Priv.Get<ToolStripMenuItem>(f, "tSMI_Delete").Enabled);

                Priv.Call(f, "tSMI_Dis_Connect_Click", null, None);
                // Reconnecting fills the rows later, so the window has to go idle before they are
                // counted.
                Fresh.WaitIdle(f);
                Assert.Equal(2, Grid(f).Rows.Count);
                Assert.Equal(GUITexte.s_Disconect, Priv.Get<ToolStripMenuItem>(f, "tSMI_Dis_Connect").Text);
            });
        }

        [Fact]
        public void DownloadFillsTheGridWithValuesMarksAndTooltips()
        {
            Fresh.Connected(3, f =>
            {
                DataGridView g = Grid(f);
                Assert.Equal(3, g.Rows.Count);
                Assert.Equal(3, Lists(f).mD_UvPad.Count);
                for (int i = 0; i < 3; i++)
                {
                    DataGridViewRow r = g.Rows[i];
                    MeasumentData md = (MeasumentData)r.Tag;
                    // Header numbers start at 1 for row 0.
                    Assert.Equal((i + 1).ToString(), r.HeaderCell.Value);
                    Assert.Equal(md.d_values_MaxBes_MaxDosis[1].ToString(), r.Cells["dGVTB_UVA_BesSt"].Value);
                    Assert.Equal(md.d_values_MaxBes_MaxDosis[0].ToString(), r.Cells["dGVTB_VIS_GesBesSt"].Value);
                    Assert.Equal(md.d_values_MaxBes_MaxDosis[7].ToString(), r.Cells["dGVTB_UVC_GesDo"].Value);
                    Assert.Contains("(✓)", (string)r.Cells["dGVTB_Aussteuerung"].Value);
                    Assert.Equal(GUITexte.tt_MeasOK, r.Cells["dGVTB_Aussteuerung"].ToolTipText);
                    Assert.Equal(GUITexte.tt_SensFixHigh, r.Cells["dGVTB_Integrationszeit"].ToolTipText);
                    Assert.Equal("Tmax: " + md.t_zeitverlauf_Emax + " s", r.Cells["dGVTB_Messung"].ToolTipText);
                    // Marker colours are taken from SGlobals.SumColor by row position.
                    Assert.Equal(SGlobals.SumColor[i], r.Cells["Export_Marker"].Style.BackColor);
                }
                Assert.Equal(GUITexte.s_Irradiation + " [mW/cm²]", Priv.Get<Label>(f, "l_blBesStaerke").Text);
                Assert.Equal(GUITexte.s_IrradDose + " [mJ/cm²]", Priv.Get<Label>(f, "l_blBesDosis").Text);
                Assert.False(Priv.Get<Panel>(f, "p_NoMeas").Visible);

                // The transfer's end event may come before the counted measurements are fetched;
                // they are still fetched and shown.
                Lists(f).mD_UvPad.Clear();
                g.Rows.Clear();
                Priv.Get<BackgroundWorker>(f, "bW_GetMeasValues").RunWorkerAsync();
                // EndNewMesData is called right after starting the worker, before it can have
                // fetched anything, giving the order the comment above describes.
                Priv.Call(f, "EndNewMesData");
                Fresh.WaitIdle(f);
                Assert.Equal(3, g.Rows.Count);
                Assert.Equal(3, Lists(f).mD_UvPad.Count);
            });
        }

        [Fact]
        public void EmptyDeviceShowsTheNoMeasurementsPanel()
        {
            // Zero stored measurements leave the grid empty and show p_NoMeas.
            Fresh.Connected(0, f =>
            {
                Assert.Equal(0, Grid(f).Rows.Count);
                Assert.True(Priv.Get<Panel>(f, "p_NoMeas").Visible);
            });
        }

        [Fact]
        public void ReloadReadsTheDeviceAgain()
        {
            Fresh.Connected(2, f =>
            {
                // A reference is added first so the reload can be shown to drop it; afterwards
                // only the two device rows remain.
                Lists(f).mD_RefMeas.Add(Lists(f).mD_UvPad[0]);
                Priv.Call(f, "tSMI_NewLode_Click", null, None);
                Fresh.WaitIdle(f);
                Assert.Equal(2, Grid(f).Rows.Count);
                Assert.Equal(2, Lists(f).mD_UvPad.Count);
                Assert.Empty(Lists(f).mD_RefMeas);
            });
        }

        /// <summary>
        /// Before anything was exported a first question warns of that; either question can
        /// cancel. After the delete the grid and the device are empty.
        /// </summary>
        [Theory]
        [InlineData(false, true)]
        [InlineData(true, true)]
        [InlineData(false, false)]
        public void DeleteMemoryAsksThenEmptiesTheDevice(bool exported, bool confirm)
        {
            Fresh.Connected(2, f =>
            {
                // b_ExportDone is set through reflection on the non-public instance field; it
                // decides which question comes first.
                typeof(Form1).GetField("b_ExportDone", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(f, exported);
                DialogResult answer = confirm ? DialogResult.OK : DialogResult.Cancel;
                // Both questions get the same answer, so a cancel stops at the first box.
                using (AutoDialogs boxes = new AutoDialogs(answer, answer))
                {
                    Priv.Call(f, "tSMI_Delete_Click", null, None);
                    Fresh.WaitIdle(f);
                    Assert.Equal(Box(exported ? AnnoText.s_AttentionMeasDelete : AnnoText.e_NoExportForDelete), boxes.Seen[0]);
                    // Confirmed after an export gives 2 boxes, confirmed without one gives 3
                    // because the export warning comes first, and a cancel stops after 1; when
                    // confirmed, s_DeleteMemory is the last box.
                    Assert.Equal(confirm ? (exported ? 2 : 3) : 1, boxes.Seen.Count);
                    if (confirm)
                        Assert.Equal(Box(AnnoText.s_DeleteMemory), boxes.Seen.Last());
                }
                Assert.Equal(confirm ? 0 : 2, Grid(f).Rows.Count);
                UVPadControll pad = Priv.Get<UVPadControll>(f, "_uVPadControll");
                // Reading the count from the device again shows that its memory was cleared, not
                // only the grid.
                pad.StartGetMesurment();
                Assert.Equal(confirm ? 0 : 2, pad.NumberOfMeas);
            });
        }

        [Fact]
        public void InfoShowsTheDeviceOrOnlyTheSoftware()
        {
            Fresh.Connected(3, f =>
            {
                // s_Info holds labels separated by ';'; with a device the text contains labels[7],
                // without one it has labels[3] but not labels[0].
                string[] labels = GUITexte.s_Info.Split(';');
                using (AutoDialogs boxes = new AutoDialogs())
                {
                    Priv.Call(f, "tSMI_Info_Click", null, None);
                    string text = boxes.Seen.Single();
                    foreach (string part in new[] { "UVpad", "1234", "2.0.0", "2.0.0.0", "3/50", "Erythem", labels[7] })
                        Assert.Contains(part, text);
                    Assert.Contains(new DateTime(2024, 3, 15).ToString("d"), text);
                }
                // After disconnecting, the info shows no serial number and no device labels.
                Priv.Call(f, "tSMI_Dis_Connect_Click", null, None);
                using (AutoDialogs boxes = new AutoDialogs())
                {
                    Priv.Call(f, "tSMI_Info_Click", null, None);
                    string text = boxes.Seen.Single();
                    Assert.Contains(labels[3], text);
                    Assert.DoesNotContain("1234", text);
                    Assert.DoesNotContain(labels[0], text);
                }
            });
        }

        internal static void Click(Form1 f, string column, int row, bool twice = false)
        {
            // The column is found by its name, and the cell event gets that column's index with
            // the row.
            DataGridViewCellEventArgs e = new DataGridViewCellEventArgs(Grid(f).Columns[column].Index, row);
            // twice chooses the double-click handler instead of the single-click one; both get the
            // grid as sender.
            Priv.Call(f, twice ? "dGV_MeasSelection_CellDoubleClick" : "dGV_MeasSelection_CellClick", Grid(f), e);
        }

        internal static Chart[] Charts(Form1 f)
        {
            // charts[0] holds the spectra and charts[1] the time courses, as the tests below use
            // them.
            return Priv.Get<Chart[]>(Display(f), "charts");
        }

        internal static MeasumentDisplay Display(Form1 f)
        {
            return Priv.Get<MeasumentDisplay>(f, "_measumentDisplayAkt");
        }

        [Fact]
        public void MarkedRowsAreDrawn()
        {
            Fresh.Connected(3, f =>
            {
                MeasumentData[] md = Lists(f).mD_UvPad.ToArray();
                Click(f, "Export_Marker", 0);
                // One measurement: the total course with the four band courses.
                Assert.Equal(new[] { 1, 5, 1, 1 }, Charts(f).Select(c => c.Series.Count));
                Assert.Same(md[0].s_MeasSeries, Charts(f)[0].Series[0]);
                Assert.Same(md[0], Display(f).md_ForSingleMeas);
                Assert.Contains("[mW/cm²/nm]", Charts(f)[0].ChartAreas[0].AxisY.Title);
                // A second marked row switches to the multi-measurement mode with one series per
                // marked measurement in every chart.
                Click(f, "Export_Marker", 1);
                Assert.Equal(new[] { 2, 2, 2, 2 }, Charts(f).Select(c => c.Series.Count));
                Assert.True(Display(f).b_ModeMultieMeas);
                // Double-clicking row 2 leaves only that measurement drawn.
                Click(f, "Export_Marker", 2, twice: true);
                Assert.Same(md[2].s_MeasSeries, Charts(f)[0].Series.Single());
                Priv.Call(f, "selectAllToolStripMenuItem_Click", null, None);
                Assert.Equal(3, Charts(f)[0].Series.Count);
                // Marker cells hold boxed bools, so true is compared as an object.
                Assert.All(Grid(f).Rows.Cast<DataGridViewRow>(), r => Assert.Equal(true, r.Cells["Export_Marker"].Value));
                Priv.Call(f, "deselectAlloolStripMenuItem_Click", null, None);
                Assert.All(Charts(f), c => Assert.Empty(c.Series));
                Assert.All(Grid(f).Rows.Cast<DataGridViewRow>(), r => Assert.Equal(false, r.Cells["Export_Marker"].Value));
                // Marked measurements with different units show unknown units.
                md[1].s_MeasUnitIrradiance = "[W/m²]";
                Priv.Call(f, "selectAllToolStripMenuItem_Click", null, None);
                Assert.Contains("[???]", Charts(f)[1].ChartAreas[0].AxisY.Title);
            });
        }

        [Fact]
        public void ChartPanelShowsRangeAndEmaxAndDose()
        {
            Fresh.Connected(2, f =>
            {
                MeasumentData[] md = Lists(f).mD_UvPad.ToArray();
                IrradMenu menu = Display(f).irradMenu;
                Click(f, "Export_Marker", 0);
                // Index 1 of cB_SpectralCurve draws s_IrradProfileSeries[1] in the time chart.
                menu.cB_SpectralCurve.SelectedIndex = 1;
                Assert.Same(md[0].s_IrradProfileSeries[1], Charts(f)[1].Series.Single());
                // Emax and dose of UVA, from the course, match the values the device stored.
                Assert.Equal(md[0].d_values_MaxBes_MaxDosis[1], double.Parse((string)menu.dGV_DoseMax.Rows[1].Cells[0].Value), 1);
                Assert.Equal(md[0].d_values_MaxBes_MaxDosis[5], double.Parse((string)menu.dGV_DoseMax.Rows[1].Cells[1].Value), 0);
                Assert.Equal(md[0].d_values_MaxDosis_Total, double.Parse((string)menu.dGV_DoseMax.Rows[0].Cells[1].Value), 0);
                // With two marked, the Info list chooses the measurement.
                Click(f, "Export_Marker", 1);
                Display(f).cB_MeasSelectInfo.SelectedIndex = 1;
                Assert.Equal(md[1].d_values_MaxBes_MaxDosis[5], double.Parse((string)menu.dGV_DoseMax.Rows[1].Cells[1].Value), 0);
            });
        }

        [Fact]
        public void TimeSynchronisationShiftsTheCourses()
        {
            Fresh.Connected(2, f =>
            {
                MeasumentData[] md = Lists(f).mD_UvPad.ToArray();
                IrradMenu menu = Display(f).irradMenu;
                Priv.Call(f, "selectAllToolStripMenuItem_Click", null, None);
                menu.cB_MeasSelect.SelectedIndex = 1;
                // Measurement 1 is chosen and shifted by 2.5: its first time point moves from 0 to
                // 2.5 while measurement 0 stays at 0.
                menu.nUD_Offset.Value = 2.5m;
                Assert.Equal(2.5, md[1].s_IrradProfileSeries[0].Points[0].XValue);
                Assert.Equal(0.0, md[0].s_IrradProfileSeries[0].Points[0].XValue);
                // b_MaxTogether_Click moves the chosen course so both maxima fall on the same X
                // value, within 6 decimal places.
                Priv.Call(Display(f), "b_MaxTogether_Click", null, None);
                Assert.Equal(md[0].s_IrradProfileSeries[0].Points.FindMaxByValue("Y").XValue, md[1].s_IrradProfileSeries[0].Points.FindMaxByValue("Y").XValue, 6);
                // Resetting puts the first point back at 0 and the offset box to 0.
                Priv.Call(Display(f), "b_ResetOffset_Click", null, None);
                Assert.Equal(0.0, md[1].s_IrradProfileSeries[0].Points[0].XValue);
                Assert.Equal(0m, menu.nUD_Offset.Value);
            });
        }

        /// <summary>
        /// The time course's X limits: a number sets the limit, and wrong entries are reported in
        /// the status strip and undone.
        /// </summary>
        [Theory]
        [InlineData("10", "Auto", null)]
        [InlineData("abc", "Auto", "e_noValidEntry")]
        [InlineData("10", "5", "s_AxisMaxError")]
        [InlineData("100000", "Auto", "s_RangeExceeded")]
        public void AxisLimitsOfTheTimeCourse(string min, string max, string error)
        {
            // Cases: 10 with Auto sets the minimum to 10 without a message; abc is rejected and
            // the minimum stays 0; a maximum of 5 below the minimum of 10 is rejected while 10
            // stays; 100000 is out of range and the minimum stays 0. In every case the max box
            // ends up showing Auto.
            Fresh.Connected(1, f =>
            {
                Click(f, "Export_Marker", 0);
                IrradMenu menu = Display(f).irradMenu;
                menu.cB_X_AxisMin.Text = min;
                // ApplyLimit is called by hand after each text change, with the box it reads from.
                Priv.Call(Display(f), "ApplyLimit", menu.cB_X_AxisMin);
                menu.cB_X_AxisMax.Text = max;
                Priv.Call(Display(f), "ApplyLimit", menu.cB_X_AxisMax);
                Axis x = Charts(f)[1].ChartAreas[0].AxisX;
                // The expected message is read from AnnoText by the field name given in the case;
                // without an error the event text stays empty.
                Assert.Equal(error == null ? "" : Priv.Get<string>(typeof(AnnoText), error), Strip(f).tSSL_Event.Text);
                Assert.Equal(error == null || error == "s_AxisMaxError" ? 10.0 : 0.0, x.Minimum);
                Assert.Equal("Auto", menu.cB_X_AxisMax.Text);
            });
        }

        [Fact]
        public void CommentIsEditedAndKept()
        {
            Fresh.Connected(1, f =>
            {
                Click(f, "dGVTB_Kommentar", 0);
                // Clicking the comment cell puts one RichTextBox on the form.
                RichTextBox note = f.Controls.OfType<RichTextBox>().Single();
                note.Text = "lamp A";
                // Alt+Return adds a line break, which is why the appended text lands on a second
                // line; plain Return then closes the editor and writes the text back.
                Priv.Call(f, "RichTextBox_KeyDown", note, new KeyEventArgs(Keys.Return | Keys.Alt));
                note.Text += "warm";
                Priv.Call(f, "RichTextBox_KeyDown", note, new KeyEventArgs(Keys.Return));
                Assert.Empty(f.Controls.OfType<RichTextBox>());
                // The text reaches both the grid cell and the measurement object.
                Assert.Equal("lamp A\r\nwarm", Grid(f).Rows[0].Cells["dGVTB_Kommentar"].Value);
                Assert.Equal("lamp A\r\nwarm", Lists(f).mD_UvPad[0].s_kommentarINmessung);
            });
        }

        internal static string TempCsv()
        {
            // A new Guid in format N gives 32 hex digits without hyphens, so each call yields a
            // new file name in the temp folder.
            return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".csv");
        }

        /// <summary>
        /// The answers go to the dialogs the export opens, here the file path; both export menu
        /// items share one handler, which gets the chosen item as sender.
        /// </summary>
        internal static void Export(Form1 f, string menuItem, params object[] answers)
        {
            using (AutoDialogs boxes = new AutoDialogs(answers))
                Priv.Call(f, "markierteMessungSpeicherToolStripMenuItem_Click", Priv.Get<ToolStripMenuItem>(f, menuItem), None);
        }

        [Fact]
        public void ExportWritesAllOrTheMarkedMeasurements()
        {
            Fresh.Connected(2, f =>
            {
                using (AutoDialogs boxes = new AutoDialogs())
                {
                    // With nothing marked, exporting the marked rows only shows s_NoMeasSelect.
                    Priv.Call(f, "markierteMessungSpeicherToolStripMenuItem_Click", Priv.Get<ToolStripMenuItem>(f, "markierteMessungSpeicherToolStripMenuItem"), None);
                    Assert.Equal(Box(AnnoText.s_NoMeasSelect), boxes.Seen.Single());
                }
                string all = TempCsv(), marked = TempCsv();
                Lists(f).mD_UvPad[1].s_kommentarINmessung = "lamp B";
                Export(f, "alleMessungenSpeicherToolStripMenuItem", all);
                Assert.Equal(CSVText.s_ExportFin, Strip(f).tSSL_Event.Text);
                // A finished export sets b_ExportDone, the flag the delete questions depend on.
                Assert.True(Priv.Get<bool>(f, "b_ExportDone"));
                Click(f, "Export_Marker", 1);
                Export(f, "markierteMessungSpeicherToolStripMenuItem", marked);
                string[] first = File.ReadAllLines(all);
                // After its first field, the first line names the serial once per exported
                // measurement: 2 for all, 1 for the marked row.
                Assert.Equal(2, first[0].Split(';').Skip(1).Count(c => c == "1234"));
                Assert.Contains(first, l => l.Contains("lamp B"));
                Assert.Equal(1, File.ReadAllLines(marked)[0].Split(';').Skip(1).Count(c => c == "1234"));
                // The marked row 1 is the one commented lamp B, so its comment is in both files.
                Assert.Contains(File.ReadAllLines(marked), l => l.Contains("lamp B"));
            });
        }

        /// <summary>
        /// The device's measurements have their own intervals (0.25, 0.1, 0.05, 0.02, 0.01 s);
        /// each reference keeps its original's interval and duration.
        /// </summary>
        [Fact]
        public void ImportedReferencesComeFirstInTheirOwnColours()
        {
            Fresh.Connected(5, f =>
            {
                string file = TempCsv();
                // Five device measurements are exported so they can be read back as references.
                Export(f, "alleMessungenSpeicherToolStripMenuItem", file);
                Action<Form> pick = d =>
                {
                    PupUpForms.SelectImportMeas select = Assert.IsType<PupUpForms.SelectImportMeas>(d);
                    Assert.Equal(5, select.cLB_Import.Items.Count);
                    // Items 1 and 3 are checked, so references 0 and 1 come from mD_UvPad[1] and
                    // mD_UvPad[3], the 1 + 2 * i used below.
                    select.cLB_Import.SetItemChecked(1, true);
                    select.cLB_Import.SetItemChecked(3, true);
                    d.DialogResult = DialogResult.OK;
                };
                // The file path answers the open dialog and pick handles the selection form; no
                // message box appears.
                using (AutoDialogs boxes = new AutoDialogs(file, pick))
                {
                    Priv.Call(f, "loadRefMeasToolStripMenuItem_Click", null, None);
                    Assert.Empty(boxes.Seen);
                }
                // 5 device rows plus 2 references give 7; references take rows 0 and 1, so device
                // row k sits at 2 + k and the source of reference i at 3 + 2 * i, row 3 for i = 0
                // and row 5 for i = 1.
                Assert.Equal(7, Grid(f).Rows.Count);
                for (int i = 0; i < 2; i++)
                {
                    MeasumentData reference = Lists(f).mD_RefMeas[i];
                    MeasumentData source = Lists(f).mD_UvPad[1 + 2 * i];
                    Assert.True(reference.b_isRefMeas);
                    Assert.Equal(source.dt_TimeStamp, reference.dt_TimeStamp);
                    Assert.Equal(source.d_values_MaxBes_MaxDosis[1], reference.d_values_MaxBes_MaxDosis[1], 2);
                    Assert.Equal(source.zeitverlauf_intervall, reference.zeitverlauf_intervall, 9);
                    Assert.Equal(source.l_messdauer_t, reference.l_messdauer_t);
                    Assert.Equal(source.s_IrradProfileSeries[0].Points.Last().XValue, reference.s_IrradProfileSeries[0].Points.Last().XValue, 6);
                    Assert.Equal(Grid(f).Rows[3 + 2 * i].Cells["dGVTB_Messdauer"].Value, Grid(f).Rows[i].Cells["dGVTB_Messdauer"].Value);
                }
                Assert.StartsWith("Ref.: ", (string)Grid(f).Rows[0].Cells["dGVTB_Messung"].Value);
                // Each marker has the colour of its measurement's curves.
                Assert.Equal(SGlobals.RefColor[0], Grid(f).Rows[0].Cells["Export_Marker"].Style.BackColor);
                // A device row's marker takes the measurement's c_ColorScope, while references use
                // SGlobals.RefColor.
                Assert.Equal(Lists(f).mD_UvPad[1].c_ColorScope, Grid(f).Rows[3].Cells["Export_Marker"].Style.BackColor);
                Click(f, "Export_Marker", 0);
                Assert.Equal(SGlobals.RefColor[0], Charts(f)[0].Series.Single().Color);
            });
        }

        /// <summary>
        /// A file of another device asks first; a file that holds no measurements gives an error.
        /// </summary>
        [Theory]
        [InlineData("other", DialogResult.Yes, 1)]
        [InlineData("other", DialogResult.No, 0)]
        [InlineData("empty", DialogResult.OK, 0)]
        public void ImportAsksForOtherDevicesAndRejectsOtherFiles(string kind, DialogResult answer, int imported)
        {
            Fresh.Connected(1, f =>
            {
                string file = TempCsv();
                Export(f, "alleMessungenSpeicherToolStripMenuItem", file);
                string[] lines = File.ReadAllLines(file);
                // For other, the serial 1234 on the first line becomes 9999; for empty, the whole
                // first line is replaced.
                lines[0] = kind == "other" ? lines[0].Replace("1234", "9999") : "no measurements here";
                File.WriteAllLines(file, lines);
                using (AutoDialogs boxes = new AutoDialogs(file, answer))
                {
                    Priv.Call(f, "loadRefMeasToolStripMenuItem_Click", null, None);
                    if (kind == "other")
                        Assert.Equal(AnnoText.e_NotSamePadWarning.Replace(@"\t", "\t").Split('\t')[0], boxes.Seen[0]);
                    else
                        Assert.Equal(Box(AnnoText.e_NoRefMeas), boxes.Seen.Single());
                }
                // Yes imports the one measurement; No and the rejected file import none.
                Assert.Equal(imported, Lists(f).mD_RefMeas.Count);
            });
        }

        /// <summary>
        /// No reference gives a status text, one is removed at once, several open the checklist,
        /// which removes the checked ones on OK and none on Cancel.
        /// </summary>
        [Theory]
        [InlineData(0, DialogResult.OK, 0)]
        [InlineData(1, DialogResult.OK, 0)]
        [InlineData(3, DialogResult.OK, 2)]
        [InlineData(3, DialogResult.Cancel, 3)]
        public void DeleteReferences(int count, DialogResult answer, int left)
        {
            Fresh.Connected(3, f =>
            {
                // The first count device measurements become references; last is null when count
                // is 0.
                Lists(f).mD_RefMeas.AddRange(Lists(f).mD_UvPad.Take(count));
                MeasumentData last = Lists(f).mD_RefMeas.LastOrDefault();
                Action<Form> pick = d =>
                {
                    PupUpForms.DeleteImportMeas del = Assert.IsType<PupUpForms.DeleteImportMeas>(d);
                    // Item 0 is checked; the checklist only opens for several references.
                    del.cLB_Import.SetItemChecked(0, true);
                    d.DialogResult = answer;
                };
                using (new AutoDialogs(pick))
                    Priv.Call(f, "deleteRefmeasToolStripMenuItem_Click", null, None);
                Assert.Equal(left, Lists(f).mD_RefMeas.Count);
                // Each remaining reference adds one row to the three device rows.
                Assert.Equal(3 + left, Grid(f).Rows.Count);
                if (count == 0)
                    Assert.Equal(AnnoText.s_NoRefMeas, Strip(f).tSSL_Event.Text);
                if (left == 2)
                    Assert.Same(last, Lists(f).mD_RefMeas[1]);
            });
        }

        [Fact]
        public void LanguageSwitchRelabelsEverything()
        {
            Fresh.Connected(1, f =>
            {
                Click(f, "Export_Marker", 0);
                // Switching to German stores b_isEnglish as false and relabels menus, grid
                // headers, labels and the side panel, while the device name, the selected curve,
                // the Auto text and the rows stay.
                Priv.Call(f, "tSMI_DE_Click", null, None);
                Assert.False(Properties.Settings.Default.b_isEnglish);
                Assert.Equal("Deutsch", Strip(f).tDDB_Language.Text);
                Assert.Equal("UVpad [1234]", Strip(f).tSSL_NameandNumber.Text);
                Assert.Equal("Trennen", Priv.Get<ToolStripMenuItem>(f, "tSMI_Dis_Connect").Text);
                Assert.Equal("Messung", Grid(f).Columns["dGVTB_Messung"].HeaderText);
                Assert.StartsWith("Bestrahlungsstärke", Priv.Get<Label>(f, "l_blBesStaerke").Text);
                IrradMenu menu = Display(f).irradMenu;
                Assert.Equal("Spektralbereich", menu.gB_Spec.Text);
                Assert.Equal("Gesamt", menu.cB_SpectralCurve.Items[0]);
                Assert.Equal(0, menu.cB_SpectralCurve.SelectedIndex);
                Assert.Equal("Auto", menu.cB_X_AxisMin.Text);
                Assert.Equal(1, Grid(f).Rows.Count);
                // Switching back stores true and restores the English texts.
                Priv.Call(f, "tSMI_En_Click", null, None);
                Assert.True(Properties.Settings.Default.b_isEnglish);
                Assert.Equal("Disconnect", Priv.Get<ToolStripMenuItem>(f, "tSMI_Dis_Connect").Text);
                Assert.Equal("Spectral range", menu.gB_Spec.Text);
            });
        }

        /// <summary>
        /// The window's size is saved on closing and used at the next start; a saved maximised
        /// state opens the window maximised with the chart panel split at 70 %. (Mono reports a
        /// maximised window as Normal, so closing one cannot be checked here.)
        /// </summary>
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void WindowSizeIsKeptForTheNextStart(bool maximised)
        {
            Ui.Run(() =>
            {
                Fresh.Settings(true);
                using (new AutoDialogs())
                {
                    Form1 f = Fresh.Main();
                    f.Size = new Size(1000, 700);
                    // Closing saves the size that the next window opens with.
                    f.Close();
                    if (maximised)
                    {
                        // The flag is set and saved by hand, so the next window starts maximised.
                        Properties.Settings.Default.b_isFormMax = true;
                        Properties.Settings.Default.Save();
                    }
                    // Reload makes the next Form1 read the saved values.
                    Properties.Settings.Default.Reload();
                    Form1 next = Fresh.Main();
                    SplitContainer split = Display(next).cs_IrradP;
                    if (maximised)
                        Assert.InRange(split.SplitterDistance, (int)(split.Width * 0.7) - 1, (int)(split.Width * 0.7) + 1);
                    else
                        Assert.Equal(new Size(1000, 700), next.Size);
                }
            });
        }
    }
}
