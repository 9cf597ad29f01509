/*
 * Supplies German or English captions, option lists, connect-button labels, status and error
 * messages, and tips for a device-settings UI, chosen by one language flag. Setting isEnglisch
 * also sets sprachIndex, which picks the column of GuiTexteForm1 used by b_ConnectText and
 * TextchangeLanguageF. The Empfindlichkeit, TInt, Messdauer and DelayMax lists are built by
 * verketteArray, so element 0 is a caption and the options start at index 1. Gain keeps the same
 * layout, because its caption is already stored at index 0. Equals compares these built lists
 * element by element, together with the single texts and the language flag.
 */
using System;
using System.Linq;


namespace UVpadViewer2_0
{
    public class AnlageSettings : IEquatable<AnlageSettings>
    {
        /// <summary>
        /// Created with each instance and exposed directly as a public field.
        /// </summary>
        public DeviceInfo _DeviceInfo = new DeviceInfo();

        //Sprachwahl
        private bool isenglisch = false;
        /// <summary>
        /// Column index into GuiTexteForm1: 0 is German and 1 is English. It starts at 0, which
        /// matches isenglisch's default of false.
        /// </summary>
        private int sprachIndex;
        public bool isEnglisch
        {
            get { return isenglisch;}
            // The setter is the only place that writes both fields, so the flag and the column
            // index stay in step only when the language is changed through isEnglisch.
            set 
            { 
                isenglisch = value;
                // Convert.ToInt32 maps false to 0 and true to 1. For example, isEnglisch = true
                // makes every table lookup use the English column.
                sprachIndex = Convert.ToInt32(value);
            }
        }

        //Anlagenbschreibungen
        private string[] empf_d = { "Empfindlichkeit", "Empfindlich- keit" };
        /// <summary>
        /// These four options are in the same order as the English list below. After the caption is
        /// prepended, they sit at indices 1 to 4 of Empfindlichkeit, so "Fest"/"fixed" is index 4.
        /// </summary>
        private string[] empf_dd_d = { "Auto-Low", "Auto", "Auto-High", "Fest" };
        /// <summary>
        /// Element 1 is a shorter caption. Only element 0 goes into the Empfindlichkeit list, while
        /// Name_Empf returns both.
        /// </summary>
        private string[] empf_e = { "Sensitivity", "Sens." };
        private string[] empf_dd__e = { "auto-low", "auto", "auto-high", "fixed" };
        
        private string[] tint_d = { "Integrationszeit", "Integrations- zeit" };
        private string[] tint_e = { "Integration time", "Int. time" }; 
        /// <summary>
        /// Shared by both languages. It has 26 entries, so TInt has 27 elements, and the entry at
        /// position k here appears at index k+1 there.
        /// </summary>
        private string[] tint = { "10 ms", "20 ms", "30 ms", "40 ms", "50 ms", "60 ms", "80 ms", "100 ms", "120 ms", "150 ms", "200 ms", "250 ms", "330 ms", "420 ms", "500 ms", "620 ms", "770 ms", "850 ms", "1000 ms", "1500 ms", "2000 ms", "3000 ms", "4000 ms", "5000 ms", "7000 ms", "10000 ms" };
        
        /// <summary>
        /// Unlike the other option arrays, the caption is stored here at index 0, so Gain returns
        /// the array as-is with "low" at 1 and "high" at 2.
        /// </summary>
        private string[] gain_d = { "Verstärkung", "low", "high" };
        private string[] gain_e = { "Gain", "low", "high" };
        
        /// <summary>
        /// Shared by both languages. The leading spaces pad the entries to a common width, and
        /// Messdauer exposes them at indices 1 to 6.
        /// </summary>
        private string[] messd = { "120 s @   4 Hz", " 48 s @  10 Hz", " 24 s @  20 Hz", " 10 s @  50 Hz", "  5 s @ 100 Hz", "8 min @   1 Hz"};
        private string[] s_messd_d = { "Messdauer", "Mess- dauer" };
        private string[] s_messd_e = { "Recording time", "Rec. time" };
        
        private string[] delay_d = { "Messverzögerung", "Messver- zögerung" };
        /// <summary>
        /// Shared by both languages. DelayMax turns this into {caption, "120", "10"}.
        /// </summary>
        private string[] delay_dd = { "120", "10" };
        private string[] delay_e = { "Measurement delay", "Meas. delay" };

