/*
 * Writes one or more measurements, together with device details from a PadInfos, into a
 * semicolon-separated CSV file, and reads such files back as reference measurements. MeasExport
 * gives every measurement its own column. It writes a header block of device, calibration, value
 * and setting rows, then a 512-row spectrum table and five time-profile tables. ReadRef finds the
 * same blocks again by searching for their German or English labels. When a file holds more than
 * one measurement it asks which columns to import, then rebuilds MeasumentData objects from them.
 * RefMeasImport runs ReadRef on each file the user picks and joins the results; failures are
 * stored as a message that s_ERROR hands out once.
 */
namespace UVViewer2_2
{
    using System;
    using System.CodeDom;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Windows.Forms;
    using UVViewer2_2.LanguageR;
    using UVViewer2_2.PupUpForms;

    /// <summary>
    /// Keeps only the last error message between calls, so one instance can serve several exports
    /// and imports; the public methods report failure through that message rather than by throwing.
    /// </summary>
    internal class SaveOndLoad
    {
        /// <summary>
        /// Last error text set by MeasExport or ReadRef; empty means nothing was recorded since
        /// s_ERROR was last read.
        /// </summary>
        private string s_error = string.Empty;

        /// <summary>
        /// Holt den zuletzt geworfenen Fehler und setzte ihn zurück zu String.Emty
        /// </summary>
        public string s_ERROR
        {
            // Reading is destructive: it returns the stored message and leaves the field empty, so
            // a second read right after returns an empty string and each error is shown only once.
            get
            {
                string lastError = (string)this.s_error.Clone();
                this.s_error = string.Empty;
                return lastError;
            }
        }

        /// <summary>
        /// konvertiert einen Double-Wert in einen String mit dem eingestellten Dezimaltrennzeichen (Komma oder Punkt)
        /// </summary>
        /// <param name="d"></param>
        /// <returns></returns>
        private string ToStringWithSeperator(double d)
        {
            // Formats with the current culture, then forces the separator chosen in settings: 1.5
            // becomes "1,5" when b_SepKomma is set and "1.5" otherwise. ReadRef accepts both forms
            // because it turns every comma into a point before parsing.
            if (Properties.Settings.Default.b_SepKomma)
                return d.ToString().Replace('.', ',');
            else
                return d.ToString().Replace(',', '.');
        }

        /// <summary>
        /// konvertiert einen Double-Wert mit dem angegebenen Format in einen String mit dem eingestellten Dezimaltrennzeichen (Komma oder Punkt)
        /// </summary>
        /// <param name="d"></param>
        /// <returns></returns>
        private string ToStringWithSeperator(double d, string sForm)
        {
            // Same as the overload above but with a format string; 280 with "F1" gives "280.0", or
            // "280,0" when b_SepKomma is set. Used for the custom band limits in the irradiance
            // block.
            if (Properties.Settings.Default.b_SepKomma)
                return d.ToString(sForm).Replace('.', ',');
            else
                return d.ToString(sForm).Replace(',', '.');
        }

