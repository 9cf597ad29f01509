/*
 * Starts the WinForms application by choosing German or English for the thread's culture and UI
 * culture, then running the main form. Any exception that escapes is shown in a message box. When
 * the s_LastConnectName setting is empty, the language follows the current culture and the choice
 * is saved to b_isEnglish. Otherwise the saved flag decides. Cleanup disposes the form and forces
 * a garbage collection.
 */
namespace UVpadViewer2_0
{
    using System;
    using System.Threading;
    using System.Windows.Forms;
    using System.Globalization;

    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Form1 mainForm = null;

            try
            {
                // Steuert die Sprache beim Start der Anwendung
                if (UVpadViewer2_0.Properties.Settings.Default.s_LastConnectName == string.Empty)
                {
                    // Any culture name starting with "de", such as "de-AT", maps to German; every
                    // other name maps to English.
                    if (System.Threading.Thread.CurrentThread.CurrentCulture.Name.StartsWith("de"))
                    {
                        SetCurrentCulture("de");
                        UVpadViewer2_0.Properties.Settings.Default.b_isEnglish = false;
                    }
                    else
                    {
                        SetCurrentCulture("en");
                        UVpadViewer2_0.Properties.Settings.Default.b_isEnglish = true;
                    }
                    // Saved so the else branch can read b_isEnglish when s_LastConnectName is not
                    // empty.
                    UVpadViewer2_0.Properties.Settings.Default.Save();

                }
                else
                {
                    if (UVpadViewer2_0.Properties.Settings.Default.b_isEnglish == false)
                    {
                        SetCurrentCulture("de");
                    }
                    else
                    {
                        SetCurrentCulture("en");
                    }
                }
                
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.DoEvents();

                // The culture is set before the form is built, so localized resources load in the
                // chosen language.
                mainForm = new Form1();

                Application.Run(mainForm);
            }
            catch (Exception ex)
            {
                // The message is the full type name, a blank line, then ex.ToString(); the caption
                // shows the source and the short type name.
                MessageBox.Show(String.Format("{0}{1}{1}{2}", ex.GetType().FullName, Environment.NewLine, ex.ToString()), string.Format("{0} ({1})", ex.Source, ex.GetType().Name));
            }
            finally
            {
                // mainForm is still null if the failure came before construction.
                if (mainForm != null)
                {
                    mainForm.Dispose();
                    mainForm = null;
                }
                GC.WaitForPendingFinalizers();
                GC.Collect();
            }
        }

        /// <summary>
        /// Only "de" and "en" are handled; any other value leaves the thread cultures unchanged.
        /// </summary>
        public static void SetCurrentCulture(string Culture)
        {
            switch (Culture) //+ deutsch in Deutschland
            {
                case "de":
                    // "de" becomes "de-DE", a specific culture, while "en" stays neutral.
                    System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(Culture + "-" + Culture.ToUpper());
                    System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(Culture + "-" + Culture.ToUpper());
                    break;
                case "en"://English
                    System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(Culture);
                    System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(Culture);
                    break;
            }
        }

    }
}