        //GUI Texte
        public string[,] GuiTexteForm1 = new string[,] { { "Anlagen speichern", "Save systems" }, { "Verbinden", "Connect" }, { "Trennen", "Disconnect" }, { "Informationen", "Information" }, { "Preset modus", "Preset mode" }, { "    verbunden    ", "    connected    " }, { " nicht verbunden ", "  not connected  " }, { "Abbrechen", "Cancel" } };
        /// <summary>
        /// Holds the last text assigned through TextchangeLanguageF. While it is empty, no row of
        /// GuiTexteForm1 matches it, so the getter returns "?ERRORTEXT?".
        /// </summary>
        private string buttontext = "";



        //Anlagenzugriff
        public string Name
        {
            get
            {
                if (isenglisch) { return "System name"; }
                else { return "Anlagenname"; }
            }
        }
        /// <summary>
        /// Returns an empty string in both languages, so the Anlage term in Equals matches for any
        /// two instances.
        /// </summary>
        public string Anlage
        {
            get
            {
                return "";
            }
        }        
        /// <summary>
        /// Builds a new five-element array on every read. In English this gives {"Sensitivity",
        /// "auto-low", "auto", "auto-high", "fixed"}.
        /// </summary>
        public string[] Empfindlichkeit
        {
            get
            {
                if (isEnglisch)
                {
                    return verketteArray(empf_e[0], empf_dd__e);
                }
                else
                {
                    return verketteArray(empf_d[0], empf_dd_d);
                }

            }
        }
        /// <summary>
        /// Returns the stored array itself rather than a copy, so every caller shares it and any
        /// write into it changes later reads.
        /// </summary>
        public string[] Name_Empf
        {
            get
            {
                if (isEnglisch) { return empf_e; }
                else { return empf_d; }
            }
        }
        /// <summary>
        /// Both languages use the same 26 tint values and differ only in the caption at index 0.
        /// </summary>
        public string[] TInt
        {
            get
            {
                if (isenglisch)
                {
                    return verketteArray(tint_e[0], tint);
                }
                else
                {
                    return verketteArray(tint_d[0], tint);
                }
            }
        }
        public string[] Name_TInt
        {
            get
            {
                if (isenglisch) { return tint_e; }
                else { return tint_d; }
            }
        }
        public string Wirkfunktion
        {
            get
            {
                if (isenglisch) { return "Measurement mode"; }
                else { return "Messmodus"; }
            }
        }
        /// <summary>
        /// Returns the stored array reference, not a newly built list as the other option getters
        /// do.
        /// </summary>
        public string[] Gain
        {
            get
            {
                if (isenglisch) { return gain_e; }
                else { return gain_d; }
            }
        }
        /// <summary>
        /// Seven elements: the caption plus the six shared recording-time entries.
        /// </summary>
        public string[] Messdauer
        {
            get
            {
                if (isenglisch)
                {
                    return verketteArray(s_messd_e[0], messd);
                }
                else
                {
                    return verketteArray(s_messd_d[0], messd);
                }
            }
        }
        public string[] Name_Messdauer
        {
            get
            {
                if (isenglisch) { return s_messd_e; }
                else { return s_messd_d; }
            }
        }
        /// <summary>
        /// Three elements: the caption, then "120" and "10".
        /// </summary>
        public string[] DelayMax
        {
            get
            {
                if (isEnglisch)
                {
                    return verketteArray(delay_e[0], delay_dd);
                }
                else
                {
                    return verketteArray(delay_d[0], delay_dd);
                }
            }
        }
        public string[] Name_DelayMax
        {
            get
            {
                if (isenglisch) { return delay_e; }
                else { return delay_d; }
            }
        }
        /// <summary>
        /// Translates a GUI text into the other language. Assign a text in the current language,
        /// then read it back to get the matching text from the other column.
        /// </summary>
        public string TextchangeLanguageF
        {
            set { buttontext = value; }
            get
            {
                // Length on a two-dimensional array counts every cell (8 rows × 2 columns = 16),
                // so dividing by 2 gives the 8 rows.
                for (int i = 0; i < GuiTexteForm1.Length / 2; i++)
                {
                    // The match is exact, including the padding spaces in the connected and
                    // not-connected rows, and the first matching row wins.
                    if (GuiTexteForm1[i, sprachIndex] == buttontext)
                    {
                        // Returns the opposite column. For example, with isEnglisch true and
                        // "Connect" assigned, row 1 matches in column 1 and the result is
                        // "Verbinden".
                        if (isenglisch) { return GuiTexteForm1[i, 0]; }
                        else { return GuiTexteForm1[i, 1]; }
                    }
                }
                // Returned when the stored text is not found in the current language's column, for
                // example after the language changed but before a new text was assigned.
                return "?ERRORTEXT?";
            }
        }
        /// <summary>
        /// Button CON
        /// true: for disconnect
        /// false: for connect
        /// </summary>
        /// <param name="getConnect"></param>
        /// <returns></returns>
        public string b_ConnectText(bool getConnect)
        {
            // true gives row 1 ("Verbinden"/"Connect") and false gives row 2
            // ("Trennen"/"Disconnect"), both in the column selected by sprachIndex.
            if (getConnect) { return GuiTexteForm1[1, sprachIndex]; }
            else { return GuiTexteForm1[2, sprachIndex]; }
        }