        /// <summary>
        /// Exports a List of measurments as scv file
        /// </summary>
        /// <param name="s_measurments">Messungen welche exportiert werden soll</param>
        /// <returns>Erfolg?</returns>
        public bool MeasExport(List<MeasumentData> s_measurments, PadInfos pi)
        {
            // Result is true after a complete write and also when the user cancels the dialog. It
            // stays false only when the probe below fails or an IOException occurs, and s_error
            // then holds the reason.
            bool success = false;
            SaveFileDialog osfd = new SaveFileDialog();

            if (s_measurments.Count <= 1)
            {
                // A single measurement gets a default file name from its time stamp in the pattern
                // year, month, day, underscore, hours, minutes, seconds; for several measurements
                // the user types the name.
                osfd.FileName = s_measurments[0].dt_TimeStamp.ToString("yyyyMMdd_HHmmss");
            }

            osfd.Filter = "csv files (*.csv)|*.csv";
            osfd.FilterIndex = 2;
            osfd.RestoreDirectory = true;

            if (osfd.ShowDialog() == DialogResult.OK == true)
            {
                try
                {
                    // Opening and closing the file once is a probe. If the file is locked or the
                    // folder cannot be written, the method returns false with e_NoExport before
                    // any content is written.
                    System.IO.File.OpenWrite(osfd.FileName).Close();
                }
                catch
                {
                    this.s_error = LanguageR.AnnoText.e_NoExport;
                    return false;
                }

                try

                {
                    // FileMode.Create truncates an existing file, so overwriting a longer earlier
                    // export leaves none of its rows behind.
                    // The using declaration closes the file when the try block is left, also
                    // on an exception.
                    using FileStream fileStream = new System.IO.FileStream(osfd.FileName, System.IO.FileMode.Create);
                    // The file is written as UTF-8, which is also what the StreamReader in ReadRef
                    // detects or assumes by default when no encoding is given.
                    Encoding encoding = System.Text.Encoding.GetEncoding("utf-8");
                    System.IO.StreamWriter streamWriter = new System.IO.StreamWriter(fileStream, encoding);
                    // german becomes 1 only when the selected language is "DE"; it picks the German
                    // calibration texts and the German short-date format below.
                    int german = 0;

                    if (SGlobals.ausgewaehlteSprache == "DE")
                        german = 1;
                    string[] s;
                    // The row labels come from one resource string per device family, split at
                    // '$'. Each s[lineCount++] below takes the next label, so the order of writes
                    // must match the order of labels in the resource. The PAD 3.3 variant has
                    // extra labels for the wavelength rows.
                    if (SGlobals.IS_PAD_3_3)
                    {
                        s = LanguageR.CSVText.s_RowHederAll3_3.Replace("\r\n", "").Split('$');
                    }
                    else if (SGlobals.IS_PAD_3_X)
                    {
                        s = LanguageR.CSVText.s_RowHederAll3_X_X.Replace("\r\n", "").Split('$');
                    }
                    else
                    {
                        s = LanguageR.CSVText.s_RowHederAll.Replace("\r\n", "").Split('$');
                    }

                    // The first measurement always gets ";" and never an extra axis column. Below,
                    // a measurement whose profile interval differs from its left neighbour gets
                    // ";;" and b_newHeader. That leaves an empty cell in every header row and, in
                    // the spectrum and time tables, an extra axis column with its own wavelengths
                    // or times. With intervals 0.5, 0.5 and 1.0, only the third measurement gets
                    // ";;".
                    s_measurments[0].s_abstandshalter = ";";
                    s_measurments[0].b_newHeader = false;
                    if (s_measurments.Count > 1)
                    {
                        for (int i = 1; i < s_measurments.Count; i++)
                        {
                            if (s_measurments[i].zeitverlauf_intervall != s_measurments[i - 1].zeitverlauf_intervall)
                            {
                                s_measurments[i].s_abstandshalter = ";;";
                                s_measurments[i].b_newHeader = true;
                            }
                            else
                            {
                                s_measurments[i].b_newHeader = false;
                            }
                        }
                    }

                    // lineCount walks through the label array. In a few places s[lineCount] is
                    // read without advancing, and a bare lineCount++ then skips that label.
                    int lineCount = 0;

                    // First row: device name plus first label, then one serial number per
                    // measurement column, each after an apostrophe. ReadRef counts the non-empty
                    // cells of exactly this row to learn how many measurements the file holds. It
                    // also compares the second cell, with the apostrophe removed, against the
                    // connected device's serial number.
                    streamWriter.Write(pi.geraeteName + " " + s[lineCount++]);
                    foreach (MeasumentData data in s_measurments)
                        streamWriter.Write(data.s_abstandshalter + "'" + pi.uvpad_Serienummer);

                    streamWriter.Write(Environment.NewLine);
                    // Second row carries the device version per column; ReadRef copies the cell of
                    // this row into FWversion.
                    streamWriter.Write(s[lineCount++] + "'" + pi.geraeteName + ":");
                    foreach (MeasumentData data in s_measurments)
                        streamWriter.Write(data.s_abstandshalter + "'" + pi.geraeteVersion);
                    streamWriter.Write(Environment.NewLine);

                    streamWriter.Write(s[lineCount++]);
                    string version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
                    foreach (MeasumentData data in s_measurments)
                        streamWriter.Write(data.s_abstandshalter + " " + version.Remove(version.LastIndexOf('.')));
                    streamWriter.Write(Environment.NewLine);

                    // Calibration date rows use the German or English text from PadInfos, chosen
                    // by german.
                    streamWriter.Write(s[lineCount++]);
                    foreach (MeasumentData data in s_measurments)
                        if (german == 1) streamWriter.Write(data.s_abstandshalter + pi.uvpad_kali_am_de);
                        else streamWriter.Write(data.s_abstandshalter + pi.uvpad_kali_am_en);
     
                      streamWriter.Write(Environment.NewLine);
                      streamWriter.Write(s[lineCount++]);
                    foreach (MeasumentData data in s_measurments)
                        if (german == 1) streamWriter.Write(data.s_abstandshalter + pi.uvpad_kali_bis_de);
                        else streamWriter.Write(data.s_abstandshalter + pi.uvpad_kali_bis_en);


                    streamWriter.Write(Environment.NewLine);
                    // Heading for the actinic function list. One row per function follows,
                    // numbered from 0; its label is the next resource label plus the index and
                    // "]:".
                    streamWriter.Write(s[lineCount++] + Environment.NewLine);

                    int tmpcnt = 0;
                    for (int i = 0; i < pi.anzahlVorhandeneWirkfunktionen; i++)
                    {
                        streamWriter.Write(s[lineCount] + i.ToString() + "]:");
                        foreach (MeasumentData data in s_measurments)
                            streamWriter.Write(data.s_abstandshalter + pi.wirkfunktionALLE[tmpcnt]);
                        streamWriter.Write(Environment.NewLine);
                        tmpcnt++;
                    }

                    // Pads with blank rows up to three function rows: with one function, two blank
                    // lines follow, so the rows below start where they would with three. With
                    // three or more functions nothing is added.
                    if (tmpcnt < 3)
                        for(; tmpcnt < 3; tmpcnt++)
                            streamWriter.Write(Environment.NewLine);

                    streamWriter.Write(Environment.NewLine);
                    // Skips the function label that the loop above reused for every row.
                    lineCount++;
                    // The date is written in German short format when german is 1, otherwise in
                    // invariant short format. ReadRef parses the date with the invariant culture
                    // when the cell contains '/' and with the German culture otherwise.
                    streamWriter.Write(s[lineCount++]);
                    foreach (MeasumentData data in s_measurments)
                        if (german == 1) streamWriter.Write(data.s_abstandshalter + data.dt_TimeStamp.ToString("d", CultureInfo.GetCultureInfo("DE")));
                        else streamWriter.Write(data.s_abstandshalter + data.dt_TimeStamp.ToString("d", CultureInfo.InvariantCulture));
                    streamWriter.Write(Environment.NewLine);
                    // Time uses the current culture's long time pattern; ReadRef joins it to the
                    // date cell and parses both together.
                    streamWriter.Write(s[lineCount++]);
                    foreach (MeasumentData data in s_measurments)
                        streamWriter.Write(data.s_abstandshalter + data.dt_TimeStamp.ToString("T"));
                    streamWriter.Write(Environment.NewLine);
                    // Line breaks in the comment become "| " so the comment stays in one cell.
                    // ReadRef maps "| " back to "\n", so "a\r\nb" is saved as "a| b" and loaded as
                    // "a\nb".
                    streamWriter.Write(s[lineCount++]);
                    foreach (MeasumentData data in s_measurments)
                        streamWriter.Write(data.s_abstandshalter + data.s_kommentarINmessung.Replace("\r", "").Replace("\n", "| "));
                    streamWriter.Write(Environment.NewLine);
                    // ReadRef finds this row by the label "Verwendete Wirkfunktion:" or "Used
                    // actinic function:" and takes the cell unchanged.
                    streamWriter.Write(s[lineCount++]);
                    foreach (MeasumentData data in s_measurments)
                        streamWriter.Write(data.s_abstandshalter + data.wirkfunktionInMessung.Replace("\r\n", "| "));

                    streamWriter.Write(Environment.NewLine + Environment.NewLine);


                    // Irradiance block: unit row with "²" written as "2", then total, four range
                    // rows and the custom band row. ReadRef turns "2" back into "²" and reads the
                    // unit row plus the next five rows in this order, so no row may be inserted
                    // between them.
                    streamWriter.Write(s[lineCount++]);
                    foreach (MeasumentData data in s_measurments)
                        streamWriter.Write(data.s_abstandshalter + data.s_MeasUnitIrradiance.Replace("²", "2"));
                    streamWriter.Write(Environment.NewLine);
                    streamWriter.Write(s[lineCount++]);

                    foreach (MeasumentData data in s_measurments)
                        streamWriter.Write(data.s_abstandshalter + ToStringWithSeperator(data.d_values_MaxBes_Total));
                    streamWriter.Write(Environment.NewLine);
                    // The four range names label the irradiance rows, the dose rows and the four
                    // range-profile tables at the end. Irradiance for range i is element i of
                    // d_values_MaxBes_MaxDosis; the dose for range i is element i + 4.
                    string[] tmpUVbereichText = { pi.UVbereich_E1_GUI_Text, pi.UVbereich_E2_GUI_Text, pi.UVbereich_E3_GUI_Text, pi.UVbereich_E4_GUI_Text };
                    for (int i = 0; i < 4; i++)
                    {
                        streamWriter.Write("E(" + tmpUVbereichText[i] + "):");
                        foreach (MeasumentData data in s_measurments)
                            streamWriter.Write(data.s_abstandshalter + ToStringWithSeperator(data.d_values_MaxBes_MaxDosis[i]));
                        streamWriter.Write(Environment.NewLine);
                    }
                    // Custom band row; its limits come from the first measurement only. Limits 280
                    // and 315 with commas give "E(280,0 nm - 315,0nm):". ReadRef does not read
                    // this row.
                    streamWriter.Write("E(" + ToStringWithSeperator(s_measurments[0].d_LamdaCustom[0], "F1") + " nm - " + ToStringWithSeperator(s_measurments[0].d_LamdaCustom[1], "F1") + "nm):");
                    foreach (MeasumentData data in s_measurments)
                        streamWriter.Write(data.s_abstandshalter + ToStringWithSeperator(data.d_valueBestCustom));
                    streamWriter.Write(Environment.NewLine);

                    // Dose block in the same order as the irradiance block but without a custom
                    // band row; ReadRef reads the unit, the total and the four range doses from
                    // here.
                    streamWriter.Write(s[lineCount++]);
                    foreach (MeasumentData data in s_measurments)
                        streamWriter.Write(data.s_abstandshalter + data.s_MeasUnitDose.Replace("²", "2"));
                    streamWriter.Write(Environment.NewLine);

                    streamWriter.Write(s[lineCount++]);
                    foreach (MeasumentData data in s_measurments)
                        streamWriter.Write(data.s_abstandshalter + ToStringWithSeperator(data.d_values_MaxDosis_Total));
                    streamWriter.Write(Environment.NewLine);

                    // Range doses come from the upper half of the same eight-element array,
                    // elements 4 to 7.
                    for (int i = 0; i < 4; i++)
                    {
                        streamWriter.Write("D(" + tmpUVbereichText[i] + "):");
                        foreach (MeasumentData data in s_measurments)
                            streamWriter.Write(data.s_abstandshalter + ToStringWithSeperator(data.d_values_MaxBes_MaxDosis[i + 4]));
                        streamWriter.Write(Environment.NewLine);
                    }

                    // Only PAD 3.3 files get the wavelength section: a heading, then rows for
                    // peak, center, HM and FWHM. ReadRef reads these rows only when it finds the
                    // wavelength heading, and in that case also reads longer time profiles. Other
                    // devices get a single blank line here instead.
                    if (SGlobals.IS_PAD_3_3)
                    {
                        streamWriter.Write(s[lineCount++]);
                        streamWriter.Write(Environment.NewLine);

                        streamWriter.Write(s[lineCount++]);
                        foreach (MeasumentData data in s_measurments)
                            streamWriter.Write(data.s_abstandshalter + ToStringWithSeperator(data.d_PeakLamda));
                        streamWriter.Write(Environment.NewLine);

                        streamWriter.Write(s[lineCount++]);
                        foreach (MeasumentData data in s_measurments)
                            streamWriter.Write(data.s_abstandshalter + ToStringWithSeperator(data.d_CenterLamda));
                        streamWriter.Write(Environment.NewLine);

                        streamWriter.Write(s[lineCount++]);
                        foreach (MeasumentData data in s_measurments)
                            streamWriter.Write(data.s_abstandshalter + ToStringWithSeperator(data.d_HMLamda));
                        streamWriter.Write(Environment.NewLine);

                        streamWriter.Write(s[lineCount++]);
                        foreach (MeasumentData data in s_measurments)
                            streamWriter.Write(data.s_abstandshalter + ToStringWithSeperator(data.d_FWHMLamda));
                        streamWriter.Write(Environment.NewLine);
                        streamWriter.Write(Environment.NewLine);
                    }
                    else
                    {
                        streamWriter.Write(Environment.NewLine);
                    }

                    // Settings heading, then integration time, sensitivity text, drive level,
                    // status, duration, Tmax and saturation. ReadRef walks these rows strictly one
                    // after another, starting from the integration-time row, so their order must
                    // not change.
                    streamWriter.Write(s[lineCount++]);
                    streamWriter.Write(Environment.NewLine);

                    streamWriter.Write(s[lineCount++]);
                    foreach (MeasumentData data in s_measurments)
                        streamWriter.Write(data.s_abstandshalter + data.l_integrationszeit_t.ToString());
                    streamWriter.Write(Environment.NewLine);

                    streamWriter.Write(s[lineCount++]);
                    // Element 1 of empfindlichkeit_in_Messung holds the readable sensitivity text,
                    // written with "ä" as "ae". ReadRef rebuilds the short code in element 0 from
                    // this text.
                    foreach (MeasumentData data in s_measurments)
                        streamWriter.Write(data.s_abstandshalter + data.empfindlichkeit_in_Messung[1].Replace("ä", "ae"));
                    streamWriter.Write(Environment.NewLine);

                    // Drive level is written as a plain integer; ReadRef converts it with
                    // Convert.ToInt32, so any decimal text there would fail the import.
                    streamWriter.Write(s[lineCount++]);
                    foreach (MeasumentData data in s_measurments)
                        streamWriter.Write(data.s_abstandshalter + data.l_aussteuerungInProzent.ToString());
                    streamWriter.Write(Environment.NewLine);

                    // Status maps the three MeasStade values to localized words. ReadRef maps them
                    // back: "i.O.", "OK" or "O.K." gives OK, "Dos" gives notOK, anything else
                    // gives invalid.
                    streamWriter.Write(s[lineCount++]);
                    foreach (MeasumentData data in s_measurments)
                        if (data.mS_MeasurmentOK == MeasumentData.MeasStade.OK)
                            streamWriter.Write(data.s_abstandshalter + CSVText.s_ok);
                        else if (data.mS_MeasurmentOK == MeasumentData.MeasStade.notOK)
                            streamWriter.Write(data.s_abstandshalter + CSVText.s_DoseError);
                        else
                            streamWriter.Write(data.s_abstandshalter + CSVText.s_noValidMeas);
                    streamWriter.Write(Environment.NewLine);

                    // Duration is written in profile time units as sample count times interval:
                    // 120 samples at 0.5 give 60. ReadRef divides by the interval to get 120 back.
                    streamWriter.Write(s[lineCount++]);
                    foreach (MeasumentData data in s_measurments)
                        streamWriter.Write(data.s_abstandshalter + ToStringWithSeperator(data.l_messdauer_t * data.zeitverlauf_intervall));
                    streamWriter.Write(Environment.NewLine);

                    streamWriter.Write(s[lineCount++]);
                    foreach (MeasumentData data in s_measurments)
                        streamWriter.Write(data.s_abstandshalter + ToStringWithSeperator(data.t_zeitverlauf_Emax));
                    streamWriter.Write(Environment.NewLine);

                    // ReadRef treats this cell as true only when it contains "JA" or "YES".
                    streamWriter.Write(s[lineCount++]);
                    foreach (MeasumentData data in s_measurments)
                        if (data.saettigung == true)
                            streamWriter.Write(data.s_abstandshalter + CSVText.s_yes);
                        else
                            streamWriter.Write(data.s_abstandshalter + CSVText.s_no);
                    streamWriter.Write(Environment.NewLine);

                    // PAD 3.x and 3.3 files add band mode, averaging and trigger threshold rows.
                    // ReadRef reads them only when it finds the band mode label.
                    if (SGlobals.IS_PAD_3_3 || SGlobals.IS_PAD_3_X)
                    {
                        streamWriter.Write(s[lineCount++]);
                        foreach (MeasumentData data in s_measurments)
                            if (data.Band_Modus == true)
                                streamWriter.Write(data.s_abstandshalter + CSVText.s_yes);
                            else
                                streamWriter.Write(data.s_abstandshalter + CSVText.s_no);
                        streamWriter.Write(Environment.NewLine);

                        streamWriter.Write(s[lineCount++]);
                        foreach (MeasumentData data in s_measurments)
                            streamWriter.Write(data.s_abstandshalter + ToStringWithSeperator(data.Mittelung));
                        streamWriter.Write(Environment.NewLine);

                        streamWriter.Write(s[lineCount++]);
                        foreach (MeasumentData data in s_measurments)
                            streamWriter.Write(data.s_abstandshalter + ToStringWithSeperator(data.Triggerschwelle));
                        streamWriter.Write(Environment.NewLine + Environment.NewLine);
                    }
                    else
                    {
                        streamWriter.Write(Environment.NewLine);
                    }

                    // Spectrum table: label row, a header row with "[nm]" and one unit per
                    // measurement, then exactly 512 data rows.
                    streamWriter.Write(s[lineCount++] + Environment.NewLine);
                    streamWriter.Write("[nm]");
                    foreach (MeasumentData data in s_measurments)
                    {
                        if (data.b_newHeader == true)
                            streamWriter.Write(";[nm]");

                        // The per-nanometre unit is built from the irradiance unit, so "[W/m²]"
                        // becomes "[W/m2/nm]".
                        streamWriter.Write(";" + data.s_MeasUnitIrradiance.Replace("²", "2").Replace("]", "") + "/nm]");
                    }
                    streamWriter.Write(Environment.NewLine);
                    // Each row starts with the shared wavelength from PadInfos, and a measurement
                    // with b_newHeader repeats it in its own axis column. Every measurement's
                    // spectrum series must hold at least 512 points.
                    for (int i = 0; i < 512; i++)
                    {
                        streamWriter.Write(ToStringWithSeperator(pi.wellenlaenge[i]));
                        foreach (MeasumentData data in s_measurments)
                        {
                            if (data.b_newHeader == true)
                                streamWriter.Write(";" + ToStringWithSeperator(pi.wellenlaenge[i]));

                            streamWriter.Write(";" + ToStringWithSeperator(data.s_MeasSeries.Points[i].YValues[0]));
                        }
                        streamWriter.Write(Environment.NewLine);
                    }

                    streamWriter.Write(Environment.NewLine);
                    // Total irradiance profile table. The label is read without advancing
                    // lineCount; the increment after the table moves on to the range-profile
                    // label.
                    streamWriter.Write(s[lineCount] + Environment.NewLine);
                    streamWriter.Write("[s]");
                    foreach (MeasumentData data in s_measurments)
                    {
                        if (data.b_newHeader == true)
                            streamWriter.Write(";[s]");
                        streamWriter.Write(";" + data.s_MeasUnitIrradiance.Replace("²", "2"));
                    }
                    streamWriter.Write(Environment.NewLine);

                    // SGlobals.bytesProZeitMessung rows are written for every measurement. The
                    // first column holds times built from the first measurement's interval: 0.5
                    // gives 0, 0.5, 1.0 and so on. Measurements with their own axis column get
                    // their own times.
                    for (int i = 0; i < SGlobals.bytesProZeitMessung; i++)
                    {
                        if (s_measurments[0] != null)
                            streamWriter.Write(ToStringWithSeperator(i * s_measurments[0].zeitverlauf_intervall));
                        foreach (MeasumentData data in s_measurments)
                        {
                            if (data.b_newHeader == true && data != null)
                                streamWriter.Write(";" + ToStringWithSeperator(i * data.zeitverlauf_intervall));

                            // Profiles shorter than the table are padded with "0", so every column
                            // has the same row count.
                            if (i < data.s_IrradProfileSeries[0].Points.Count)
                                streamWriter.Write(";" + ToStringWithSeperator(data.s_IrradProfileSeries[0].Points[i].YValues[0]));
                            else
                                streamWriter.Write(";0");
                        }
                        streamWriter.Write(Environment.NewLine);
                    }

                    streamWriter.Write(Environment.NewLine);
                    // Moves to the label shared by the four range-profile tables; each table adds
                    // its range name and "']" to it.
                    lineCount++;

                    int getIndex = 0;
                    for (int j = 0; j < 4; j++)
                    {
                        streamWriter.Write(s[lineCount] + tmpUVbereichText[j] + "']" + Environment.NewLine);
                        streamWriter.Write("[s]");
                        // Series index per table: the first range name takes series 4 and the
                        // other three take series 1 to 3, since series 0 was already written as
                        // the total profile. Each table starts with a label and a header row and
                        // ends with a blank line, which is the stride ReadRef relies on.
                        if (j <= 0)
                        {
                            getIndex = 4;
                        }
                        else
                        {
                            getIndex = j;
                        }

                        foreach (MeasumentData data in s_measurments)
                        {
                            if (data.b_newHeader == true)
                                streamWriter.Write(";[s]");
                            streamWriter.Write(";" + data.s_MeasUnitIrradiance.Replace("²", "2"));
                        }
                        streamWriter.Write(Environment.NewLine);
                        // Same row count and zero padding as the total profile, so all five tables
                        // have equal length.
                        for (int i = 0; i < SGlobals.bytesProZeitMessung; i++)
                        {
                            if (s_measurments[0] != null)
                                streamWriter.Write(ToStringWithSeperator(i * s_measurments[0].zeitverlauf_intervall));
                            foreach (MeasumentData data in s_measurments)
                            {
                                if (data.b_newHeader == true)
                                    streamWriter.Write(";" + ToStringWithSeperator(i * data.zeitverlauf_intervall));
                                if (i < data.s_IrradProfileSeries[getIndex].Points.Count)
                                    streamWriter.Write(";" + ToStringWithSeperator(data.s_IrradProfileSeries[getIndex].Points[i].YValues[0]));
                                else
                                    streamWriter.Write(";0");
                            }
                            streamWriter.Write(Environment.NewLine);
                        }

                        streamWriter.Write(Environment.NewLine);
                    }
                    lineCount++;

                    // Closing flushes the writer; only after that does the export count as
                    // successful.
                    streamWriter.Close();
                    success = true;
                }
                catch (System.IO.IOException)
                {
                    // Only IOException is turned into an error message here; other exceptions
                    // leave the method.
                    s_error = LanguageR.AnnoText.e_ExportError;
                }
            }
            else
            {
                //Datei wurde nicht ausgewählt deswegen wird einfach beendet;
                success = true;
            }
            // success is false only on the two error paths above.
            return success;
        }

