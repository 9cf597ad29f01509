/*
 * Runs Program.Main on the UI thread and checks which language it picks from the saved settings
 * and the system culture. The settings are reset and set before Main, and a WinForms timer polls
 * every 200 ms until the main window is the only open form, its connect worker is idle and its
 * status text is filled. The timer then records the status, its color and the menu text and closes
 * the window, which ends Main. AutoDialogs counts the boxes shown during the run.
 */
namespace UVpadViewer2_0.Tests
{
    using System.Drawing;
    using System.Globalization;
    using System.Linq;
    using System.Threading;
    using System.Windows.Forms;
    using UVpadViewer2_0.LanguageR;
    using Xunit;

    public class ProgramTests
    {
        /// <summary>
        /// A first start (no device seen yet) takes the language from the system culture and
        /// keeps it in the settings; a later start follows the saved choice. The main window opens
        /// with its resources; with no device the "no device" box shows and the status strip
        /// turns pink.
        /// </summary>
        [Theory]
        [InlineData("", false, "de-AT", false, "de-DE")]
        [InlineData("", false, "en-US", true, "en")]
        [InlineData("UVpad", false, "en-US", false, "de-DE")]
        public void StartChoosesLanguageAndOpensMainWindow(string lastDevice, bool saved, string system, bool english, string ui)
        {
            Ui.Run(() =>
            {
                // Reset clears what earlier tests saved, so only the three values set here decide
                // the language.
                Properties.Settings.Default.Reset();
                Properties.Settings.Default.s_LastConnectName = lastDevice;
                Properties.Settings.Default.b_isEnglish = saved;
                // Only CurrentCulture is set here; the asserted CurrentUICulture must come from
                // Main.
                Thread.CurrentThread.CurrentCulture = new CultureInfo(system);
                Form1 seen = null;
                string status = null;
                Color statusColor = Color.Empty;
                string menu = null;
                System.Windows.Forms.Timer close = new System.Windows.Forms.Timer { Interval = 200 };
                close.Tick += (s, e) =>
                {
                    Form1 f = Application.OpenForms.OfType<Form1>().FirstOrDefault();
                    // Waits while the connect worker runs or another form, such as the no-device
                    // box, is still open, so the values are read only after the connection attempt
                    // has ended.
                    if (f == null || Priv.Get<System.ComponentModel.BackgroundWorker>(f, "bW_Connect").IsBusy || Application.OpenForms.Count > 1)
                        return;
                    UVpadViewer2_0.StatusStrip strip = Priv.Get<UVpadViewer2_0.StatusStrip>(f, "_BottomStatusStrip");
                    status = strip.tSSL_NameandNumber.Text;
                    statusColor = strip.tSSL_NameandNumber.BackColor;
                    // An empty status means the window has not shown its state yet, so the timer
                    // tries again on the next tick.
                    if (status == null || status.Length == 0)
                        return;
                    menu = Priv.Get<ToolStripMenuItem>(f, "tSMI_Dis_Connect").Text;
                    seen = f;
                    close.Stop();
                    f.Close();
                };
                using (AutoDialogs boxes = new AutoDialogs())
                {
                    close.Start();
                    // Main blocks until the window closes, so the asserts below see the state that
                    // the timer recorded.
                    Priv.Call(typeof(Program), "Main");
                    close.Dispose();

                    Assert.NotNull(seen);
                    Assert.Equal(english, Properties.Settings.Default.b_isEnglish);
                    Assert.Equal(ui, Thread.CurrentThread.CurrentUICulture.Name);
                    Assert.Equal(GUITexte.s_NoDevice, status);
                    Assert.Equal(GUITexte.s_Connect, menu);
                    Assert.Equal(Color.LightPink, statusColor);
                    Assert.Single(boxes.Seen);
                    Assert.Equal(Form1Tests.Box(AnnoText.e_NoDevice), boxes.Seen[0]);
                }
            });
        }
    }
}
