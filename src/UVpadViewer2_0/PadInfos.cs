/*
 * Holds the settings read from a connected pad, with calibration dates formatted for German or
 * invariant culture, a version check, and a conversion of the wavelength step and offset strings
 * into 512 axis values.
 */
using System;
using System.Windows.Forms;
using System.Globalization;

namespace UVpadViewer2_0
{
    class PadInfos
    {      
        public string uvpad_Serienummer = "";
        public string[] s_Anlagen = new string[6];
        public string KalibFaktor_systemFkt = "";//für ersten string nach anschluß
        public double d_KalibFactor_systemFkt = 1.0;
        public DateTime KalibDate;
        public DateTime KalibTillDate;
        public string delta_lambda = "";
        public string dunkelkorrektur_addCounts = "";
        public string gain_Faktor = "";  // 0=niedrig, 1=mittel, 2=hoch
        public string activ_chart = ""; //0=log, 2=linear
        public bool aktConnect = false;
        public bool b_Anlage = false;
        public string geraeteName = "";
        public string geraeteVersion = "";
        public string uv_offset = "";
        public string UVbereich_E1_GUI_Text = "VIS";
        public string UVbereich_E2_GUI_Text = "UVA";
        public string UVbereich_E3_GUI_Text = "UVB";
        public string UVbereich_E4_GUI_Text = "UVC";
        public int anzahlVorhandeneWirkfunktionen;  // auf den pad
        public string flag_user_delay_zeitverlauf = "YES"; //default
        
        /// <summary>
        /// Returns true when no device is connected; otherwise returns true only if geraeteVersion
        /// is equal to or above versionsGrenze, e.g. "1.9" against "2.0" gives false. Both strings
        /// must parse as System.Version, which needs at least a major and a minor part, or the
        /// constructor throws.
        /// </summary>
        public bool versionspruefung(string geraeteVersion, string versionsGrenze)
        {

            if (!aktConnect) { return true; }

            System.Version istVersion = new System.Version(geraeteVersion);
            System.Version grenzVersion = new System.Version(versionsGrenze);

            int result = istVersion.CompareTo(grenzVersion);
            if (result > 0)
            { return true; }
            if (result < 0)
            { return false; }
            return true;
        }


        /// <summary>
        /// The _de properties use German short dates (day.month.year); the _en ones use the
        /// invariant culture (month/day/year).
        /// </summary>
        public string uvpad_kali_am_de
        {
            get
            { return KalibDate.ToString("d", CultureInfo.GetCultureInfo("DE")); }
        }

        public string uvpad_kali_am_en
        {
            get
            { return KalibDate.ToString("d", CultureInfo.InvariantCulture); }
        }

        public string uvpad_kali_bis_de
        {
            get
            { return KalibTillDate.ToString("d", CultureInfo.GetCultureInfo("DE")); }
        }

        public string uvpad_kali_bis_en
        {
            get
            { return KalibTillDate.ToString("d", CultureInfo.InvariantCulture); }
        }

        public string[] wirkfunktionALLE = new string[10];

        public double[] wellenlaenge = new double[512];  //Wellenlänge für x-Achse in nm

        /// <summary>
        /// Fills the axis linearly as offset plus step times index; e.g. step 0.5 and offset 200
        /// give 200 at index 0 and 455.5 at index 511. Both strings are parsed again for every
        /// index.
        /// </summary>
        public void berechneWellenlaenge()
        {
            for (int i = 0; i < 512; i++)
            {
                // Both strings are parsed with a comma taken as the decimal point, whatever the
                // current culture, so "200.5" and "200,5" both give 200.5. Empty text throws a
                // FormatException.
                wellenlaenge[i] = Convert.ToDouble(delta_lambda.Replace(',', '.'), CultureInfo.InvariantCulture) * i + Convert.ToDouble(uv_offset.Replace(',', '.'), CultureInfo.InvariantCulture);
            }
        }

    }
}