        //Meldungen
        public string Meldung1
        {
            get
            {
                // Ends with a space, so text appended directly stays separated.
                if (isenglisch) { return "Loading preset "; }
                else { return "Lade Preset "; }
            }
        }
        public string Meldung11
        {
            get
            {
                if (isenglisch) { return "Write preset "; }
                else { return "Schreibe Preset "; }
            }
        }
        public string Mesldung2
        {
            get
            {
                if (isenglisch) { return "Loading is done!"; }
                else { return "Laden Fertig!"; }
            }
        }
        public string Meldung3
        {
            get
            {
                if (isenglisch) { return "Search and connect ..."; }
                else { return "Suche und Verbinde ..."; }
            }
        }
        public string Meldung31
        {
            get
            {
                if (isenglisch)
                {
                    return "Search cancelled.\n\nPress OK to specifically connect a COM port.";
                }
                else
                {
                    return "Suche Abgebrochen.\n\nZum gezielten Verbinden eines COM-Ports OK drücken.";
                }
            }
        }
        public string Meldung32
        {
            get
            {
                if (isenglisch)
                {
                    // The two literals are joined into one message, and the blank line separates
                    // the heading from the instruction.
                    return "Found COM ports:\n\n" + "Please select the COM port and press OK!";
                }
                else
                {
                    return "Gefundene COM-Ports:\n\n" + "Bitte den COM-Port auswählen und OK drücken!";
                }
            }
        }
        public string Meldung4
        {
            get
            {
                if (isenglisch) { return "Device disconnect"; }
                else { return "Gerät getrent"; }
            }
        }
        public string Fehler
        {
            get
            {
                if (isenglisch) { return "Error"; }
                else { return "Fehler"; }
            }
        }
        public string Fehler1
        {
            get
            {
                if (isenglisch) { return "Selected line and described line do not match!"; }
                else { return "Ausgewählte Anlage und beschriebene Anlage stimmen nicht überein!"; }
            }
        }
        public string Fehler2
        {
            get
            {
                // The 30 ms limit corresponds to the first three tint entries (10, 20 and 30 ms),
                // which are indices 1 to 3 of the TInt list.
                if (isenglisch) { return "Low gain only allowed for averaging time less than or equal to 30 ms!"; }
                else { return "Low-Gain nur bei Integrationszeit kleiner gleich 30 ms erlaubt!"; }
            }
        }
        public string Fehler3
        {
            get
            {
                // Ends with a space, so text appended directly stays separated.
                if (isenglisch) { return "Error while reading the line "; }
                else { return "Fehler beim lesen der Anlage "; }
            }
        }
        public string Fehler4
        {
            get
            {
                if (isenglisch) { return "No device was found, please check device and connection! "; }
                else { return "Es wurde kein Gerät gefunden, bitte Gerät und Anschluss prüfen!"; }
            }
        }
        public string Fehler5
        {
            get
            {
                if (isenglisch) { return "The firmware is not supported!"; }
                else { return "Die Firmware wird nicht unterstützt!"; }
            }
        }

        public string Fehler6
        {
            get
            {
                if (isenglisch) { return "The device can not be addressed.Please check if it is connected and if it is switched on"; }
                else { return "Das Gerät kann nicht angesprochen werden. Überprüfen sie ob es verbunden und eingeschaltet ist."; }
            }
        }
        public string Fehler7
        {
            get
            {
                // "fixed"/"Fest" is the last sensitivity option, at index 4 of the Empfindlichkeit
                // list.
                if (isenglisch) { return "The integration time and gain can only be set when the sensitivity is \"fixed\"."; }
                else { return "Die Integrationszeit und die Verstärkung können nur eingestellt werden wenn die Empfindlichkeit \"Fest\" ist."; }
            }
        }
        public string Fehler8
        {
            get
            {
                if (isenglisch) { return "Error in communication with the device."; }
                else { return "Fehler in der Kommunikation mit dem Gerät."; }
            }
        }
        public string Fehler9
        {
            get
            {
                if (isenglisch) { return "Undefined"; }
                else { return "nicht Definiert"; }
            }
        }
        public string Fehler10
        {
            get
            {
                // Ends with "; " so further text can follow on the same line.
                if (isenglisch) { return "Undefined line cannot be set; "; }
                else { return "Undefiniert Anlage kann nicht gesetzt werden; "; }
            }
        }

