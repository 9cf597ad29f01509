/*
 * Carries an error flag and a report text as event data. Both are set in the constructor and can
 * be read or changed later through properties.
 */
using System;

namespace UVpadViewer2_0
{
    public class ReportEventArgs : EventArgs
    {
        #region class variables

        private bool iserror;
        private string rep;

        #endregion

        #region initialisierung

        /// <summary>
        /// Stores both arguments exactly as given, so a null report is kept as null.
        /// </summary>
        public ReportEventArgs(bool b_isError, string s_Report)
        {
            this.iserror = b_isError;
            this.rep = s_Report;
        }

        #endregion

        #region Eigenschaften

        /// <summary>
        /// The setter lets a handler change the flag after construction, and other handlers
        /// receiving the same object see that change.
        /// </summary>
        public bool isError
        {
            get
            {
                return this.iserror;
            }
            set
            {
                this.iserror = value;
            }
        }

        public string Report
        {
            get
            {
                return this.rep;
            }
            set
            {
                this.rep = value;
            }
        }
        #endregion
    }
}
