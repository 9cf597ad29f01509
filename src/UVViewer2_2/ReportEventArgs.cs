/*
 * Carries one report text and a flag saying whether it is an error, for passing to event handlers.
 */
using System;

namespace UVViewer2_2
{
    public class ReportEventArgs : EventArgs
    {
        private bool iserror;
        private String rep;
        public ReportEventArgs(bool b_isError, String s_Report)
        {
            iserror = b_isError;
            rep = s_Report;
        }
        /// <summary>
        /// Both properties have setters, so a handler can change the flag or text after
        /// construction.
        /// </summary>
        public bool isError
        {
            get { return iserror; }
            set { iserror = value; }
        }
        public String Report
        {
            get { return rep; }
            set { rep = value; }
        }
    }
}