        /// <summary>
        /// Importiert Messungen als Referenzmessungen
        /// </summary>
        /// <returns>Liste der importierten Referenzmessungen</returns>
        public List<MeasumentData> RefMeasImport(PadInfos pi,int i_MeasNumberOffset)
        {
            // Returns an empty list, never null, when the dialog is cancelled or no file yields a
            // measurement.
            OpenFileDialog fs = new OpenFileDialog();
            List<MeasumentData> returnList = new List<MeasumentData>();

            fs.Filter = "CSV files (*.csv)|*.csv|All files (*.*)|*.*";
            // Several files can be picked at once; each one is parsed on its own.
            fs.Multiselect = true;

            if (fs.ShowDialog() == DialogResult.OK)
            {
                foreach (string file in fs.FileNames)
                {
                    // Each file's numbers continue after those of the files before it. A file
                    // that fails or is declined returns null and is skipped; its message stays in
                    // s_error unless a later file sets another one.
                    List<MeasumentData> fileMeasurements = ReadRef(file, pi, i_MeasNumberOffset + returnList.Count);
                    if(fileMeasurements != null)
                        foreach(MeasumentData data in fileMeasurements)
                            returnList.Add(data);
                }
            }

            return returnList;
        }

        /// <summary>
        /// Parses one exported file and returns the selected measurements as reference
        /// measurements. It returns null when the file cannot be read, holds no measurement, is a
        /// live export, the user declines or cancels, or any parse step throws. It also overwrites
        /// pi.wellenlaenge with the wavelengths found in the file.
        /// </summary>
        private List<MeasumentData> ReadRef(string sFileName, PadInfos pi, int i_MeasNumberOffset)
        {

            string[] s_data, lines, tmpLine, rowVersions;
            string ts_wert, t_wert;
            int m_isrefmeas = 0; //Zähler wieviele Referenzmessungen Enhalten sind.
            int MesrefeOfSet = 0; //verschiebung auf welche Spalte sich das aktuelle inhalte beziegen soll
            // Counts imported measurements and serves as their index in dataList.
            int i_refCount = 0;
            int OfSet = 0; // OfSet für das Auslesen der Messwerte
            int i_selIndex = -1; //nötig um die ausgewählten daten richtig Auszulsen
            // Rows read per time-profile table: 480, or 1800 once the wavelength section is found.
            int i_DatenAuszulesen = 480;
            int i_data = 0;
            // The i_caseset fields hold the row index of each section label found in the file.
            // Zero means not found, which the wavelength and band checks rely on.
            int i_casesetMeasTimeStamp = 0;
            int i_casesetcom = 0;
            int i_casesetWirk = 0;
            int i_casesetIrrad = 0;
            int i_casesetDose = 0;
            int i_casesetLamda = 0;
            int i_casesetIT = 0;
            int i_casesetSpec = 0;
            int i_casesetTimeTotal = 0;
            int i_casesetVIS = 0;
            int i_casesetBand = 0;

            List<MeasumentData> dataList = new List<MeasumentData>();
            // The selection dialog is created up front because its checked items are read inside
            // the parse loop after the dialog has closed.
            SelectImportMeas importform = new SelectImportMeas();

            try
            {
                // Open-and-close probe: a missing or locked file returns null with e_noImport
                // before parsing starts.
                System.IO.File.OpenRead(sFileName).Close();
            }
            catch
            {
                s_error = LanguageR.AnnoText.e_noImport;
                return null;
            }
            try
            {
                // The using declaration closes the reader on every return and exception below.
                using StreamReader reader = new StreamReader(sFileName);
                // Line endings are turned into "\n" first, so files with "\r\n" or "\n" endings
                // split into the same rows.
                lines = reader.ReadToEnd().Replace("\r\n", "\n").Split('\n');
                tmpLine = lines[0].Split(';');
                rowVersions = lines[1].Split(';');

                // Counts the non-empty cells of the first row. "Name label;'123;;'123" splits into
                // four cells, three of them non-empty, which gives two measurements after the
                // decrement below. Empty cells from ";;" separators are never counted.
                for (int i = 0; i < tmpLine.Length; i++)
                    if (tmpLine[i] != string.Empty) m_isrefmeas++;
                m_isrefmeas--;//weil am Anfang ein ";" steht

                // OfSet is the cell count of the first row, four in the example above, and bounds
                // the column loop.
                OfSet = tmpLine.Length;

                if (m_isrefmeas < 1)
                {
                    s_error = LanguageR.AnnoText.e_NoRefMeas;
                    return null;
                }
                else
                {
                    //Prüfung auf Live export
                    if (tmpLine[0].Contains("LIVE"))
                    {
                        // Files whose first cell contains "LIVE" are refused.
                        s_error = LanguageR.AnnoText.e_NoLiveImport;
                        return null;
                    }
                    else
                    {
                        //Prüfung auf selbes PAD-gerät
                        if (pi.aktConnect && tmpLine[1].Replace("'", "") != pi.uvpad_Serienummer)
                        {
                            // The user is asked only when a device is connected and the serial
                            // numbers differ. The resource holds text and caption separated by a
                            // literal "\t", with '$' standing for line breaks. Declining returns
                            // null with an empty error, so no message follows.
                            string[] warningParts = LanguageR.AnnoText.e_NotSamePadWarning.Replace("\\t", "\t").Split('\t');
                            if (MessageBox.Show(warningParts[0].Replace('$', '\n'), warningParts[1], MessageBoxButtons.YesNo, MessageBoxIcon.Hand) != DialogResult.Yes)
                            {
                                s_error = string.Empty;
                                return null;
                            }
                        }


                        dataList = new List<MeasumentData>(m_isrefmeas);
                        //das auslesen der Zellenpositionen
                        foreach (string line in lines)
                        {
                            // Finds each section by its German or English label; when a label
                            // occurs more than once, the last matching row wins.
                            if (line.Contains("Messdatum:") || line.Contains("Measurement date:"))
                                i_casesetMeasTimeStamp = i_data;
                            if (line.Contains("Kommentar:") || line.Contains("Comment:"))
                                i_casesetcom = i_data;
                            if (line.Contains("Verwendete Wirkfunktion:") || line.Contains("Used actinic function:"))
                                i_casesetWirk = i_data;
                            if (line.Contains("[Bestrahlungsstaerke]") || line.Contains("[Irradiance]"))
                                i_casesetIrrad = i_data;
                            if (line.Contains("[Bestrahlungsdosis]") || line.Contains("[Dose]"))
                                i_casesetDose = i_data;
                            if (line.Contains("[Wellenlängen]") || line.Contains("Wavelengths"))
                                i_casesetLamda = i_data;
                            if (line.Contains("Integrationszeit [ms]:") || line.Contains("Sampling rate [ms]:"))
                                i_casesetIT = i_data - 1;
                            if (line.Contains("Band Modus:") || line.Contains("Band Mode:"))
                                i_casesetBand = i_data;
                            if (line.Contains("[Spektrum]:") || line.Contains("[Spectrum]:"))
                                i_casesetSpec = i_data;
                            if (line.Contains("[Zeitverlauf 'Gesamt']") || line.Contains("[Irradiance profile 'Total']"))
                                i_casesetTimeTotal = i_data;
                            if (line.Contains("[Zeitverlauf 'VIS']") || line.Contains("[Irradiance profile 'VIS']"))
                                i_casesetVIS = i_data;
                            i_data++;
                        }

                        i_data = i_casesetSpec;
                        //Auslesen der Wellenlängen:
                        for (int i = 0; i < 512; i++)
                        {
                            // Wavelengths come from the first column of the 512 rows that start
                            // two rows below the spectrum label, after the label and the header
                            // row.
                            ts_wert = lines[i_data + 2 + i].Split(';')[0];
                            // Commas become points and the invariant culture parses, so files from
                            // both separator settings load. A non-numeric cell throws and ends in
                            // the catch below.
                            pi.wellenlaenge[i] = Convert.ToDouble(ts_wert.Replace(",", "."), CultureInfo.InvariantCulture);
                        }

                        i_data = i_casesetMeasTimeStamp;
                        i_refCount = 0;

                        // With a single measurement no dialog is shown, and that measurement is
                        // always imported.
                        if (m_isrefmeas > 1)
                        {
                            tmpLine = lines[i_data].Split(';');
                            s_data = lines[i_data + 1].Split(';');

                            // Adds one list entry per non-empty cell of the date row: the s_meas
                            // text, a running number, the date and the time from the row below.
                            // The entry order matches the column order that i_selIndex follows
                            // later.
                            for (int i = 1; i < tmpLine.Length; i++)
                            {
                                if (tmpLine[i] != string.Empty)
                                {
                                    i_refCount++;
                                    importform.cLB_Import.Items.Add(LanguageR.CSVText.s_meas + " " + i_refCount + ": " + tmpLine[i] + " " + s_data[i]);
                                }
                                
                            }

                            // Cancelling the dialog returns null without setting an error.
                            if (importform.ShowDialog() != DialogResult.OK)
                            {
                                return null;
                            }
                        }

                        // i_refCount restarts here, so from now on it counts only imported
                        // measurements.
                        i_refCount = 0;
                        //-----------------------------------Anfang Auslesen-------------------------------//
                        for (int k = 1; k < OfSet; k++) //beginnt bei 1; weil am Anfang ein ";" steht
                        {
                            
                            // Each non-empty cell of the first row marks a measurement column; in
                            // the example above k is 1 and 3. The same column index works for
                            // every later row because the export writes the same separators in all
                            // rows.
                            if (lines[0].Split(';')[k] != string.Empty)
                            {
                                MesrefeOfSet = k; //Wärend des Einlesens befindet sich in OfSet die nächste Messung. In MesrefeOfSet die jetztige.
                                i_selIndex++;
                                // i_selIndex advances for every measurement column, selected or
                                // not, so it keeps pointing at the matching checklist item.
                                if (m_isrefmeas <= 1 || importform.cLB_Import.CheckedItems.Contains(importform.cLB_Import.Items[i_selIndex]))
                                {
                                    dataList.Add(new MeasumentData());
                                    i_data = i_casesetMeasTimeStamp;
                                    // Numbers continue from the caller's offset: with offset 5,
                                    // three imported measurements get 5, 6 and 7.
                                    dataList[i_refCount].i_MesNumber = i_refCount + i_MeasNumberOffset;
                                    dataList[i_refCount].b_isRefMeas = true;

                                    //Auslesen der Messzeit
                                    ts_wert = lines[i_data].Split(';')[MesrefeOfSet];
                                    // Date and time come from two adjacent rows of the same column
                                    // and are parsed together below.
                                    t_wert = lines[i_data + 1].Split(';')[MesrefeOfSet];

                                    // A date with '/' is parsed as invariant, otherwise as German;
                                    // a pair that does not parse gives the default DateTime
                                    // instead of failing the import.
                                    if (ts_wert.Contains("/"))
                                    {
                                        if (!DateTime.TryParse(ts_wert + " " + t_wert, CultureInfo.InvariantCulture, DateTimeStyles.None, out dataList[i_refCount].dt_TimeStamp))
                                            dataList[i_refCount].dt_TimeStamp = new DateTime();
                                    }
                                    else if (!DateTime.TryParse(ts_wert + " " + t_wert, CultureInfo.CreateSpecificCulture("DE"), DateTimeStyles.None, out dataList[i_refCount].dt_TimeStamp))
                                    {
                                        dataList[i_refCount].dt_TimeStamp = new DateTime();
                                    }

                                    //auslesen der Messfolge
                                    i_data = i_casesetcom;
                                    // Restores line breaks that the export turned into "| ".
                                    dataList[i_refCount].s_kommentarINmessung = lines[i_data].Split(';')[MesrefeOfSet].Replace("| ", "\n");
                                    i_data = i_casesetWirk;
                                    dataList[i_refCount].wirkfunktionInMessung = lines[i_data].Split(';')[MesrefeOfSet];
                                    i_data = i_casesetIrrad;
                                    //Auslesen der Bestrahlungsstärkewerte
                                    ts_wert = lines[i_data++].Split(';')[MesrefeOfSet];
                                    dataList[i_refCount].s_MeasUnitIrradiance = ts_wert.Replace("2", "²");
                                    ts_wert = lines[i_data++].Split(';')[MesrefeOfSet];
                                    dataList[i_refCount].d_values_MaxBes_Total = Convert.ToDouble(ts_wert.Replace(",", "."), CultureInfo.InvariantCulture);

                                    ts_wert = lines[i_data++].Split(';')[MesrefeOfSet];
                                    dataList[i_refCount].d_values_MaxBes_MaxDosis = new double[8];
                                    dataList[i_refCount].d_values_MaxBes_MaxDosis[0] = Convert.ToDouble(ts_wert.Replace(",", "."), CultureInfo.InvariantCulture);
                                    ts_wert = lines[i_data++].Split(';')[MesrefeOfSet];
                                    dataList[i_refCount].d_values_MaxBes_MaxDosis[1] = Convert.ToDouble(ts_wert.Replace(",", "."), CultureInfo.InvariantCulture);
                                    ts_wert = lines[i_data++].Split(';')[MesrefeOfSet];
                                    dataList[i_refCount].d_values_MaxBes_MaxDosis[2] = Convert.ToDouble(ts_wert.Replace(",", "."), CultureInfo.InvariantCulture);
                                    ts_wert = lines[i_data].Split(';')[MesrefeOfSet];
                                    dataList[i_refCount].d_values_MaxBes_MaxDosis[3] = Convert.ToDouble(ts_wert.Replace(",", "."), CultureInfo.InvariantCulture);
                                    // Dose unit and total, then the four range doses into elements
                                    // 4 to 7 of the same array.
                                    i_data = i_casesetDose;
                                    ts_wert = lines[i_data++].Split(';')[MesrefeOfSet];
                                    dataList[i_refCount].s_MeasUnitDose = ts_wert.Replace("2", "²");
                                    ts_wert = lines[i_data++].Split(';')[MesrefeOfSet];
                                    dataList[i_refCount].d_values_MaxDosis_Total = Convert.ToDouble(ts_wert.Replace(",", "."), CultureInfo.InvariantCulture);

                                    ts_wert = lines[i_data++].Split(';')[MesrefeOfSet];
                                    dataList[i_refCount].d_values_MaxBes_MaxDosis[4] = Convert.ToDouble(ts_wert.Replace(",", "."), CultureInfo.InvariantCulture);
                                    ts_wert = lines[i_data++].Split(';')[MesrefeOfSet];
                                    dataList[i_refCount].d_values_MaxBes_MaxDosis[5] = Convert.ToDouble(ts_wert.Replace(",", "."), CultureInfo.InvariantCulture);
                                    ts_wert = lines[i_data++].Split(';')[MesrefeOfSet];
                                    dataList[i_refCount].d_values_MaxBes_MaxDosis[6] = Convert.ToDouble(ts_wert.Replace(",", "."), CultureInfo.InvariantCulture);
                                    ts_wert = lines[i_data].Split(';')[MesrefeOfSet];
                                    dataList[i_refCount].d_values_MaxBes_MaxDosis[7] = Convert.ToDouble(ts_wert.Replace(",", "."), CultureInfo.InvariantCulture);

                                    //Lamda Werte;
                                    if (i_casesetLamda != 0)
                                    {
                                        // Skips the section heading and reads peak, center, HM and
                                        // FWHM from the four rows below it; b_ShowLamda records
                                        // whether they were present.
                                        i_data = i_casesetLamda;
                                        i_data++;
                                        ts_wert = lines[i_data++].Split(';')[MesrefeOfSet];
                                        dataList[i_refCount].d_PeakLamda = Convert.ToDouble(ts_wert.Replace(",", "."), CultureInfo.InvariantCulture);
                                        ts_wert = lines[i_data++].Split(';')[MesrefeOfSet];
                                        dataList[i_refCount].d_CenterLamda = Convert.ToDouble(ts_wert.Replace(",", "."), CultureInfo.InvariantCulture);
                                        ts_wert = lines[i_data++].Split(';')[MesrefeOfSet];
                                        dataList[i_refCount].d_HMLamda = Convert.ToDouble(ts_wert.Replace(",", "."), CultureInfo.InvariantCulture);
                                        ts_wert = lines[i_data].Split(';')[MesrefeOfSet];
                                        dataList[i_refCount].d_FWHMLamda = Convert.ToDouble(ts_wert.Replace(",", "."), CultureInfo.InvariantCulture);
                                        dataList[i_refCount].b_ShowLamda = true;
                                        i_DatenAuszulesen = 1800;//weil spektrum meßung hätte derbe lang
                                    }
                                    else
                                        dataList[i_refCount].b_ShowLamda = false;

                                    // From the integration-time row on, rows are read in fixed
                                    // order; the integration time must be an integer cell.
                                    i_data = i_casesetIT;
                                    i_data++;
                                    ts_wert = lines[i_data++].Split(';')[MesrefeOfSet];
                                    dataList[i_refCount].l_integrationszeit_t = Convert.ToInt32(ts_wert);
                                    ts_wert = lines[i_data++].Split(';')[MesrefeOfSet];
                                    dataList[i_refCount].empfindlichkeit_in_Messung[1] = ts_wert;

                                    // Derives the short sensitivity code from the stored text by
                                    // comparing it with the localized words. The checks run in
                                    // this order and the first match wins: fixed low and fixed
                                    // high come before plain low, auto and high, and any other
                                    // text gives "(PD)".
                                    if (dataList[i_refCount].empfindlichkeit_in_Messung[1].Contains(LanguageR.CSVText.s_fixLow.Split(' ')[0]) &&
                                        dataList[i_refCount].empfindlichkeit_in_Messung[1].Contains(LanguageR.CSVText.s_low))
                                        dataList[i_refCount].empfindlichkeit_in_Messung[0] = "(f-)";
                                    else if (dataList[i_refCount].empfindlichkeit_in_Messung[1].Contains(LanguageR.CSVText.s_fixHigh.Split(' ')[0]) &&
                                        dataList[i_refCount].empfindlichkeit_in_Messung[1].Contains(LanguageR.CSVText.s_fixHigh.Split(' ')[2]))
                                        dataList[i_refCount].empfindlichkeit_in_Messung[0] = "(f+)";
                                    else if (dataList[i_refCount].empfindlichkeit_in_Messung[1].Contains(LanguageR.CSVText.s_low))
                                        dataList[i_refCount].empfindlichkeit_in_Messung[0] = "(n)";
                                    else if (dataList[i_refCount].empfindlichkeit_in_Messung[1].Contains(LanguageR.CSVText.s_auto))
                                        dataList[i_refCount].empfindlichkeit_in_Messung[0] = "(a)";
                                    else if (dataList[i_refCount].empfindlichkeit_in_Messung[1].Contains(LanguageR.CSVText.s_high))
                                        dataList[i_refCount].empfindlichkeit_in_Messung[0] = "(h)";
                                    else
                                        dataList[i_refCount].empfindlichkeit_in_Messung[0] = "(PD)";


                                    // Drive level must be an integer cell; the status row follows
                                    // and is mapped from its text.
                                    ts_wert = lines[i_data++].Split(';')[MesrefeOfSet];
                                    dataList[i_refCount].l_aussteuerungInProzent = Convert.ToInt32(ts_wert);

                                    ts_wert = lines[i_data++].Split(';')[MesrefeOfSet];
                                    if (ts_wert.Contains("i.O.") || ts_wert.Contains("OK") || ts_wert.Contains("O.K."))
                                        dataList[i_refCount].mS_MeasurmentOK = MeasumentData.MeasStade.OK;
                                    else if (ts_wert.Contains("Dos"))
                                        dataList[i_refCount].mS_MeasurmentOK = MeasumentData.MeasStade.notOK;
                                    else
                                        dataList[i_refCount].mS_MeasurmentOK = MeasumentData.MeasStade.invalid;

                                    // The profile interval is the difference between the values
                                    // of two adjacent rows at a fixed row index. Each measurement
                                    // reads its own time column: the nearest column left of
                                    // MesrefeOfSet whose cell in the first row is empty
                                    // (MeasExport adds one where the interval changes), else
                                    // column 0.
                                    int i_timeColumn = Math.Max(0, Array.LastIndexOf(lines[0].Split(';'), string.Empty, MesrefeOfSet));
                                    dataList[i_refCount].zeitverlauf_intervall =
                                        Convert.ToDouble(lines[601].Split(';')[i_timeColumn].Replace(",", "."), CultureInfo.InvariantCulture) -
                                        Convert.ToDouble(lines[600].Split(';')[i_timeColumn].Replace(",", "."), CultureInfo.InvariantCulture);

                                    ts_wert = lines[i_data++].Split(';')[MesrefeOfSet];
                                    // The duration row divided by that interval gives the sample
                                    // count, rounded to the nearest whole count: 60 / 0.5 gives
                                    // 120.
                                    dataList[i_refCount].l_messdauer_t =
                                        (long)Math.Round(Convert.ToDouble(ts_wert.Replace(",", "."), CultureInfo.InvariantCulture) / dataList[i_refCount].zeitverlauf_intervall);

                                    // When the row contains "Tmax", its value is read and the
                                    // position moves one row on. Otherwise Tmax is -1 and the same
                                    // row is read as saturation.
                                    ts_wert = lines[i_data].Split(';')[MesrefeOfSet];
                                    //Versionscheck, da die vorigen CSV Dateien diese Zeile nicht hatten
                                    if (lines[i_data].Contains("Tmax") == true)
                                    {
                                        dataList[i_refCount].t_zeitverlauf_Emax = Convert.ToDouble(ts_wert.Replace(",", "."), CultureInfo.InvariantCulture);
                                        i_data++;
                                    }
                                    else
                                        dataList[i_refCount].t_zeitverlauf_Emax = -1;

                                    // Saturation is true only for cells containing "JA" or "YES".
                                    ts_wert = lines[i_data++].Split(';')[MesrefeOfSet];
                                    dataList[i_refCount].saettigung = (ts_wert.Contains("JA") || ts_wert.Contains("YES")) ? true : false;


                                    //Versionscheck, da die vorigen CSV Dateien diese Zeile nicht hatten
                                    if (i_casesetBand != 0)
                                    {
                                        // Band mode, averaging and trigger threshold come from
                                        // three consecutive rows starting at the band-mode label;
                                        // b_ShowExtraSettings records whether they were present.
                                        i_data = i_casesetBand;
                                        ts_wert = lines[i_data++].Split(';')[MesrefeOfSet];
                                        dataList[i_refCount].Band_Modus = (ts_wert.Contains("JA") || ts_wert.Contains("YES")) ? true : false;
                                        ts_wert = lines[i_data++].Split(';')[MesrefeOfSet];
                                        dataList[i_refCount].Mittelung = Convert.ToInt32(ts_wert);
                                        ts_wert = lines[i_data].Split(';')[MesrefeOfSet];
                                        dataList[i_refCount].Triggerschwelle = Convert.ToSingle(ts_wert.Replace(",", "."), CultureInfo.InvariantCulture);

                                        dataList[i_refCount].b_ShowExtraSettings = true;
                                    }
                                    else
                                        dataList[i_refCount].b_ShowExtraSettings = false;

                                    //Spektralen Daten
                                    double[] spectraldaten = new double[512];
                                    // Reads 512 spectrum cells, starting two rows below the
                                    // spectrum label, after the label and the header row. Rows
                                    // with fewer than two cells give 0, and a cell that does not
                                    // parse also leaves 0, because TryParse writes 0 on failure.
                                    i_data = i_casesetSpec;
                                    i_data += 2;
                                    for (int i = 0; i < 512; i++)
                                    {
                                        tmpLine = lines[i_data++].Split(';');
                                        if (tmpLine.Length >= 2)
                                        {
                                            ts_wert = tmpLine[MesrefeOfSet];
                                            double.TryParse(ts_wert.Replace(",", "."), NumberStyles.Any, CultureInfo.InvariantCulture, out spectraldaten[i]);
                                        }
                                        else
                                            spectraldaten[i] = 0;
                                    }


                                    // The total profile starts two rows below its label, after the
                                    // header row. Rows with fewer than two cells, such as blank
                                    // lines, give 0; any other text must convert or the whole file
                                    // fails.
                                    i_data = i_casesetTimeTotal;
                                    i_data += 2;
                                    dataList[i_refCount].d_timeChart_array_Total = new double[i_DatenAuszulesen];
                                    for (int i = 0; i < i_DatenAuszulesen; i++)
                                    {
                                        tmpLine = lines[i_data++].Split(';');
                                        if (tmpLine.Length >= 2)
                                        {
                                            ts_wert = tmpLine[MesrefeOfSet];
                                            dataList[i_refCount].d_timeChart_array_Total[i] = Convert.ToDouble(ts_wert.Replace(",", "."), CultureInfo.InvariantCulture);
                                        }
                                        else
                                            dataList[i_refCount].d_timeChart_array_Total[i] = 0;
                                    }


                                    // The four range profiles follow the VIS label. Reading starts
                                    // one row above the label and adds three before each table,
                                    // which lands on the first data row. After N rows, the next
                                    // three rows are the blank line, label and header of the
                                    // following table.
                                    i_data = i_casesetVIS;
                                    int tableStart = i_data;
                                    double[] tmpdata = new double[i_DatenAuszulesen];
                                    dataList[i_refCount].d_timeChart_array_VIS = new double[i_DatenAuszulesen];
                                    dataList[i_refCount].d_timeChart_array_UVA = new double[i_DatenAuszulesen];
                                    dataList[i_refCount].d_timeChart_array_UVB = new double[i_DatenAuszulesen];
                                    dataList[i_refCount].d_timeChart_array_UVC = new double[i_DatenAuszulesen];
                                    i_data--;
                                    for (int j = 0; j < 4; j++)
                                    {
                                        // With the label at row 1000 and N = 480, data is read
                                        // from rows 1002 to 1481, and the next label sits at row
                                        // 1483. This stride reaches the next table only when each
                                        // table has exactly i_DatenAuszulesen rows.
                                        i_data += 3;
                                        tableStart = i_data;
                                        for (int i = 0; i < i_DatenAuszulesen; i++)
                                        {
                                            tmpLine = lines[i_data++].Split(';');
                                            if (tmpLine.Length >= 2)
                                            {
                                                ts_wert = tmpLine[MesrefeOfSet];
                                                tmpdata[i] = Convert.ToDouble(ts_wert.Replace(",", "."), CultureInfo.InvariantCulture);
                                            }
                                            else
                                                tmpdata[i] = 0;
                                        }
                                        // The target array is chosen by the table's label, two
                                        // rows above its first data row, so the four tables may
                                        // come in any order. A label without VIS, UVA or UVB fills
                                        // the UVC array.
                                        if (lines[tableStart - 2].Contains("VIS") == true)
                                            tmpdata.CopyTo(dataList[i_refCount].d_timeChart_array_VIS, 0);
                                        else if (lines[tableStart - 2].Contains("UVA") == true)
                                            tmpdata.CopyTo(dataList[i_refCount].d_timeChart_array_UVA, 0);
                                        else if (lines[tableStart - 2].Contains("UVB") == true)
                                            tmpdata.CopyTo(dataList[i_refCount].d_timeChart_array_UVB, 0);
                                        else
                                            tmpdata.CopyTo(dataList[i_refCount].d_timeChart_array_UVC, 0);


                                    }

                                    // FWversion takes the cell from the second file row, where
                                    // MeasExport writes the device version.
                                    dataList[i_refCount].FWversion = rowVersions[MesrefeOfSet];
                                    // Builds the spectrum series from the wavelengths read above
                                    // and this column's spectrum values.
                                    dataList[i_refCount].SetMeasdataSeries(pi.wellenlaenge, spectraldaten);

                                    // Advances only for imported columns, keeping i_refCount equal
                                    // to the index of the next dataList entry.
                                    i_refCount++;
                                }
                            }
                        }
                        //-----------------------------------Ende Auslesen-------------------------------//
                        reader.Close();
                    }
                }
            }
            catch
            {
                // Any exception during parsing discards every measurement of this file and stores
                // a load-error message built with the file name. Examples are an index past the
                // last row or column, or a cell that does not convert.
                s_error = SGlobals.getMBString(LanguageR.AnnoText.s_ErrorWhileLoad, new string[] { sFileName });
                dataList = null;
            }



            // Null on any failure; otherwise only the selected measurements, in column order.
            return dataList;
        }
    }
}
