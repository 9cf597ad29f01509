namespace UVpadViewer2_0.Tests
{
    using System;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using UVpadViewer2_0.LanguageR;
    using Xunit;

    /// <summary>
    /// The config tool's jobs: the device's six setups read, edited and written, against the
    /// device stand-in.
    /// </summary>
    public class ConfigToolTests
    {
        private static readonly AnlageSettings Texts = new AnlageSettings { isEnglisch = true };

        private static DataGridView Grid(ConfigTool t)
        {
            return Priv.Get<DataGridView>(t, "dGV_Anlagen");
        }

        private static string[] Row(ConfigTool t, int row)
        {
            return Enumerable.Range(1, 7).Select(c => Convert.ToString(Grid(t)[c, row].Value)).ToArray();
        }

        private static bool[] Changed(ConfigTool t)
        {
            return Priv.Get<UVPadAnlage[]>(t, "_UVPadAnlagen").Select(a => a.isChanged).ToArray();
        }

        private static object Item(ConfigTool t, int col, int i)
        {
            return ((DataGridViewComboBoxColumn)Grid(t).Columns[col]).Items[i];
        }

        /// <summary>
        /// Opens the tool the way Form1 does, on a connection made the way Form1 makes it, and
        /// returns once the six setups are loaded.
        /// </summary>
        private static ConfigTool Open()
        {
            UVPadControll pad = new UVPadControll();
            Assert.True(pad.TestComPort(Device.Port));
            ConfigTool t = new ConfigTool(pad.GetPadInfos(), pad);
            t.Show();
            Assert.True(Ui.Pump(() => Grid(t)[1, 5].Value != null));
            return t;
        }

        /// <summary>
        /// Commits a cell as the grid does: the new value, then the end-edit handler. An int picks
        /// that entry of the column's list.
        /// </summary>
        private static void Edit(ConfigTool t, int col, int row, object value)
        {
            DataGridView g = Grid(t);
            g[col, row].Value = value is int i ? Item(t, col, i) : value;
            Priv.Call(t, "dGV_Anlagen_CellEndEdit", g, new DataGridViewCellEventArgs(col, row));
        }

        /// <summary>
        /// Jobs 1 and 2: the menu item shows for a device with six setups, and the tool opened from
        /// it loads them with the progress bar and status texts into the grid, in the language set.
        /// </summary>
        [Theory]
        [InlineData(true, "fixed", "Save systems")]
        [InlineData(false, "Fest", "Anlagen speichern")]
        public void MenuItemOpensTheToolWithTheSixSetups(bool english, string fixedText, string save)
        {
            using (new Device(0))
                Ui.Run(() =>
                {
                    Fresh.Settings(english);
                    Form1 main = Fresh.Main();
                    ToolStripMenuItem item = Priv.Get<ToolStripMenuItem>(main, "tSMI_ConfigTool");
                    Assert.True(item.Visible);

                    // Loading pumps messages, so the dialog is answered while it still loads.
                    ConfigTool t = null;
                    Action<Form> close = f =>
                    {
                        t = (ConfigTool)f;
                        Timer wait = new Timer { Interval = 100 };
                        wait.Tick += (s, e) =>
                        {
                            if (Grid(t)[1, 5].Value == null)
                                return;
                            wait.Dispose();
                            f.Close();
                        };
                        wait.Start();
                    };
                    using (new AutoDialogs(close))
                        Priv.Call(main, "tSMI_ConfigTool_Click", item, EventArgs.Empty);

                    AnlageSettings texts = new AnlageSettings { isEnglisch = english };
                    string[] wf = { "Kalibriert", "Erythem", "ICNIRP", "Blaulicht", "Kalibriert", "Erythem" };
                    string[] rec = { "120 s @   4 Hz", " 48 s @  10 Hz", " 24 s @  20 Hz", " 10 s @  50 Hz", "  5 s @ 100 Hz", "8 min @   1 Hz" };
                    for (int i = 0; i < 6; i++)
                        Assert.Equal(new[] { "Setup" + (i + 1), fixedText, "  100 ms", wf[i], "   0 s", rec[i], "high" }, Row(t, i));
                    Assert.DoesNotContain(Grid(t).Rows.Cast<DataGridViewRow>().SelectMany(r => r.Cells.Cast<DataGridViewCell>()), c => c.ErrorText != "");
                    ToolStripProgressBar bar = Priv.Get<ToolStripProgressBar>(t, "tSPB_Load");
                    Assert.Equal(6, bar.Maximum);
                    Assert.Equal(6, bar.Value);
                    string log = Priv.Get<string>(t, "s_ToolTipStatusText");
                    for (int n = 1; n <= 6; n++)
                        Assert.Contains(texts.Meldung1 + n + "...", log);
                    Assert.Equal(texts.Mesldung2, Priv.Get<ToolStripStatusLabel>(t, "tSSL_Wait").Text);
                    Button b = Priv.Get<Button>(t, "b_set");
                    Assert.True(b.Enabled);
                    Assert.Equal(save, b.Text);
                });
        }

        /// <summary>
        /// Job 3: integration time and gain are locked and greyed unless the sensitivity is fixed,
        /// a click on a locked cell says why, and every edited setup is marked changed.
        /// </summary>
        [Fact]
        public void EditingLocksIntegrationTimeAndGainUnlessFixed()
        {
            using (new Device(0))
                Ui.Run(() =>
                {
                    Fresh.Settings(true);
                    ConfigTool t = Open();
                    DataGridView g = Grid(t);
                    Edit(t, 2, 1, 1);
                    Assert.True(g[3, 1].ReadOnly && g[7, 1].ReadOnly);
                    Assert.Equal(Color.LightGray, g[3, 1].Style.ForeColor);
                    Priv.Call(t, "dGV_Anlagen_CellClick", g, new DataGridViewCellEventArgs(7, 1));
                    Assert.Equal(Texts.Fehler7, Priv.Get<ToolStripStatusLabel>(t, "tSSL_Wait").Text);
                    Assert.Equal(2, Priv.Get<UVPadAnlage[]>(t, "_UVPadAnlagen")[1].Empfindlichkeit);

                    Edit(t, 2, 1, 3);
                    Assert.False(g[3, 1].ReadOnly || g[7, 1].ReadOnly);
                    Edit(t, 1, 3, "Band A");
                    Assert.Equal(new[] { false, true, false, true, false, false }, Changed(t));
                });
        }

        /// <summary>
        /// Low gain needs an integration time of 30 ms or less: an edit that breaks the rule is
        /// pulled back with a message, from the gain side or from the integration time side.
        /// Edits are pairs of column and list entry; setups start at 100 ms with high gain.
        /// </summary>
        [Theory]
        [InlineData(2, 0, false, 3, 2, 7, 0)]
        [InlineData(7, 1, true, 7, 0)]
        [InlineData(2, 0, true, 3, 2, 7, 0, 3, 7)]
        public void LowGainNeedsShortIntegrationTime(int tint, int gain, bool warned, params int[] edits)
        {
            using (new Device(0))
                Ui.Run(() =>
                {
                    Fresh.Settings(true);
                    ConfigTool t = Open();
                    for (int k = 0; k < edits.Length; k += 2)
                        Edit(t, edits[k], 0, edits[k + 1]);
                    UVPadAnlage a = Priv.Get<UVPadAnlage[]>(t, "_UVPadAnlagen")[0];
                    Assert.Equal(new[] { tint, gain }, new[] { a.Tint, a.Gain });
                    Assert.Equal(new[] { Item(t, 3, tint), Item(t, 7, gain) }, new[] { Grid(t)[3, 0].Value, Grid(t)[7, 0].Value });
                    Assert.Equal(warned, Priv.Get<ToolStripStatusLabel>(t, "tSSL_Wait").Text == Texts.Fehler2);
                });
        }

        /// <summary>
        /// Job 4: saving writes the changed setups (a delay of 580 s included, whose value byte is
        /// ':'), reads them back into the grid and clears the marks; the device then holds and
        /// returns the values written.
        /// </summary>
        [Fact]
        public void SaveWritesTheChangedSetupsAndReadsThemBack()
        {
            using (new Device(0))
                Ui.Run(() =>
                {
                    Fresh.Settings(true);
                    ConfigTool t = Open();
                    Edit(t, 1, 2, "Band A");
                    Edit(t, 3, 2, 2);
                    Edit(t, 7, 2, 0);
                    Edit(t, 5, 2, 58);
                    Edit(t, 2, 4, 1);
                    using (AutoDialogs boxes = new AutoDialogs())
                    {
                        Priv.Call(t, "b_set_Click", null, EventArgs.Empty);
                        Assert.Empty(boxes.Seen);
                    }
                    Assert.Equal(new[] { "Band A", "fixed", "   30 ms", "ICNIRP", " 580 s", " 24 s @  20 Hz", "low" }, Row(t, 2));
                    Assert.Equal("", Grid(t)[5, 2].ErrorText);
                    Assert.Equal("auto", Row(t, 4)[1]);
                    Assert.DoesNotContain(true, Changed(t));

                    UVPadAnlage held = new UVPadAnlage(3);
                    Priv.Get<UVPadControll>(t, "_UVPadControll").getHoleAnlage(held);
                    Assert.Equal(new object[] { "Band A", 4, 2, 3, 58, 3, 0 }, new object[] { held.Name, held.Empfindlichkeit, held.Tint, held.Wirkfunktion, held.Delay, held.Messdauer, held.Gain });
                });
        }

        /// <summary>
        /// Job 4, device error: the device refuses a name with ':' (ERROR!), which gives the error
        /// box and message; the setup's values are still written and the old name is read back.
        /// </summary>
        [Fact]
        public void RefusedSetupGivesTheErrorMessage()
        {
            using (new Device(0))
                Ui.Run(() =>
                {
                    Fresh.Settings(true);
                    ConfigTool t = Open();
                    Edit(t, 1, 0, "A:B");
                    Edit(t, 5, 0, 1);
                    using (AutoDialogs boxes = new AutoDialogs())
                    {
                        Priv.Call(t, "b_set_Click", null, EventArgs.Empty);
                        Assert.Equal(new[] { ConfigToolText.Fehler8 }, boxes.Seen);
                    }
                    Assert.Contains(Texts.Fehler8, Priv.Get<string>(t, "s_ToolTipStatusText"));
                    Assert.Equal(new[] { "Setup1", "  10 s" }, new[] { Row(t, 0)[0], Row(t, 0)[4] });
                });
        }
    }
}
