/*
 * Exports a list of measurements to a semicolon-separated CSV file and imports such files back as
 * reference measurements. MeasExport writes one column per measurement, row by row: header rows
 * labelled from a '$'-separated resource string, then a 512-row spectrum block, then five 480-row
 * time-profile blocks (the total and four bands). RefMeasImport lets the user pick several files
 * and passes each one to ReadRef, carrying the measurement number on from file to file. ReadRef
 * finds some blocks by searching for label text and reads the rest at fixed row offsets, so its
 * layout must stay in step with what MeasExport writes. Neither path throws errors to its caller:
 * both put a message in one private field, which s_ERROR hands out once and then clears.
 */
using System;
using System.IO;
using System.Windows.Forms;
using UVpadViewer2_0.LanguageR;
using System.Text;
using System.Globalization;
using System.Collections.Generic;
using System.Windows.Forms.DataVisualization.Charting;
using UVpadViewer2_0;
using UVpadViewer2_0.PupUpForms;
using System.Reflection;

namespace UVpadViewer2_0
{
    /// <summary>
    /// The pending error text is the only state held between calls, so one instance can serve
    /// several exports and imports in turn.
    /// </summary>
    class SaveOndLoad
    {
        /// <summary>
        /// Empty means no pending message. It is set on failed exports and imports. When the user
        /// declines the other-device warning in ReadRef, it is set back to empty.
        /// </summary>
        private string s_error = String.Empty;
        /// <summary>
        /// Reading the property returns the pending message and resets it to empty, so a second
        /// read returns empty. Read it once, after a call that failed.
        /// </summary>
        public string s_ERROR
        {
            get
            {
                // String.Clone returns the same instance, but strings are immutable, so emptying
                // the field on the next line leaves the returned text unchanged.
                string returnSTring = (string)s_error.Clone();
                s_error = String.Empty;
                return returnSTring;
            }
        }

        // ################################################################

