/*
 * Drives the live measurement window end to end. Each test opens it from a connected main window
 * through Open, sets controls directly or calls their private handlers through Priv, and starts
 * runs with Measure. It then checks private fields, chart points, annotations and the CSV files
 * written. Ui.Run and Ui.Pump keep the UI thread's message loop turning while the two background
 * workers run, and AutoDialogs answers and records the message boxes and file dialogs shown
 * meanwhile. The helpers other than At need the LiveScope that Open returns, so Open comes first
 * in every test.
 */
namespace UVpadViewer2_0.Tests
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;
    using System.Windows.Forms.DataVisualization.Charting;
    using UVpadViewer2_0.LanguageR;
    using Xunit;

    /// <summary>
    /// The live window's jobs, run through LiveScope's own handlers against the device stand-in.
    /// The stand-in's lamp has its strongest line at 365 nm, which is pixel 264 (200 nm + 0.625 nm
    /// per pixel), with 25 mW/cm²/nm or 2500 counts at 100 ms and high gain.
    /// </summary>
    public class LiveScopeTests
    {
        /// <summary>
        /// Index of the lamp's strongest line used for all peak checks: (365 − 200) / 0.625 = 264.
        /// </summary>
        private const int Peak = 264;

        /// <summary>
        /// Shared empty argument for the private click handlers, which are called directly instead
        /// of through real clicks.
        /// </summary>
        private static readonly EventArgs None = EventArgs.Empty;

        /// <summary>
        /// Opens the live window from the connected main window.
        /// </summary>
        private static LiveScope Open(bool calibrationMode = false)
        {
            // The settings are reset and the calibration flag is set before the main window is
            // built, because the live window's mode is fixed when it opens.
            Fresh.Settings(true);
            Properties.Settings.Default.b_IsKalibMode = calibrationMode;
            Form1 f = Fresh.Main();
            // The live window is opened through the main window's menu handler and then taken from
            // its private field, so it has the same connection the main window made.
            Priv.Call(f, "tSMI_Live_Click", null, None);
            return Priv.Get<LiveScope>(f, "live");
        }

        private static T Get<T>(LiveScope l, string name)
        {
            // Every private control or field is reached by name through reflection; a renamed
            // field fails here at run time, not at compile time.
            return Priv.Get<T>(l, name);
        }

        /// <summary>
        /// Clicks a start button and waits until both workers are done.
        /// </summary>
        private static void Measure(LiveScope l, string start = "btn_start_light_messungen_Click")
        {
            // The click only starts the workers; the handler returns before any frame is taken.
            Priv.Call(l, start, null, None);
            // Waits up to 60 s for both the live worker and the value worker to be idle, then
            // pumps 200 ms more so messages they left in the queue reach the window before the
            // asserts.
            Ui.Pump(() => !Get<BackgroundWorker>(l, "bW_GetLiveMeas").IsBusy && !Get<BackgroundWorker>(l, "bW_GetMeasValues").IsBusy, 60000);
            Ui.Pump(200);
        }

        /// <summary>
        /// Types the integration time and presses Enter.
        /// </summary>
        private static void SetIntTime(LiveScope l, int ms)
        {
            // Setting Value alone is not enough; the time is sent to the device only by the Enter
            // key handler called next.
            NumericUpDown n = Get<NumericUpDown>(l, "nUD_IntTime");
            n.Value = ms;
            Priv.Call(l, "nUD_IntTime_KeyDown", n, new KeyEventArgs(Keys.Return));
        }

        private static List<MeasumentData> Frames(LiveScope l, string list = "_measData_UvPad")
        {
            return Get<List<MeasumentData>>(l, list);
        }

        private static double At(MeasumentData md, int pixel)
        {
            // Reads the y value of one pixel of a frame's own series, before any averaging in the
            // chart.
            return md.s_MeasSeries.Points[pixel].YValues[0];
        }

        private static string Status(LiveScope l)
        {
            // The window's own status strip, which the asserts use to check the last event
            // message.
            return Get<UVpadViewer2_0.StatusStrip>(l, "_statusStrip").tSSL_Event.Text;
        }

        private static string Anno(LiveScope l, string name)
        {
            return Get<TextAnnotation>(l, name).Text;
        }

        [Fact]
        public void OpenReadsTheIntegrationTimeAndListsTheEffectFunctions()
        {
            // The device is created before the window opens, because Open connects to it through
            // the main window.
            using (new Device(0))
                Ui.Run(() =>
                {
                    // The integration time is put on the device beforehand through a separate
                    // controller on the same port, so the 250 read back shows the window takes it
                    // from the device.
                    new UVPadControll { COMPort = Device.Port }.i_IntegationTime = 250;
                    LiveScope l = Open();
                    Assert.True(l.Visible);
                    Assert.Equal(250m, Get<NumericUpDown>(l, "nUD_IntTime").Value);
                    CheckedListBox wf = Get<CheckedListBox>(l, "cLB_WFs");
                    Assert.Equal(new[] { "Kalibriert", "Erythem", "ICNIRP", "Blaulicht" }, wf.Items.Cast<string>());
                    // Only the first function, the calibrated one, starts checked.
                    Assert.Equal(new[] { 0 }, wf.CheckedIndices.Cast<int>());
                    // Outside calibration mode the calibration panel stays collapsed.
                    Assert.True(Get<SplitContainer>(l, "sC_Kalib").Panel2Collapsed);
                });
        }

        /// <summary>
        /// Frames are averaged and plotted; calibrated mode scales counts by K * gain * 2 / t, so
        /// both gains give the lamp's 25 mW/cm²/nm, and integrates the bands; raw mode keeps the
        /// counts (plus the dark level of the raw start). At 200 ms the lines clip at 4095 counts
        /// and the window warns.
        /// </summary>
        [Theory]
        [InlineData(true, true, false, 0, 3, 100)]
        [InlineData(false, true, false, 2, 2, 100)]
        [InlineData(true, false, true, 0, 2, 100)]
        [InlineData(true, true, false, 1, 1, 200)]
        public void LightMeasurementShowsTheAveragedSpectrum(bool high, bool calibrated, bool noDark, int wf, int averages, int ms)
        {
            // In the rows, high and calibrated pick gain and mode, noDark turns dark correction
            // off, wf picks the function, averages is the frame count and ms the integration time.
            using (new Device(0))
                Ui.Run(() =>
                {
                    LiveScope l = Open();
                    Get<RadioButton>(l, high ? "rB_highGain" : "rB_lowGain").Checked = true;
                    Get<RadioButton>(l, calibrated ? "rB_modeKalib" : "rB_modeRaw").Checked = true;
                    Get<RadioButton>(l, noDark ? "rB_dark_ohne" : "rB_dark_auto").Checked = true;
                    Get<CheckedListBox>(l, "cLB_WFs").SelectedIndex = wf;
                    // Under Mono a typed number can stand in the field while Value keeps the
                    // last one (8); the run takes the number shown.
                    NumericUpDown average = Get<NumericUpDown>(l, "nUD_Average");
                    // Flags the field as being edited so that the text written on the next line is
                    // what the run uses.
                    typeof(UpDownBase).GetProperty("ChangingText", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(average, true);
                    average.Controls.OfType<TextBox>().Single().Text = averages.ToString();
                    SetIntTime(l, ms);
                    using (AutoDialogs boxes = new AutoDialogs())
                    {
                        // Only the 200 ms row clips, so only it shows the overload box; the 100 ms
                        // rows must show no box at all.
                        Measure(l);
                        Assert.Equal(ms > 100 ? new[] { Form1Tests.Box(AnnoText.e_LightMeasToHige) } : new string[0], boxes.Seen);
                    }
                    List<MeasumentData> frames = Frames(l);
                    Series s = Get<Chart>(l, "c_Live").Series.Single();
                    Assert.Equal(averages, frames.Count);
                    Assert.Equal(512, s.Points.Count);
                    // The plotted point must equal the mean of the stored frames at that pixel, to
                    // nine decimal places.
                    Assert.Equal(frames.Average(md => At(md, Peak)), s.Points[Peak].YValues[0], 9);
                    double peak = s.Points[Peak].YValues[0];
                    // At 200 ms the clipped 4095 counts turn into 4095 * 0.5 * 2 / 200 = 20.475,
                    // which is below the unclipped 25 and shows the clipping.
                    if (ms > 100)
                        Assert.Equal(4095 * 0.5 * 2 / ms, peak, 9);
                    else if (calibrated)
                        Assert.InRange(peak, 24.8, 25.3);
                    else
                        Assert.InRange(peak, 2520, 2570);

                    // Progress label, progress bar and annotations must all show the finished
                    // count, for example "[3/3]" for three frames.
                    Assert.Equal("[" + averages + "/" + averages + "]", Get<Label>(l, "lbl_anzahl_importierte_messungen_progressbar").Text);
                    Assert.Equal(averages, Get<ProgressBarSimple>(l, "progressBarSimple1").d_Value);
                    // The modulation annotation shows the highest modulation of all frames, not
                    // that of the last one.
                    Assert.EndsWith(" max. " + frames.Max(md => md.l_aussteuerungInProzent) + " %", Anno(l, "tA_Modulation"));
                    Assert.EndsWith(ms + " ms", Anno(l, "tA_IntTime"));
                    Assert.EndsWith(averages + " / " + averages, Anno(l, "tA_ImportMeas"));
                    Assert.EndsWith(Get<RadioButton>(l, calibrated ? "rB_modeKalib" : "rB_modeRaw").Text, Anno(l, "tA_MOde"));
                    Assert.EndsWith((string)Get<CheckedListBox>(l, "cLB_WFs").Items[wf], Anno(l, "tA_WF"));
                    Assert.EndsWith(": 0.625", Anno(l, "tA_DL"));
                    Assert.EndsWith(": 0.5", Anno(l, "tA_KalibFac"));
                    // The add counts depend on the gain: 40 at high gain and 8 at low gain.
                    Assert.EndsWith(high ? ": 40" : ": 8", Anno(l, "tA_AddCounts"));
                    Assert.Equal(AnnoText.s_LiveMeasFin, Status(l));
                    Assert.True(Get<Button>(l, "btn_export_measurement").Enabled);

                    // Bands: (240,280] UVC, (280,315] UVB, (315,400] UVA, (400,480] VIS, each the
                    // sum of value * 0.625 nm.
                    Assert.Equal(calibrated, Get<FlowLayoutPanel>(l, "fLP_MeasResult").Visible);
                    // Band sums are checked only in calibrated mode, because the result panel is
                    // hidden in raw mode.
                    if (calibrated)
                    {
                        // Each band takes the points whose wavelength lies above lo and up to hi,
                        // so a point on a boundary counts to the lower band only; the 365 nm peak
                        // falls in UVA.
                        Func<double, double, double> band = (lo, hi) => s.Points.Where(p => p.XValue > lo && p.XValue <= hi).Sum(p => p.YValues[0] * 0.625);
                        double uvc = band(240, 280), uvb = band(280, 315), uva = band(315, 400), vis = band(400, 480);
                        Assert.Equal(uva.ToString("F3") + " mW/cm²", Get<Label>(l, "lbl_E_UVA").Text);
                        Assert.Equal(uvb.ToString("F3") + " mW/cm²", Get<Label>(l, "lbl_E_UVB").Text);
                        Assert.Equal(uvc.ToString("F3") + " mW/cm²", Get<Label>(l, "lbl_E_UVC").Text);
                        Assert.Equal(vis.ToString("F3") + " mW/cm²", Get<Label>(l, "lbl_E_VIS").Text);
                        // The total is the sum of the four bands, formatted the same way with
                        // three decimals.
                        Assert.Equal((uvc + uvb + uva + vis).ToString("F3") + " mW/cm²", Get<Label>(l, "lbl_E_GES").Text);
                    }
                });
        }

        /// <summary>
        /// Manual dark correction: the dark run asks to cover the sensor and warns when the dark
        /// signal reaches 20 %; the light run then subtracts the averaged dark spectrum. Calibrated
        /// mode also subtracts the add counts (40 / 100 ms * K = 0.2) and weights with the device's
        /// function.
        /// </summary>
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void DarkMeasurementIsSubtractedFromTheLight(bool calibrated)
        {
            using (Device d = new Device(0))
                Ui.Run(() =>
                {
                    LiveScope l = Open();
                    // In the raw row, choosing raw mode is enough to switch to manual dark, which
                    // the next line checks for both rows.
                    Get<RadioButton>(l, calibrated ? "rB_dark_manuell" : "rB_modeRaw").Checked = true;
                    Assert.True(Get<RadioButton>(l, "rB_dark_manuell").Checked);
                    // With manual dark the light start stays off until a dark run has been made.
                    Assert.False(Get<Button>(l, "btn_start_light_messungen").Enabled);
                    Get<NumericUpDown>(l, "nUD_Average").Value = 2;
                    // The first dark run is made uncovered, so it shows both the cover prompt and
                    // the warning; the second, covered run shows only the prompt.
                    foreach (bool covered in new[] { false, true })
                    {
                        d.Cover(covered);
                        using (AutoDialogs boxes = new AutoDialogs())
                        {
                            Measure(l, "btn_start_dark_messungen_Click");
                            string[] seen = { Form1Tests.Box(AnnoText.s_DarkMeas), Form1Tests.Box(AnnoText.e_DarkTiHige) };
                            // Take(1) or Take(2) picks the expected boxes in the order they
                            // appear: the prompt first, then the warning.
                            Assert.Equal(seen.Take(covered ? 1 : 2), boxes.Seen);
                        }
                        Assert.Equal(AnnoText.s_DarkFin, Status(l));
                    }
                    Assert.True(Get<Button>(l, "btn_start_light_messungen").Enabled);
                    // A dark run alone produces nothing to export.
                    Assert.False(Get<Button>(l, "btn_export_measurement").Enabled);
                    // The dark level at the peak is the mean of the covered run's frames, because
                    // the second run replaced the first.
                    double dark = Frames(l, "_measDataDark_UvPad").Average(md => At(md, Peak));

                    d.Cover(false);
                    Measure(l);
                    double light = Frames(l).Average(md => At(md, Peak));
                    double result = Get<Chart>(l, "c_Live").Series[0].Points[Peak].YValues[0];
                    if (calibrated)
                    {
                        long weight = Get<UVPadControll>(l, "_uvPadControll").l_Wirkfunktion[Peak];
                        // The calibrated result is (light − dark − 0.2) times the device's weight
                        // at the peak pixel, so both the offset and the weighting are checked at
                        // once.
                        Assert.Equal((light - dark - 0.2) * weight, result, 9);
                        Assert.InRange(result, 24.6, 25.1);

                        // A negative pixel becomes 0 and passes its deficit to the next one, which
                        // then gets no offset of its own; the last pixel is cut at 0.
                        double[] k = (double[])Priv.Call(l, "dunkel_korrektur", new double[] { 0, 1.0, 0.1, 0.5 }.Concat(new double[508]).ToArray(), new double[512]);
                        Assert.Equal(new[] { 0, 0.8, 0, 0.4 }, k.Take(4).Select(v => Math.Round(v, 9)));
                        Assert.Equal(0, k[511]);
                    }
                    else
                    {
                        // In raw mode there is no offset and no weight, only the plain difference
                        // in counts.
                        Assert.Equal(light - dark, result, 9);
                        Assert.InRange(result, 2480, 2530);
                    }
                    Assert.Equal(AnnoText.s_LiveMeasFin, Status(l));
                });
        }

        [Fact]
        public void AbortStopsTheRunWithoutAResult()
        {
            using (new Device(0))
                Ui.Run(() =>
                {
                    LiveScope l = Open();
                    // Two frames at 500 ms leave time to abort after the first frame and before
                    // the second.
                    Get<NumericUpDown>(l, "nUD_Average").Value = 2;
                    SetIntTime(l, 500);
                    // The earlier result object is kept, so the check below can see that an
                    // aborted run never replaces it.
                    MeasumentData before = Get<MeasumentData>(l, "_measData_Calc");
                    using (AutoDialogs boxes = new AutoDialogs())
                    {
                        Priv.Call(l, "btn_start_light_messungen_Click", null, None);
                        // The abort is sent only once a frame exists, so it hits a run that is
                        // under way.
                        Assert.True(Ui.Pump(() => Frames(l).Count > 0, 10000));
                        Priv.Call(l, "btn_messung_abbrechen_Click", null, None);
                        Ui.Pump(() => !Get<BackgroundWorker>(l, "bW_GetLiveMeas").IsBusy && !Get<BackgroundWorker>(l, "bW_GetMeasValues").IsBusy, 10000);
                        Ui.Pump(200);
                        Assert.Equal(new[] { Form1Tests.Box(AnnoText.e_LiveMeasFail) }, boxes.Seen);
                    }
                    // Assert.Same checks the reference itself: after an abort the result field
                    // still holds the same object.
                    Assert.Same(before, Get<MeasumentData>(l, "_measData_Calc"));
                    Assert.False(Get<Button>(l, "btn_export_measurement").Enabled);
                    Assert.False(Get<ProgressBarSimple>(l, "progressBarSimple1").Visible);
                    Assert.True(Get<Button>(l, "btn_start_light_messungen").Enabled);

                    // The device stopped, and the next run works.
                    SetIntTime(l, 100);
                    Measure(l);
                    // The follow-up run delivers exactly the two frames it asked for, with no
                    // frame left from the aborted run.
                    Assert.Equal(2, Frames(l).Count);
                    Assert.Equal(AnnoText.s_LiveMeasFin, Status(l));
                    Assert.True(Get<Button>(l, "btn_export_measurement").Enabled);
                });
        }

        /// <summary>
        /// The time is rounded to 10 ms, set on the device and read back; without a device the
        /// read-back (10 ms) differs, which is reported and shown.
        /// </summary>
        [Theory]
        [InlineData(250, 250, false)]
        [InlineData(125, 120, false)]
        [InlineData(250, 10, true)]
        public void IntegrationTimeIsSetAndReadBack(int typed, int shown, bool deviceGone)
        {
            using (Device d = new Device(0))
                Ui.Run(() =>
                {
                    LiveScope l = Open();
                    // Disposing the device after the window opened leaves the window with a
                    // connection that no longer answers.
                    if (deviceGone)
                        d.Dispose();
                    SetIntTime(l, typed);
                    // Typing 125 leaves 120 in the field; without a device the field shows the 10
                    // that was read back.
                    Assert.Equal(shown, Get<NumericUpDown>(l, "nUD_IntTime").Value);
                    // A successful set leaves the status line empty, so an empty status here means
                    // that no error was reported.
                    Assert.Equal(deviceGone ? AnnoText.e_ErrorWihleSet : "", Status(l));
                    if (!deviceGone)
                        Assert.Equal(shown, Get<UVPadControll>(l, "_uvPadControll").i_IntegationTime);
                });
        }

        /// <summary>
        /// Each change in the list must disable both export buttons and clear the chart, whichever
        /// setting it touches.
        /// </summary>
        [Fact]
        public void ChangingASettingInvalidatesTheResult()
        {
            using (new Device(0))
                Ui.Run(() =>
                {
                    LiveScope l = Open();
                    Get<NumericUpDown>(l, "nUD_Average").Value = 1;
                    Measure(l);
                    Chart chart = Get<Chart>(l, "c_Live");
                    Series result = chart.Series.Single();
                    Action[] changes =
                    {
                        () => Get<RadioButton>(l, "rB_lowGain").Checked = true,
                        () => Get<NumericUpDown>(l, "nUD_Average").Value = 2,
                        () => Get<CheckedListBox>(l, "cLB_WFs").SelectedIndex = 1,
                        () => Get<RadioButton>(l, "rB_dark_manuell").Checked = true,
                        () => Get<RadioButton>(l, "rB_modeRaw").Checked = true,
                        () => Get<RadioButton>(l, "rB_modeKalib").PerformClick(),
                    };
                    foreach (Action change in changes)
                    {
                        // Before each change the window is put back into the "light measurement
                        // finished" state and the series is added again, so every change starts
                        // from a shown result and is tested on its own.
                        Priv.Call(l, "set_buttonStates", "light_messung_beendet");
                        if (chart.Series.Count == 0)
                            chart.Series.Add(result);
                        change();
                        Assert.False(Get<Button>(l, "btn_export_measurement").Enabled);
                        Assert.False(Get<Button>(l, "btn_export_Allmeasurements").Enabled);
                        Assert.Empty(chart.Series);
                    }
                    // Selecting index 1 made it the only checked function, and the later changes
                    // did not check any other.
                    Assert.Equal(new[] { 1 }, Get<CheckedListBox>(l, "cLB_WFs").CheckedIndices.Cast<int>());
                });
        }

        /// <summary>
        /// The averaged spectrum with the band irradiances, or in raw mode with manual dark all
        /// frames (light minus dark) followed by the dark block; a cancelled dialog is reported.
        /// The dark run there has 2 frames and the light run 3, whose third frame takes the
        /// averaged dark spectrum.
        /// </summary>
        [Theory]
        [InlineData(false, false, true)]
        [InlineData(true, true, true)]
        [InlineData(false, false, false)]
        public void ExportWritesTheSpectraToCsv(bool all, bool rawWithDark, bool save)
        {
            using (Device d = new Device(0))
                Ui.Run(() =>
                {
                    LiveScope l = Open();
                    Get<NumericUpDown>(l, "nUD_Average").Value = 2;
                    using (new AutoDialogs())
                    {
                        // With rawWithDark, 2 dark frames are taken covered and then 3 light
                        // frames, so the third light frame has no dark frame of its own.
                        if (rawWithDark)
                        {
                            Get<RadioButton>(l, "rB_modeRaw").Checked = true;
                            d.Cover(true);
                            Measure(l, "btn_start_dark_messungen_Click");
                            d.Cover(false);
                            Get<NumericUpDown>(l, "nUD_Average").Value = 3;
                        }
                        Measure(l);
                    }
                    string path = Path.Combine(Path.GetTempPath(), "live-export.csv");
                    File.Delete(path);
                    // With save, the dialog returns the temp path; otherwise it is cancelled,
                    // which must give the export failure box and no file.
                    using (AutoDialogs boxes = new AutoDialogs(save ? path : null))
                    {
                        // Which button is passed as sender decides between exporting only the mean
                        // and exporting all frames.
                        Priv.Call(l, "btn_export_measurements_Click", Get<Button>(l, all ? "btn_export_Allmeasurements" : "btn_export_measurement"), None);
                        Assert.Equal(save ? new string[0] : new[] { Form1Tests.Box(AnnoText.e_ExportFailed) }, boxes.Seen);
                    }
                    Assert.Equal(save, File.Exists(path));
                    if (!save)
                        return;
                    string[] lines = File.ReadAllLines(path);
                    Assert.Equal("LIVE measurement, device:;UVpad", lines[0]);
                    Series s = Get<Chart>(l, "c_Live").Series[0];
                    int head = Array.FindIndex(lines, x => x.StartsWith("Wavelength"));
                    // The data rows follow the "Wavelength" header in pixel order, so the peak row
                    // lies Peak + 1 lines below it.
                    string[] row = lines[head + 1 + Peak].Split(';');
                    Assert.Equal(s.Points[Peak].YValues[0].ToString(), row[1]);
                    // The split gives three fields for the mean alone; exporting all frames adds
                    // one field per frame.
                    Assert.Equal(all ? 3 + Frames(l).Count : 3, row.Length);
                    if (!rawWithDark)
                    {
                        // The first column holds the wavelength in nm here, but the pixel number
                        // in raw mode with manual dark.
                        Assert.Equal("365.0", row[0]);
                        Assert.Contains("E(total):;" + Get<MeasumentData>(l, "_measData_Calc").d_values_MaxBes_Total.ToString("F2") + ";mW/cm2", lines);
                        return;
                    }
                    List<MeasumentData> dark = Frames(l, "_measDataDark_UvPad");
                    Assert.Equal("264.0", row[0]);
                    // Frame 2 (index 1) subtracts dark frame 2, while frame 3 (index 2), with no
                    // dark frame of its own, subtracts the averaged dark spectrum.
                    Assert.Equal((At(Frames(l)[1], Peak) - At(dark[1], Peak)).ToString(), row[3]);
                    Assert.Equal((At(Frames(l)[2], Peak) - At(Get<MeasumentData>(l, "_measDataDark_Calc"), Peak)).ToString(), row[4]);
                    int block = Array.IndexOf(lines, "[Dark measurement]");
                    // The dark block comes after all 512 spectrum rows.
                    Assert.True(block > head + 512);
                    Assert.Matches("^Time of measurement:;;[^;]+;[^;]+;$", lines[block + 1]);
                    // The modulation row gives the highest value first, then the value of each
                    // dark frame, each followed by ";".
                    Assert.Equal("Modulation [%]:;" + dark.Max(md => md.l_aussteuerungInProzent) + ";" + string.Concat(dark.Select(md => md.l_aussteuerungInProzent + ";")), lines[block + 2]);
                    Assert.Equal("Wavelength [Pixel];Mean value  [Counts];Dark #1 [Counts];Dark #2 [Counts];", lines[block + 3]);
                    // In the dark block the mean is in field 1, so field 2 holds dark frame 1.
                    Assert.Equal(At(dark[0], Peak).ToString(), lines[block + 4 + Peak].Split(';')[2]);
                });
        }

        [Fact]
        public void CursorReadsTheSpectrumUnderTheMouse()
        {
            using (new Device(0))
                Ui.Run(() =>
                {
                    LiveScope l = Open();
                    // One frame is enough, since the cursor reads the plotted spectrum.
                    Get<NumericUpDown>(l, "nUD_Average").Value = 1;
                    Measure(l);
                    Chart c = Get<Chart>(l, "c_Live");
                    Series s = c.Series[0];
                    TextAnnotation t = Get<TextAnnotation>(l, "tA_MaxValue");
                    // Builds a left click at the pixel where the x axis shows the given
                    // wavelength, so positions are given in nm instead of screen pixels.
                    Func<double, MouseEventArgs> at = nm => new MouseEventArgs(MouseButtons.Left, 1, (int)Math.Round(c.ChartAreas[0].AxisX.ValueToPixelPosition(nm)), 100, 0);
                    // The expected text rounds the wavelength to whole nm and the value to one
                    // decimal.
                    Func<int, string> reading = i => "xy[" + Math.Round(s.Points[i].XValue) + " / " + Math.Round(s.Points[i].YValues[0], 1) + "]";

                    Priv.Call(l, "c_Live_MouseClick", c, at(365));
                    Assert.True(t.Visible);
                    Assert.EndsWith(reading(Peak), t.Text);
                    Assert.Equal(365, c.ChartAreas[0].CursorX.Position, 0);
                    // Dragging: 313 nm is pixel 181 (313.125 nm).
                    Priv.Call(l, "c_Live_MouseDown", c, at(313));
                    Priv.Call(l, "c_Live_MouseMove", c, at(313));
                    Assert.EndsWith(reading(181), t.Text);
                    // After the mouse leaves the chart, moves no longer update the reading: 254 nm
                    // (pixel 86.4) must leave the 313 nm text in place.
                    Priv.Call(l, "c_Live_MouseLeave", c, None);
                    Priv.Call(l, "c_Live_MouseMove", c, at(254));
                    Assert.EndsWith(reading(181), t.Text);
                    // A click at x = −5 lies outside the plot and hides the reading.
                    Priv.Call(l, "c_Live_MouseClick", c, new MouseEventArgs(MouseButtons.Left, 1, -5, 100, 0));
                    Assert.False(t.Visible);
                });
        }

        /// <summary>
        /// In calibration mode the panel forces raw mode without dark correction; the four buttons
        /// save the average of the last three frames and those frames, named after the module. A
        /// run that does not fit a calibration (low gain) is saved only after a question.
        /// </summary>
        [Fact]
        public void CalibrationPanelSavesTheRawFiles()
        {
            using (new Device(0))
                Ui.Run(() =>
                {
                    // Calibration mode comes from the settings flag that Open sets before the
                    // window is built.
                    LiveScope l = Open(calibrationMode: true);
                    SplitContainer split = Get<SplitContainer>(l, "sC_Kalib");
                    Assert.False(split.Panel2Collapsed);
                    // The panel must be wide enough to show its buttons up to b_SaveHell.
                    Assert.True(split.Panel2.Width >= Get<Button>(l, "b_SaveHell").Right);
                    Assert.True(Get<RadioButton>(l, "rB_modeRaw").Checked && Get<RadioButton>(l, "rB_dark_ohne").Checked);
                    string dir = Path.Combine(Path.GetTempPath(), "live-calibration");
                    if (Directory.Exists(dir))
                        Directory.Delete(dir, true);
                    Directory.CreateDirectory(dir);
                    // The folder dialog is answered with the prepared empty folder, which then
                    // appears in the path box.
                    using (new AutoDialogs(dir))
                        Get<Button>(l, "b_SaveFolder").PerformClick();
                    Assert.Equal(dir, Get<TextBox>(l, "tB_Path").Text);

                    Get<NumericUpDown>(l, "nUD_Average").Value = 4;
                    Measure(l);
                    Get<TextBox>(l, "tB_Modul").Text = "42";
                    using (AutoDialogs boxes = new AutoDialogs())
                    {
                        // Without a percent value the LC5 button shows one box and saves nothing;
                        // the same count afterwards shows that the four saves with 50 % raised no
                        // further box.
                        Get<Button>(l, "b_LC5").PerformClick();
                        Assert.Single(boxes.Seen);
                        Get<TextBox>(l, "tB_Prozent").Text = "50";
                        foreach (string b in new[] { "b_SaveHell", "b_SaveDunkel", "b_LC5", "b_HgNd" })
                            Get<Button>(l, b).PerformClick();
                        Assert.Single(boxes.Seen);
                    }
                    // The names are built from the module number, the integration time and the
                    // button: M42_t100_…; LC5 also carries the percent.
                    string[] names = { "M42_t100_hell.csv", "M42_t100_dunkel.csv", "M42_t100_LC5_50Prozent.csv", "M42_t100_HgND.csv" };
                    Assert.Equal(names.OrderBy(n => n), Directory.GetFiles(dir).Select(Path.GetFileName).OrderBy(n => n));
                    Assert.Equal(Path.Combine(dir, names[3]) + " gespeichert!", Status(l));
                    List<MeasumentData> frames = Frames(l);
                    string[] lines = File.ReadAllLines(Path.Combine(dir, names[0]));
                    Assert.Equal("Anzahl eingelesene Messungen:;4", lines[4]);
                    // With four frames the file row holds the pixel, the mean of frames 2 to 4,
                    // then each of those frames, each field ended by ";".
                    Assert.Equal(Peak + ";" + frames.Skip(1).Average(md => At(md, Peak)) + string.Concat(frames.Skip(1).Select(md => ";" + At(md, Peak))) + ";", lines[6 + Peak]);

                    Get<RadioButton>(l, "rB_lowGain").Checked = true;
                    Measure(l);
                    Get<TextBox>(l, "tB_Modul").Text = "1234";
                    // "No" saves nothing and "Yes" saves, so exactly one file is added, five in
                    // all.
                    foreach (DialogResult answer in new[] { DialogResult.No, DialogResult.Yes })
                        using (new AutoDialogs(answer))
                            Get<Button>(l, "b_SaveHell").PerformClick();
                    Assert.Equal(5, Directory.GetFiles(dir).Length);
                    // This file uses the prefix SN1234 and records the gain as 51.
                    Assert.Contains("Verstaerkung:;51", File.ReadAllLines(Path.Combine(dir, "SN1234_t100_hell.csv")));
                });
        }
    }
}
