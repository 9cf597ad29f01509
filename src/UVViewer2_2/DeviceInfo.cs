/*
 * Holds one device's details as independent properties, each reading and writing its own backing
 * field with no checks, so values come back exactly as last set.
 */
using System;
using System.Windows.Forms;
namespace UVViewer2_2
{
    public class DeviceInfo
    {
        private int anzmess = 0;
        /// <summary>
        /// Holds DateTime.MinValue until a caller sets it.
        /// </summary>
        private DateTime kalibdate;
        private string name = "";
        private string devicevers ="";
        private string sn = "";
        /// <summary>
        /// Starts at 1, so the first measurement counts as selected before any caller sets it.
        /// </summary>
        private int aktMess=1;
        /// <summary>
        /// Null until set; the property returns this same array, so edits to its elements show
        /// through here.
        /// </summary>
        private string[] wf;
        private string sw;

         public int AnzahlMessungen
         {
             get { return anzmess; }
             set { anzmess = value; }
         }
        public string DiviseName
        {
            get { return name; }
            set { name = value; }
        }
        public DateTime Kalibdate
        {
            get { return kalibdate; }
            set { kalibdate = value; }
        }
        public string DeviseVersion
        {
            get { return devicevers; }
            set { devicevers = value; }
        }
        public string SN
        {
            get { return sn; }
            set { sn = value; }
        }
        public int AktuelleMessung
        {
            get { return aktMess; }
            set { aktMess = value; }
        }
        public string[] WirkFunktion
        {
            get { return wf; }
            set { wf = value; }
        }
        public string Software
        {
            get { return sw; }
            set { sw = value; }
        }

     }
}