        public Boolean MeasExport(List<MeasumentData> s_measurments, PadInfos pi)
        {

            // Stays false only when the target cannot be opened or an IOException occurs while
            // writing. A cancelled dialog and a finished write both return true. Exceptions of
            // other types are not caught here; they reach the caller after the finally block has
            // closed the stream.
            Boolean RETURNvalue = false;
            SaveFileDialog saveFileDialog1 = new SaveFileDialog();

            // With at most one measurement, its timestamp in year-month-day_hour-minute-second
            // form is proposed as the file name. With several measurements no name is proposed.
            if(s_measurments.Count <= 1)
                saveFileDialog1.FileName = s_measurments[0].dt_TimeStamp.ToString("yyyyMMdd_HHmmss");
            saveFileDialog1.Filter = "csv files (*.csv)|*.csv";
            saveFileDialog1.FilterIndex = 2;
            // RestoreDirectory makes the dialog set the process's current directory back when it
            // closes.
            saveFileDialog1.RestoreDirectory = true;

            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                try{
                    // Opening for writing and closing at once checks that the chosen path can be
                    // written before any content is produced. On failure e_NoExport is stored and
                    // false is returned at once.
                    File.OpenWrite(saveFileDialog1.FileName).Close();
                } catch{
                    s_error = AnnoText.e_NoExport;
                    return false;
                }
                StreamWriter MyStream = null;
                try{
                    // FileMode.Create truncates an existing file. Encoding.Default writes in the
                    // system's default code page.
                    MyStream = new StreamWriter(new FileStream(saveFileDialog1.FileName, FileMode.Create), System.Text.Encoding.Default);

                    // Only the calibration date texts and the date format depend on this flag. The
                    // time and the numbers are formatted with the current culture.
                    int germanFormat = 0;
                    if (SGlobals.ausgewaehlteSprache == "DE")
                        germanFormat = 1;
                    // The row labels come from one '$'-separated resource string. Each label is
                    // taken in order through labelIndex, so the order of writes below must match
                    // the order of the labels in CSVText.s_RowHederAll.
                    String[] rowLabels = CSVText.s_RowHederAll.Replace("\r\n","").Split(new Char[] { '$' });                     // Split the Strng from HEADER

                    // The first measurement always shares the leading label column and never gets
                    // its own wavelength or time column.
                    s_measurments[0].s_abstandshalter = ";";
                    s_measurments[0].b_newHeader = false;
                    // A later measurement whose interval differs from the one before it gets ";;"
                    // and b_newHeader. For intervals 1, 1, 0.5, the third one starts with an empty
                    // cell and gets its own time column in the profile blocks. ReadRef relies on
                    // that empty cell in the first row to find each measurement's time column.
                    if (s_measurments.Count > 1)
                    {
                        for (int i = 1; i < s_measurments.Count; i++)
                        {
                            if (s_measurments[i].zeitverlauf_intervall != s_measurments[i - 1].zeitverlauf_intervall){   // if not the same intervall
                                s_measurments[i].s_abstandshalter = ";;";                               // next CVS column with an empty 
                                s_measurments[i].b_newHeader = true;                                    // and new timing columns
                            } else {
                                s_measurments[i].b_newHeader = false;
                            }
                        }
                    }

                    int labelIndex = 0;
                    // First row: device name and first label, then the serial number once per
                    // measurement. ReadRef counts the non-empty cells of this row, rejects a first
                    // cell containing "LIVE", and compares cell 1 with the connected serial
                    // number.
                    MyStream.Write(pi.geraeteName + " " + rowLabels[labelIndex++]);
                    foreach (MeasumentData md in s_measurments)  {
                        MyStream.Write(md.s_abstandshalter + pi.uvpad_Serienummer);
                    }
                    // Device version row. The label comes before the device name here, the reverse
                    // of the first row.
                    MyStream.Write("\r\n" + rowLabels[labelIndex++] + " " + pi.geraeteName + ":");
                    foreach (MeasumentData md in s_measurments){
                        MyStream.Write(md.s_abstandshalter + pi.geraeteVersion);
                    }
                    MyStream.Write("\r\n" + rowLabels[labelIndex++]);

                    String GUIvers = Assembly.GetExecutingAssembly().GetName().Version.ToString(); // has A.B.C.D
                    GUIvers = GUIvers.Remove(GUIvers.LastIndexOf('.')); // remove last .X
                    foreach (MeasumentData md in s_measurments){
                        MyStream.Write(md.s_abstandshalter + GUIvers);
                    }

                    // Calibration start and end texts are written once per measurement column, in
                    // the chosen language.
                    MyStream.Write("\r\n" + rowLabels[labelIndex++]);
                    foreach (MeasumentData md in s_measurments){
                        if (germanFormat == 1)
                        { MyStream.Write(md.s_abstandshalter + pi.uvpad_kali_am_de); }
                        else
                        { MyStream.Write(md.s_abstandshalter + pi.uvpad_kali_am_en); }
                    }
                    MyStream.Write("\r\n" + rowLabels[labelIndex++]);
                    foreach (MeasumentData md in s_measurments){
                        if (germanFormat == 1)
                        { MyStream.Write(md.s_abstandshalter + pi.uvpad_kali_bis_de); }
                        else
                        { MyStream.Write(md.s_abstandshalter + pi.uvpad_kali_bis_en); }
                    }
                    // The label ends with a line break, so each action-function row below starts
                    // at the beginning of a line.
                    MyStream.Write("\r\n" + rowLabels[labelIndex++] + "\r\n");

                    // action functions
                    int wirkfunktionRows = 0;
                    // The label gets an index suffix, for example "...0]:". A single label serves
                    // all action functions, so labelIndex is advanced once after the loop.
                    for (int i = 0; i < pi.anzahlVorhandeneWirkfunktionen; i++)
                    {
                        // One row per action function is written, labelled with the running index.
                        MyStream.Write(rowLabels[labelIndex] + i.ToString() + "]:");
                        foreach (MeasumentData md in s_measurments)
                        {
                            // The value comes from the device information, not from the
                            // measurement, so every column of a row holds the same text.
                            MyStream.Write(md.s_abstandshalter + pi.wirkfunktionALLE[wirkfunktionRows]);
                        }
                        MyStream.Write("\r\n");
                        wirkfunktionRows++;
                    }

                    // Blank rows pad the block to at least three rows. For example, with one
                    // action function two blank lines follow. ReadRef finds the date row by
                    // searching for its label, so this block's height does not shift the import.
                    if (wirkfunktionRows < 3)
                    {
                        for (; wirkfunktionRows < 3; wirkfunktionRows++)
                        {
                            MyStream.Write("\r\n");
                        }
                    }
                    MyStream.Write("\r\n");
                    labelIndex++;


                    // Date row. German formatting gives day.month.year. Invariant formatting gives
                    // month/day/year. ReadRef picks the parsing culture by looking for '/'.
                    MyStream.Write(rowLabels[labelIndex++]);
                    foreach (MeasumentData md in s_measurments){
                        if (germanFormat == 1)
                        { MyStream.Write(md.s_abstandshalter + md.dt_TimeStamp.ToString("d", CultureInfo.GetCultureInfo("DE"))); } // "dd.MM.yyyy";
                        else {
                            MyStream.Write(md.s_abstandshalter + md.dt_TimeStamp.ToString("d", CultureInfo.InvariantCulture));   // others if english
                        }
                    }
                    // The time uses the current culture's long time pattern. ReadRef parses the
                    // date and time together in the culture it picked for the date.
                    MyStream.Write("\r\n" + rowLabels[labelIndex++]);
                    foreach (MeasumentData md in s_measurments){
                        MyStream.Write(md.s_abstandshalter + md.dt_TimeStamp.ToString("T"));
                    }
                    MyStream.Write("\r\n" + rowLabels[labelIndex++]);

                    foreach (MeasumentData md in s_measurments) {
                        // Line breaks would split the cell across CSV rows, so they become "| ".
                        // The importer turns "| " back into "\n". Semicolons would split it into
                        // extra CSV cells, so they are turned into commas.
                        MyStream.Write(md.s_abstandshalter + md.s_kommentarINmessung.Replace("\r","").Replace("\n","| ").Replace(";", ","));
                    }

                    // The measurement's action function text. ReadRef stores this cell as it
                    // stands and does not turn "| " back into a line break.
                    MyStream.Write("\r\n" + rowLabels[labelIndex++]);
                    foreach (MeasumentData md in s_measurments){
                        MyStream.Write(md.s_abstandshalter + md.wirkfunktionInMessung.Replace("\r\n", "| "));
                    }
                    // The blank row here is skipped on import by the first "empty row" step in
                    // ReadRef.
                    MyStream.Write("\r\n\r\n"+ rowLabels[labelIndex++]);
                    foreach (MeasumentData md in s_measurments){
                        // "²" becomes "2" for the file, and ReadRef turns every "2" back into "²".
                        // For example, "W/m²" is written as "W/m2" and read back as "W/m²".
                        MyStream.Write(md.s_abstandshalter + md.s_MeasUnitIrradiance.Replace("²", "2"));
                    }
                    MyStream.Write("\r\n"+ rowLabels[labelIndex++]);
                    foreach (MeasumentData md in s_measurments)
                    {    MyStream.Write(md.s_abstandshalter + md.d_values_MaxBes_Total.ToString());  }
                    MyStream.Write("\r\n");


                    // The four band names label the E and D rows and are appended to the titles of
                    // the band profile blocks.
                    string[] wavelengthBandName = { pi.UVbereich_E1_GUI_Text, pi.UVbereich_E2_GUI_Text , pi.UVbereich_E3_GUI_Text, pi.UVbereich_E4_GUI_Text };

                    // E rows use entries 0 to 3 of the eight-entry array. The D rows below use
                    // entries 4 to 7, and ReadRef fills the same entries in the same order.
                    for (int i = 0; i < 4; i++)
                    {
                        MyStream.Write("E(" + wavelengthBandName[i] + "):");

                        foreach (MeasumentData md in s_measurments)
                        {
                            MyStream.Write(md.s_abstandshalter + md.d_values_MaxBes_MaxDosis[i].ToString());
                        }
                        MyStream.Write("\r\n");
                    }

                    // Blank row and dose unit row, followed by the total dose row.
                    MyStream.Write("\r\n"+ rowLabels[labelIndex++]);
                    foreach (MeasumentData md in s_measurments){
                        MyStream.Write(md.s_abstandshalter + md.s_MeasUnitDose.Replace("²", "2"));
                    }
                    MyStream.Write("\r\n"+ rowLabels[labelIndex++]);
                    foreach (MeasumentData md in s_measurments)
                    { MyStream.Write(md.s_abstandshalter + md.d_values_MaxDosis_Total.ToString()); }
                    MyStream.Write("\r\n");


                    // D rows read entry i + 4, so band 2 takes entry 6.
                    for (int i = 0; i < 4; i++)
                    {
                        MyStream.Write("D(" + wavelengthBandName[i] + "):");

                        foreach (MeasumentData md in s_measurments)
                        {
                            MyStream.Write(md.s_abstandshalter + md.d_values_MaxBes_MaxDosis[i + 4].ToString());
                        }
                        MyStream.Write("\r\n");
                    }

                    MyStream.Write("\r\n" + rowLabels[labelIndex++]);
                    foreach (MeasumentData md in s_measurments) {
                        MyStream.Write(md.s_abstandshalter + md.l_integrationszeit_t.ToString());
                    }
                    // Entry 1 holds the sensitivity text. ReadRef derives entry 0, a short code,
                    // from this text.
                    MyStream.Write("\r\n" + rowLabels[labelIndex++]);
                    foreach (MeasumentData md in s_measurments){
                        MyStream.Write(md.s_abstandshalter + md.empfindlichkeit_in_Messung[1]);
                    }
                    MyStream.Write("\r\n" + rowLabels[labelIndex++]);
                    foreach (MeasumentData md in s_measurments){
                        MyStream.Write(md.s_abstandshalter + md.l_aussteuerungInProzent.ToString());
                    }
                    // Three states are written as three texts. ReadRef maps them back by
                    // substring: an OK marker, text containing "Dos", or anything else.
                    MyStream.Write("\r\n" + rowLabels[labelIndex++]);
                    foreach (MeasumentData md in s_measurments){
                        if (md.mS_MeasurmentOK == MeasumentData.MeasStade.OK)
                        { MyStream.Write(md.s_abstandshalter + CSVText.s_ok); }
                        else if (md.mS_MeasurmentOK == MeasumentData.MeasStade.notOK)
                        { MyStream.Write(md.s_abstandshalter + CSVText.s_DoseError); }
                        else
                        { MyStream.Write(md.s_abstandshalter + CSVText.s_noValidMeas); }
                    }
                    // Duration = sample count times interval. For example, 240 samples at 0.5 give
                    // 120. ReadRef divides by the interval and rounds to get the count back.
                    MyStream.Write("\r\n" + rowLabels[labelIndex++]);
                    foreach (MeasumentData md in s_measurments){
                        MyStream.Write(md.s_abstandshalter + (md.l_messdauer_t * md.zeitverlauf_intervall).ToString());
                    }
                    // The time of maximum irradiance. ReadRef treats this row as optional and
                    // detects it by the text "Tmax" in the row.
                    MyStream.Write("\r\n" + rowLabels[labelIndex++]);
                    foreach (MeasumentData md in s_measurments){
                        MyStream.Write(md.s_abstandshalter + md.t_zeitverlauf_Emax.ToString());
                    }
                    MyStream.Write("\r\n" + rowLabels[labelIndex++]);
                    foreach (MeasumentData md in s_measurments){
                        if (md.saettigung)
                        { MyStream.Write(md.s_abstandshalter + CSVText.s_yes); }
                        else
                        { MyStream.Write(md.s_abstandshalter + CSVText.s_no); }
                    }

                    // Blank line, then the spectrum label. ReadRef searches for "[Spektrum]:" or
                    // "[Spectrum]:" and skips two lines to reach the first value row.
                    MyStream.Write("\r\n\r\n" + rowLabels[labelIndex++]);
                    MyStream.Write("\r\n"+"[nm]");
                    foreach (MeasumentData md in s_measurments) {
                        // An extra "[nm]" header goes in front of each measurement that starts a
                        // new header. This matches the extra wavelength column written in the rows
                        // below.
                        if (md.b_newHeader)
                            MyStream.Write(";[nm]");
                        // The unit loses any "]" and gets "/nm" inside brackets. For example,
                        // "W/m²" gives "[W/m2/nm]".
                        MyStream.Write(";[" + md.s_MeasUnitIrradiance.Replace("²", "2").Replace("]","")+ "/nm]");
                    }
                    MyStream.Write("\r\n");
                    // Exactly 512 rows, one per wavelength. pi.wellenlaenge and every spectrum
                    // series must hold at least 512 entries.
                    for (int i = 0; i < 512; i++)
                    {
                        // The first cell is the wavelength. ReadRef reads this column back into
                        // pi.wellenlaenge.
                        MyStream.Write(pi.wellenlaenge[i]);
                        foreach (MeasumentData md in s_measurments){
                            if (md.b_newHeader)
                                MyStream.Write(";" + pi.wellenlaenge[i].ToString());
                            MyStream.Write(";" + md.s_MeasSeries.Points[i].YValues[0].ToString());      // Values
                        }
                        MyStream.Write("\r\n");
                    }

                    // The total-profile label is written without advancing labelIndex. The label
                    // is advanced after the 480 rows, so the band blocks use the next label.
                    MyStream.Write("\r\n" + rowLabels[labelIndex]);
                    MyStream.Write("\r\n" + "[s]");
                    foreach (MeasumentData md in s_measurments){
                        if (md.b_newHeader)
                            MyStream.Write(";[s]");
                        MyStream.Write(";" + md.s_MeasUnitIrradiance.Replace("²", "2"));
                    }
                    MyStream.Write("\r\n");

                    // 480 rows. The first cell is u times the first measurement's interval; for
                    // example, u = 3 at 0.5 gives 1.5. ReadRef subtracts the time cells of
                    // lines[600] from those of lines[601] to get each interval back.
                    for (int u = 0; u < 480; u++)
                    {
                        if (s_measurments[0] != null)               // only frist Time
                            MyStream.Write((u * s_measurments[0].zeitverlauf_intervall).ToString());
                        foreach (MeasumentData md in s_measurments)
                        {
                            if (md.b_newHeader)
                            {
                                if (md != null)
                                    MyStream.Write(";" + (u * md.zeitverlauf_intervall).ToString());
                            }
                            // A profile with fewer than 480 points is padded with "0" cells, so
                            // every row has the same number of columns.
                            if (u < md.s_IrradProfileSeries[0].Points.Count)
                            { MyStream.Write(";" + md.s_IrradProfileSeries[0].Points[u].YValues[0].ToString()); }
                            else
                            { MyStream.Write(";" + "0"); }
                        }
                        MyStream.Write("\r\n");
                    }
          
  
                    MyStream.Write("\r\n");
                    // One shared label serves all four band blocks, so labelIndex moves on once,
                    // here.
                    labelIndex++;

     
                    int wavelengthBandOfferset = 0;
                    for (int i = 0; i < 4; i++)
                    {
                        // Title row: the label, then the band name, then "']". ReadRef reads the
                        // band back from this title, two lines above the first data row, by
                        // looking for "VIS", "UVA" or "UVB"; any other title counts as UVC.
                        MyStream.Write(rowLabels[labelIndex] + wavelengthBandName[i] + "']" + "\r\n");
                        MyStream.Write("[s]");
                        // Band name 0 is paired with profile series 4. Band names 1 to 3 are
                        // paired with series 1 to 3. Series 0 is the total written above.
                        if (i <= 0)
                        { wavelengthBandOfferset = 4; }
                        else
                        { wavelengthBandOfferset = i; }

                        foreach (MeasumentData md in s_measurments){
                            if (md.b_newHeader){
                                MyStream.Write(";[s]");
                            }
                            MyStream.Write(";" + md.s_MeasUnitIrradiance.Replace("²", "2"));
                        }
                        MyStream.Write("\r\n");

                        for (int u = 0; u < 480; u++){
                            if (s_measurments[0] != null) {
                                MyStream.Write((u * s_measurments[0].zeitverlauf_intervall).ToString());
                            }
                            foreach (MeasumentData md in s_measurments)
                            {
                                if (md.b_newHeader) {
                                    MyStream.Write(";" + (u * md.zeitverlauf_intervall).ToString());
                                }
                                if (u < md.s_IrradProfileSeries[wavelengthBandOfferset].Points.Count)
                                { MyStream.Write(";" + md.s_IrradProfileSeries[wavelengthBandOfferset].Points[u].YValues[0].ToString()); }
                                else
                                { MyStream.Write(";" + "0"); }
                            }
                            MyStream.Write("\r\n");
                        }
                        // The blank line after each block, together with the title and header
                        // lines, gives the three-line gap that ReadRef skips before each band.
                        MyStream.Write("\r\n");
                    }
                    
                    // Closing here flushes the written text. The finally block's second Close has
                    // no further effect.
                    MyStream.Close();
                    RETURNvalue = true;
                }
                catch(IOException){
                    // Only IOException is reported this way. RETURNvalue stays false.
                    s_error = AnnoText.e_ExportError;
                }
                finally{
                    // Closes the file on every path, also when writing failed; a failed write
                    // is already reported through s_error.
                    try { if (MyStream != null) MyStream.Close(); } catch (IOException) { }
                }
            }
            else {
                // A cancelled dialog counts as success and leaves no message.
                RETURNvalue = true;
            }