        //Tipps
        public string Tip0
        {
            get
            {
                if (isenglisch) { return "Enter a name of your choice here."; }
                else { return "Geben Sie hier einen beliebigen Namen ein."; }
            }
        }
        public string Tip1
        {
            get
            {
                // The embedded \n characters split the tip into several display lines, as in the
                // other tips.
                if (isenglisch) { return "Select the sensitivity of the device. We recommend \nthe setting \"fixed integration time\"."; }
                else { return "Wählen Sie die Empfindlichkeit des Gerätes aus.\nWir empfehlen die Einstellung „feste Integrationszeit“."; }
            }
        }
        public string Tip2
        {
            get
            {
                if (isenglisch) { return "Select the integration time. For high irradiance, \nshort integration times are required."; }
                else { return "Wählen Sie die Integrationszeit aus. Bei hohen \nBestrahlungsstärken sind kurze Integrationszeiten erforderlich."; }
            }
        }
        public string Tip3
        {
            get
            {
                if (isenglisch) { return "If the device is equipped with different \nmeasuring modes, you can set them here. (See instructions)"; }
                else { return "Falls das Gerät mit unterschiedlichen Messmodi \nausgesrüstet ist können Sie diese hier einstellen. (Siehe Anleitung)"; }
            }
        }
        public string Tip4
        {
            get
            {
                if (isenglisch) { return "The measurement delay determines the waiting time \nbefore the measurement starts. E.g. for slow running conveyor systems."; }
                else { return "Die Messverzögerung bestimmt die Wartezeit bevor \ndie Messung beginnt. Z.B. für langsam laufende Bandanlagen."; }
            }
        }
        public string Tip5
        {
            get
            {
                if (isenglisch) { return "The recording time determines the data storage rate \nof the measurement. A short recording time achieves \na higher data storage rate, e.g. for high-speed conveyor systems."; }
                else { return "Die Messdauer bestimmt die Datenspeicherrate \nder Messung. Eine kurze Messdauer erreicht eine höhere Datenspeicherrate \nz.B. für schnell laufende Bandanlagen."; }
            }
        }
        public string Tip6
        {
            get
            {
                // The 10–30 ms range here is the same as the low-gain limit in Fehler2.
                if (isenglisch) { return "The gain can be reduced at 10 - 30 ms to measure \nhighest irradiances by a factor of 5."; }
                else { return "Die Verstärkung kann bei 10 – 30 ms um den Faktor 5 \nverringert werden um höchste Bestrahlungsstärken zu messen."; }
            }
        }

        /// <summary>
        /// Funktion zum checken ob sich die Einstellungen in der Anlage geändert haben
        /// </summary>
        public bool Equals(AnlageSettings AnlageS)
        {
            // The array getters build a new array on each call, so their contents are compared.
            if (Empfindlichkeit.SequenceEqual(AnlageS.Empfindlichkeit)
                && Gain.SequenceEqual(AnlageS.Gain)
                && TInt.SequenceEqual(AnlageS.TInt)
                && Wirkfunktion == AnlageS.Wirkfunktion
                && DelayMax.SequenceEqual(AnlageS.DelayMax)
                && Messdauer.SequenceEqual(AnlageS.Messdauer)
                && Name == AnlageS.Name
                && isEnglisch == AnlageS.isEnglisch
                && Anlage == AnlageS.Anlage
                ) { return true; }
            else
            { return false; }

        }

        /// <summary>
        /// Returns a new array with first at index 0 and the elements of last shifted up by one.
        /// For example, ("Measurement delay", {"120", "10"}) gives {"Measurement delay", "120",
        /// "10"}. An empty last gives a one-element array, and a null last throws at last.Length.
        /// </summary>
        private string[] verketteArray(string first,string[] last)
        {
            string[] output = new string[last.Length + 1];
            output[0] = first;
            for (int i = 0; i < last.Length; i++)
            {
                // The +1 offset leaves index 0 for the caption written above.
                output[i + 1] = last[i];
            }
            return output;
        }

    }
}
