/*
 * Holds device details as a plain data object whose properties read and write private fields
 * directly, with no checks or derived values.
 */
using System;

namespace UVpadViewer2_0
{
    public class DeviceInfo
    {
        /// <summary>
        /// Name, version and serial start as empty strings, while the array and the software string
        /// stay null until assigned.
        /// </summary>
        private string name = "";
        private int anzmess;
        /// <summary>
        /// Until set, this holds default(DateTime), which is DateTime.MinValue.
        /// </summary>
        private DateTime kalibdate;
        private string devicevers = "";
        private string sn = "";
        /// <summary>
        /// Starts at 1 rather than 0, and the setter accepts any int without a range check.
        /// </summary>
        private int aktMess = 1;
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

        /// <summary>
        /// Getter and setter hand over the array reference itself, so changing an element through
        /// either side changes the stored array.
        /// </summary>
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