            return RETURNvalue;
        }       // End MeasExport

        // ################################################################
        // ################################################################

        public List<MeasumentData> RefMeasImport(PadInfos pi, int i_MeasNumberOffset)
        {

            // Several files can be chosen. Each file is read separately, in the order the dialog
            // returns them.
            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            List<MeasumentData> ret_Data = new List<MeasumentData>();

            openFileDialog1.Filter = "CSV files (*.csv)|*.csv|All files (*.*)|*.*";
            openFileDialog1.Multiselect = true;

            // A cancelled dialog returns an empty list, not null.
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                foreach (String sFile in openFileDialog1.FileNames)
                {
                    // i_MeasNumberOffset advances by each file's measurements, so numbering goes on
                    // across the files.
                    List<MeasumentData> singleFileMeasData = ReadRef(sFile, pi, i_MeasNumberOffset);
                    // A file that fails returns null and is skipped. Its message stays in the
                    // single error field, where a later failure overwrites it.
                    if (singleFileMeasData != null)
                    {
                        foreach (MeasumentData dataSingle in singleFileMeasData)
                        { ret_Data.Add(dataSingle); }
                        i_MeasNumberOffset += singleFileMeasData.Count;
                    }
                }
            }

            // The result holds the measurements of all files that loaded, in file order.
            return ret_Data;
        }       // End RefMeasImport
        // ################################################################
        // ################################################################

        private List<MeasumentData> ReadRef(string sFileName, PadInfos pi, int i_MeasNumberOffset)
        {
            String[] arrActualLine;
            int i_importDataCounter = 0;
            int measIndex = 0;
            int i_number_of_lines_in_CSV_header = 0; 
            int column;
            int lineIndex;
            // Starts at -1 so that the first non-empty measurement column gets list index 0.
            int itemIndex = -1;

            List<MeasumentData> data = new List<MeasumentData>();
            // The selection dialog is created before the try block and disposed in its finally
            // block, so it is released on every return, including the early ones.
            PupUpForms.SelectImportMeas pop = new PupUpForms.SelectImportMeas();
            try{
                // Opening and closing the file checks that it can be read. On failure e_noImport
                // is stored and null is returned.
                File.OpenRead(sFileName).Close();
            }
            catch{
                s_error = AnnoText.e_noImport;
                return null;
            }
            try{
                StreamReader MyReadStream = new StreamReader(sFileName);

                // -> read file
                String sResult = MyReadStream.ReadToEnd();
                // The whole file is read, so the reader is closed before any early return.
                MyReadStream.Close();

                // -> replace linebrake with new linebrake
                sResult=sResult.Replace("\r\n", "\n");
                // A file that ends with a line break gives one more, empty, entry at the end of
                // the array.
                String[] lines = sResult.Split(new Char[] { '\n' });

                // -> get number of measurments
                String[] firstLineArray = lines[0].Split(new Char[] { ';' });
                // Non-empty cells of the first row, minus one for the label cell, give the
                // measurement count. For "A;B;B;;B" that is 4 - 1 = 3; the empty cell written
                // before a new time column is not counted.
                i_importDataCounter = 0;
                for (int i = 0; i < firstLineArray.Length; i++)
                {   if (firstLineArray[i] != String.Empty){
                        i_importDataCounter++;
                    }
                }

                i_importDataCounter--;
                // -> > set number of columns
                int numberOfColumnsInTHISfile = firstLineArray.Length;

                // -> test
                if (i_importDataCounter < 1){
                    s_error = AnnoText.e_NoRefMeas;
                    return null;
                }
                // A first cell containing "LIVE" marks a file this import refuses, with
                // e_NoLiveImport.
                if (firstLineArray[0].Contains("LIVE")){
                    s_error = AnnoText.e_NoLiveImport;
                    return null;
                }

                // -> message box: another pad
                if (pi.aktConnect && firstLineArray[1] != pi.uvpad_Serienummer){
                    // The resource holds the message and the caption, separated by a literal "\t".
                    // The sequence is turned into a real tab and split: part 0 is the text, part 1
                    // the caption.
                    string s_message = AnnoText.e_NotSamePadWarning.Replace(@"\t","\t");
                    // Asked only while a device is connected and cell 1 differs from its serial
                    // number. Any answer other than Yes clears the message and returns null, so
                    // RefMeasImport skips the file silently.
                    if (MessageBox.Show(s_message.Split(new Char[] { '\t' })[0], s_message.Split(new Char[] { '\t' })[1], MessageBoxButtons.YesNo, MessageBoxIcon.Error) != DialogResult.Yes)
                    { s_error = String.Empty; return null; }
                }

                // -> create arrys
                data = new List<MeasumentData>(i_importDataCounter);

                // -> go to spectrum
                foreach (string tempLine in lines){
                    // Counts the lines before the spectrum label. If no label is found, the
                    // counter equals the line count, and the reads below fail into the catch
                    // block.
                    if (tempLine.Contains("[Spektrum]:") || tempLine.Contains("[Spectrum]:")){
                        break;
                    }
                    i_number_of_lines_in_CSV_header++;
                }
                // Adding 2 skips the label line and the "[nm]" header line, giving the first value
                // row.
                i_number_of_lines_in_CSV_header += 2;
                // Overwrites the shared pi.wellenlaenge with this file's 512 wavelengths. Each
                // imported file replaces the values of the one before.
                for (int i = 0; i < 512; i++) {
                    arrActualLine = lines[i_number_of_lines_in_CSV_header + i].Split(new Char[] { ';' });
                    String sTemp = arrActualLine[0];
                    pi.wellenlaenge[i] = Convert.ToDouble(sTemp.Replace(",", "."), CultureInfo.InvariantCulture);  // -> create wavelength array
                }

                // -> go to measurement date
                i_number_of_lines_in_CSV_header = 0;
                // Finds the date row by its German or English label. Every per-measurement field
                // is read from this row onward at fixed offsets.
                foreach (String tempLine in lines){
                    if (tempLine.Contains("Messdatum:") || tempLine.Contains("Measurement date:")){
                        break;
                    }
                    i_number_of_lines_in_CSV_header++;
                }

                // -> function to feel the pop up window for selection
                measIndex = 0;
                // With a single measurement no dialog is shown, and the measurement is always
                // imported.
                if (i_importDataCounter > 1) {
                    String[] dateCells = lines[i_number_of_lines_in_CSV_header].Split(new Char[] { ';' });
                    String[] timeCells = lines[i_number_of_lines_in_CSV_header + 1].Split(new Char[] { ';' });
                    // Starts at 1 to skip the label cell. measIndex here only numbers the list
                    // items for display.
                    for (int i = 1; i < dateCells.Length; i++) {
                        if (dateCells[i] != String.Empty){
                            measIndex++;
                            // One list item per non-empty date cell, labelled with the date and
                            // the time from the row below. Items appear in column order, which the
                            // loop below depends on.
                            pop.cLB_Import.Items.Add(CSVText.s_meas + " " + measIndex.ToString() + ": " + dateCells[i] + " " + timeCells[i]);
                        }
                    }

                    //show up
                    if (pop.ShowDialog() != DialogResult.OK){  // load component inside funciton
                        // Cancelling the selection returns null without setting a message.
                        return null;
                    }
                }
                // Reset, so measIndex from here on counts the imported measurements and indexes
                // data.
                measIndex = 0;

                // get data
                for (int i = 1; i < numberOfColumnsInTHISfile; i++)
                {
                    // itemIndex counts the non-empty measurement columns, so itemIndex is the
                    // index of the matching list item. measIndex counts only the imported measurements.
                    if (lines[0].Split(new Char[] { ';' })[i] != String.Empty)
                    {
                        column = i;
                        itemIndex++;
                        // Each item text holds its own running number, so Contains matches only
                        // the intended item. itemIndex matches the list only while the non-empty
                        // cells of the first row and of the date row lie in the same columns, as
                        // MeasExport writes them.
                        if (i_importDataCounter <= 1 || pop.cLB_Import.CheckedItems.Contains(pop.cLB_Import.Items[itemIndex]))
                        {

                            // Every read below moves lineIndex one row down, so the reads must
                            // follow MeasExport's row order from the date row on.
                            lineIndex = i_number_of_lines_in_CSV_header;
                            data.Add(new MeasumentData());
                            // The number continues from the caller's offset. With offset 3, the
                            // second imported measurement gets 4.
                            data[measIndex].i_MesNumber = measIndex + i_MeasNumberOffset;
                            data[measIndex].b_isRefMeas = true;

                            string sTemp = lines[lineIndex++].Split(new Char[] { ';' })[column];    // date
                            string sTemp2 = lines[lineIndex++].Split(new Char[] { ';' })[column];     // time
                            // A '/' marks the month/day/year form of the invariant culture. Other
                            // dates are parsed as German. A failed parse leaves default(DateTime),
                            // and the import goes on.
                            if (sTemp.Contains("/"))
                            {
                                if (!DateTime.TryParse(sTemp + " " + sTemp2, CultureInfo.InvariantCulture, DateTimeStyles.None, out data[measIndex].dt_TimeStamp))
                                { data[measIndex].dt_TimeStamp = default(DateTime); }
                            }
                            else
                            {
                                if (!DateTime.TryParse(sTemp + " " + sTemp2, CultureInfo.CreateSpecificCulture("DE"), DateTimeStyles.None, out data[measIndex].dt_TimeStamp))
                                { data[measIndex].dt_TimeStamp = default(DateTime); }
                            }

                            data[measIndex].s_kommentarINmessung = lines[lineIndex++].Split(new Char[] { ';' })[column].Replace("| ", "\n");   // comment

                            // The action function cell is stored as written, without converting "|
                            // ".
                            data[measIndex].wirkfunktionInMessung = lines[lineIndex++].Split(new Char[] { ';' })[column];   // action unit

                            lineIndex++;    // empty row

                            sTemp = lines[lineIndex++].Split(new Char[] { ';' })[column];  // Bestrahlungsstärke Max Gesamt
                            // Undoes the export's "²" to "2" replacement by turning every "2" into
                            // "²".
                            data[measIndex].s_MeasUnitIrradiance = sTemp.Replace("2", "²");

                            sTemp = lines[lineIndex++].Split(new Char[] { ';' })[column];
                            data[measIndex].d_values_MaxBes_Total = Convert.ToDouble(sTemp.Replace(",", "."), CultureInfo.InvariantCulture);

                            //  E and D of each wavelength band
                            sTemp = lines[lineIndex++].Split(new Char[] { ';' })[column];
                            // Eight entries, E at 0 to 3 and D at 4 to 7, in the order MeasExport
                            // writes them.
                            data[measIndex].d_values_MaxBes_MaxDosis = new double[8];
                            data[measIndex].d_values_MaxBes_MaxDosis[0] = Convert.ToDouble(sTemp.Replace(",", "."), CultureInfo.InvariantCulture);

                            sTemp = lines[lineIndex++].Split(new Char[] { ';' })[column];
                            data[measIndex].d_values_MaxBes_MaxDosis[1] = Convert.ToDouble(sTemp.Replace(",", "."), CultureInfo.InvariantCulture);

                            sTemp = lines[lineIndex++].Split(new Char[] { ';' })[column];
                            data[measIndex].d_values_MaxBes_MaxDosis[2] = Convert.ToDouble(sTemp.Replace(",", "."), CultureInfo.InvariantCulture);

                            sTemp = lines[lineIndex++].Split(new Char[] { ';' })[column];
                            data[measIndex].d_values_MaxBes_MaxDosis[3] = Convert.ToDouble(sTemp.Replace(",", "."), CultureInfo.InvariantCulture);

                            lineIndex++;    // empty row

                            //  Dose
                            sTemp = lines[lineIndex++].Split(new Char[] { ';' })[column];
                            data[measIndex].s_MeasUnitDose = sTemp.Replace("2", "²");

                            sTemp = lines[lineIndex++].Split(new Char[] { ';' })[column];
                            data[measIndex].d_values_MaxDosis_Total = Convert.ToDouble(sTemp.Replace(",", "."), CultureInfo.InvariantCulture);

                            // Dosis
                            sTemp = lines[lineIndex++].Split(new Char[] { ';' })[column];
                            data[measIndex].d_values_MaxBes_MaxDosis[4] = Convert.ToDouble(sTemp.Replace(",", "."), CultureInfo.InvariantCulture);

                            sTemp = lines[lineIndex++].Split(new Char[] { ';' })[column];
                            data[measIndex].d_values_MaxBes_MaxDosis[5] = Convert.ToDouble(sTemp.Replace(",", "."), CultureInfo.InvariantCulture);

                            sTemp = lines[lineIndex++].Split(new Char[] { ';' })[column];
                            data[measIndex].d_values_MaxBes_MaxDosis[6] = Convert.ToDouble(sTemp.Replace(",", "."), CultureInfo.InvariantCulture);

                            sTemp = lines[lineIndex++].Split(new Char[] { ';' })[column];
                            data[measIndex].d_values_MaxBes_MaxDosis[7] = Convert.ToDouble(sTemp.Replace(",", "."), CultureInfo.InvariantCulture);

                            lineIndex++;    // empty row

                            // Integration time
                            sTemp = lines[lineIndex++].Split(new Char[] { ';' })[column];     // Integrationszeit
                            // Parsed as a whole number; a cell with a decimal part throws and
                            // fails the file.
                            data[measIndex].l_integrationszeit_t = Convert.ToInt32(sTemp);

                            // sensitivity level
                            sTemp = lines[lineIndex++].Split(new Char[] { ';' })[column];
                            // The array is not created here, so a new MeasumentData must already
                            // hold one with at least two entries. Entry 1 keeps the full text, and
                            // entry 0 gets a short code.
                            data[measIndex].empfindlichkeit_in_Messung[1] = sTemp;
                            // The first test that matches decides, in this order. Text that
                            // matches none of them gives "(PD)".
                            if (data[measIndex].empfindlichkeit_in_Messung[1].Contains(CSVText.s_fixLow))
                            { data[measIndex].empfindlichkeit_in_Messung[0] = "(f-)"; }
                            else if (data[measIndex].empfindlichkeit_in_Messung[1].Contains(CSVText.s_fixHigh))
                            { data[measIndex].empfindlichkeit_in_Messung[0] = "(f+)"; }
                            else if (data[measIndex].empfindlichkeit_in_Messung[1].Contains(CSVText.s_low))
                            { data[measIndex].empfindlichkeit_in_Messung[0] = "(n)"; }
                            else if (data[measIndex].empfindlichkeit_in_Messung[1].Contains(CSVText.s_auto))
                            { data[measIndex].empfindlichkeit_in_Messung[0] = "(a)"; }
                            else if (data[measIndex].empfindlichkeit_in_Messung[1].Contains(CSVText.s_high))
                            { data[measIndex].empfindlichkeit_in_Messung[0] = "(h)"; }
                            else
                            { data[measIndex].empfindlichkeit_in_Messung[0] = "(PD)"; }

                            // satarution
                            sTemp = lines[lineIndex++].Split(new Char[] { ';' })[column];     // Aussteuerung
                            // Also parsed as a whole number, like the integration time.
                            data[measIndex].l_aussteuerungInProzent = Convert.ToInt32(sTemp);

                            sTemp = lines[lineIndex++].Split(new Char[] { ';' })[column];     // status_des_message
                            // Any OK marker gives OK. Otherwise text containing "Dos" gives notOK.
                            // Anything else gives invalid.
                            if (sTemp.Contains("i.O.") || sTemp.Contains("OK") || sTemp.Contains("O.K.")){
                                data[measIndex].mS_MeasurmentOK = MeasumentData.MeasStade.OK;
                            } else if (sTemp.Contains("Dos")){
                                data[measIndex].mS_MeasurmentOK = MeasumentData.MeasStade.notOK;
                            } else{
                                data[measIndex].mS_MeasurmentOK = MeasumentData.MeasStade.invalid;     // Bestrahlungsstärke ist nicht zurückführbar zu kalibrierten Zustand
                            }
                            // The interval is taken as the difference between lines 601 and 600,
                            // which assumes a fixed layout. For example, 1.0 - 0.5 gives 0.5. Each
                            // measurement reads its own time column: the nearest column up to its own
                            // whose cell in line 0 is empty (MeasExport adds one where the interval
                            // changes), else column 0.
                            int timeColumn = Math.Max(0, Array.LastIndexOf(firstLineArray, String.Empty, column));
                            data[measIndex].zeitverlauf_intervall = Convert.ToDouble(lines[601].Split(new Char[] { ';' })[timeColumn].Replace(",", "."), CultureInfo.InvariantCulture) - Convert.ToDouble(lines[600].Split(new Char[] { ';' })[timeColumn].Replace(",", "."), CultureInfo.InvariantCulture);

                            // The interval is computed first because the duration is divided by
                            // it. For example, 120 / 0.5 = 240 samples.
                            sTemp = lines[lineIndex++].Split(new Char[] { ';' })[column];     // Messdauer
                            data[measIndex].l_messdauer_t = (Int64)Math.Round((Convert.ToDouble(sTemp.Replace(",", "."), CultureInfo.InvariantCulture) / data[measIndex].zeitverlauf_intervall));

                            // The cell is read before the label check. lineIndex moves on only
                            // when the row is a Tmax row.
                            sTemp = lines[lineIndex].Split(new Char[] { ';' })[column];
                            // The Tmax row is optional. Without it, -1 is stored and lineIndex stays on
                            // the current row.
                            if (lines[lineIndex].Contains("Tmax"))
                            { data[measIndex].t_zeitverlauf_Emax = Convert.ToDouble(sTemp.Replace(",", "."), CultureInfo.InvariantCulture); lineIndex++; }
                            else
                            { data[measIndex].t_zeitverlauf_Emax = -1; }

                            sTemp = lines[lineIndex++].Split(new Char[] { ';' })[column];
                            data[measIndex].saettigung = false;
                            // Only "JA" or "YES" sets saturation. Any other text leaves false.
                            if (sTemp.Contains("JA") || sTemp.Contains("YES"))
                            { data[measIndex].saettigung = true; }


                            lineIndex += 3;  // empty row, spectrum title and head


                            // The spectrum is read into a local array and handed to
                            // SetMeasdataSeries at the end.
                            double[] arrSpektrum = new double[512];
                            // -> read spectrum
                            for (int u = 0; u < 512; u++)
                            {
                                arrActualLine = lines[lineIndex++].Split(new Char[] { ';' });
                                // A row with fewer than two cells, such as a blank line, gives 0.
                                // TryParse also leaves 0 when a cell cannot be parsed, so this
                                // block never throws on bad numbers.
                                if (arrActualLine.Length >= 2)
                                {
                                    sTemp = arrActualLine[column];
                                    double.TryParse(sTemp.Replace(",", "."), NumberStyles.Any, CultureInfo.InvariantCulture, out arrSpektrum[u]);
                                }
                                else
                                { arrSpektrum[u] = 0; }
                            }

                            lineIndex += 3;  // zeilen umbruch, title and head

                            // The total profile, read from the first of the five 480-row blocks.
                            data[measIndex].d_timeChart_array_Total = new double[480];
                            for (int u = 0; u < 480; u++)
                            {
                                arrActualLine = lines[lineIndex++].Split(new Char[] { ';' });
                                if (arrActualLine.Length >= 2){
                                    sTemp = arrActualLine[column];
                                    // Unlike the spectrum, profile cells use Convert and throw on
                                    // bad text, which fails the file.
                                    data[measIndex].d_timeChart_array_Total[u] = Convert.ToDouble(sTemp.Replace(",", "."), CultureInfo.InvariantCulture);
                                } else{
                                    data[measIndex].d_timeChart_array_Total[u] = 0;
                                }
                            }

                            int blockStart = lineIndex;
                            // bandValues is reused for all four bands. CopyTo gives each target
                            // array its own copy of the values.
                            double[] bandValues = new double[480];
                            data[measIndex].d_timeChart_array_VIS = new double[480];
                            data[measIndex].d_timeChart_array_UVA = new double[480];
                            data[measIndex].d_timeChart_array_UVB = new double[480];
                            data[measIndex].d_timeChart_array_UVC = new double[480];

                            for (int u = 0; u < 4; u++)   // for VIS, UVA, UVB and UVC
                            {
                                // Skips the blank line, the title and the "[s]" header before each
                                // band block.
                                lineIndex += 3;

                                blockStart = lineIndex;
                                for (int v = 0; v < 480; v++)
                                {
                                    arrActualLine = lines[lineIndex++].Split(new Char[] { ';' });
                                    if (arrActualLine.Length >= 2)
                                    {
                                        sTemp = arrActualLine[column];
                                        bandValues[v] = Convert.ToDouble(sTemp.Replace(",", "."), CultureInfo.InvariantCulture);
                                    }
                                    else
                                    { bandValues[v] = 0; }
                                }

                                // The title sits two lines above the first data row of the block.
                                // Each band array is filled by the name in its title, not by the
                                // block's position.
                                if (lines[blockStart - 2  ].Contains("VIS"))
                                {bandValues.CopyTo(data[measIndex].d_timeChart_array_VIS, 0); }
                                else if (lines[blockStart - 2].Contains("UVA"))
                                {bandValues.CopyTo(data[measIndex].d_timeChart_array_UVA, 0); }
                                else if (lines[blockStart - 2].Contains("UVB"))
                                {bandValues.CopyTo(data[measIndex].d_timeChart_array_UVB, 0); }
                                else
                                {bandValues.CopyTo(data[measIndex].d_timeChart_array_UVC, 0); }
                            }

                            // Builds the spectrum series from the wavelengths of this file, just
                            // stored in pi.wellenlaenge.
                            data[measIndex].SetMeasdataSeries(pi.wellenlaenge, arrSpektrum);
                            // Moves to the next entry of data for the next selected column.
                            measIndex++;    // for pop window
                        }
                    }
                }
                MyReadStream.Close();
            }
            catch
            {
                // Any exception while parsing, for example a short file or an unparsable number,
                // ends up here. The message names the file, and null is returned.
                s_error = SGlobals.getMBString(AnnoText.s_ErrorWhileLoad, new string[1] { sFileName });
                data = null;
            }
            finally
            {
                // The dialog is released on every path, including the early returns inside the try
                // block.
                pop.Dispose();
            }

            // Null after any failure or cancel; otherwise the selected measurements in column
            // order.
            return data;
        }       // End Import The Spectrum

    }    // END saveAndLoad Class

}     // End Name-space
