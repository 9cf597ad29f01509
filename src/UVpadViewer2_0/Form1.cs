/*
 * Connects to a measuring device over a serial port, downloads its stored measurements into a
 * grid, and plots the rows whose export marker is set in an embedded display control. Form1_Load
 * starts bW_Connect, which probes the serial ports. On success its completion handler reads the
 * device info and starts two workers side by side: bW_GetMeasurments runs the download, while
 * bW_GetMeasValues polls for single records and hands each one to the UI thread. Each grid row
 * keeps its MeasumentData in Tag, and chart, notes and export all read from there. Reference
 * measurements imported from files sit in a second list and are listed before device rows whenever
 * the table is rebuilt.
 */
namespace UVpadViewer2_0
{
  using System;
  using System.ComponentModel;
  using System.Windows.Forms;
  using System.Collections.Generic;
  using System.Windows.Forms.DataVisualization.Charting;
  using System.Drawing;
  using System.Drawing.Imaging;
  using System.IO.Ports;
  using System.Resources;
  using System.Reflection;
  using UVpadViewer2_0.LanguageR;
  using UVpadViewer2_0.PupUpForms;

  public partial class Form1 : Form
  {
    /// <summary>
    /// The one device controller of the window. ConfigTool and LiveScope get this same instance,
    /// and its callbacks and report event are wired in the constructor.
    /// </summary>
    private UVPadControll _uVPadControll = new UVPadControll();
    /// <summary>
    /// Replaced by GetPadInfos after each connect, so it can become null. GUIEnableStade then
    /// disables the device menu items, and most other members read it without a null check.
    /// </summary>
    private PadInfos _padInfos = new PadInfos();
    /// <summary>
    /// Handed to the display control in the constructor, so both work on the same lists: mD_UvPad
    /// holds device measurements, mD_RefMeas imported references, and mDHoldSelected the currently
    /// marked ones.
    /// </summary>
    private MeasumentDataLists _dataLists = new MeasumentDataLists();

    /// <summary>
    /// Holds the last opened live window. A new one is created only when none exists or the
    /// previous one is no longer visible.
    /// </summary>
    private LiveScope live;
    private string sTitelText = string.Empty;
    /// <summary>
    /// Full assembly version. Titles drop its last dotted part, so a four-part version a.b.c.d is
    /// shown as a.b.c.
    /// </summary>
    private string s_AssamblyVerionNumber = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();

    /// <summary>
    /// Set by the controller's new-data callback, possibly from another thread, and cleared by the
    /// polling loop before each fetch. One trigger lets the loop fetch one record even when its
    /// index already equals the counted number.
    /// </summary>
    private bool newMD = false;
    /// <summary>
    /// Decides whether deleting the device memory asks an extra question about unexported data.
    /// </summary>
    private bool b_ExportDone = false;

    /// <summary>
    /// Row and column of the cell whose note editor is open. CellClick sets them before OpenNote,
    /// and SetNoteText writes back to the same cell.
    /// </summary>
    private int irowindex = 0;
    private int icolomindex = 0;

    /// <summary>
    /// Builds the window title from the device name saved at the last connect, so the title fits
    /// before any connection exists. It then wires the display control and the controller to this
    /// form.
    /// </summary>
    public Form1()
    {
      // Initialize Design
      this.InitializeComponent();

      // Read Assembly Texts and Construct Window Title
      if (UVpadViewer2_0.Properties.Settings.Default.s_LastConnectName.Contains("UVpad"))
      {
        pB_Logo.Visible = true;
        // The title uses the version without its last part, and FW is appended only once a device
        // has answered.
        sTitelText = "UVPad Viewer - SW: " + s_AssamblyVerionNumber.Remove(s_AssamblyVerionNumber.LastIndexOf('.'));
      }
      else
      {
        sTitelText = "Viewer - SW: " + s_AssamblyVerionNumber.Remove(s_AssamblyVerionNumber.LastIndexOf('.'));
      }
      this.Text = sTitelText;

      // Add Event-Lisener Routings
      this._measumentDisplayAkt.SpectralCurve_SelectedIndexChanged = this.setMeasGrafChannels;
      // Changing the spectral curve in the display control calls setMeasGrafChannels, which
      // redraws from the shared lists.
      this._measumentDisplayAkt._dataLists = this._dataLists;
      // The controller reports incoming data through TriggerNewMesData, which sets newMD, and the
      // end of the download through EndNewMesData, which asks the polling worker to stop.
      this._uVPadControll.TriggerNewMeasDataRecive = this.TriggerNewMesData;
      this._uVPadControll.GetMeasDataFin = this.EndNewMesData;
      this.splitContainer1.Panel2.Controls.Add(this._measumentDisplayAkt);
      this._measumentDisplayAkt.Dock = DockStyle.Fill;
      // Reports from the controller and from the display control both end up in the bottom status
      // strip.
      this._uVPadControll.ReportEvent += new EventHandler<ReportEventArgs>(this._uVPadControll_ReportEvent);
      this._measumentDisplayAkt.ReportEvent += new EventHandler<ReportEventArgs>(this._uVPadControll_ReportEvent);
      this._BottomStatusStrip.tSMI_En.Click += new EventHandler(this.tSMI_En_Click);
      this._BottomStatusStrip.tSMI_DE.Click += new EventHandler(this.tSMI_DE_Click);
      // With explicit true and false values, the marker cell holds a bool, which Convert.ToBoolean
      // reads in every marker check.
      this.Export_Marker.TrueValue = true;
      this.Export_Marker.FalseValue = false;
    }

    /// <summary>
    /// Restores the language menu and the window size from settings, sizes the grid, and starts the
    /// connection attempt in the background. The wait cursor set here is reset in
    /// bW_Connect_RunWorkerCompleted.
    /// </summary>
    private void Form1_Load(object sender, EventArgs e)
    {
      // Disable GUI-Elements
      this.GUIEnableStade();

      // Initialize Language
      this._BottomStatusStrip.tSMI_DE.Checked = !UVpadViewer2_0.Properties.Settings.Default.b_isEnglish;
      // Exactly one of the two language items is checked, and the drop-down shows the text of the
      // checked item.
      this._BottomStatusStrip.tSMI_En.Checked = UVpadViewer2_0.Properties.Settings.Default.b_isEnglish;
      this._BottomStatusStrip.tDDB_Language.Text = UVpadViewer2_0.Properties.Settings.Default.b_isEnglish ? _BottomStatusStrip.tSMI_En.Text : _BottomStatusStrip.tSMI_DE.Text;

      // Get Windows-Size from Config File
      this.dGV_MeasSelectionCollomResize();
      // Column widths are set before the header labels, because Resize_DGVHeaders places the
      // labels from those widths.
      this.Resize_DGVHeaders();
      if (UVpadViewer2_0.Properties.Settings.Default.b_isFormMax)
      {
        this.WindowState = FormWindowState.Maximized;
        // The splitter in the display control goes to 70 % of its width, for example 700 px at a
        // width of 1000.
        this._measumentDisplayAkt.cs_IrradP.SplitterDistance = (int)(this._measumentDisplayAkt.cs_IrradP.Width * 0.7);
      }
      else
      {
        // Only the normal size is saved on closing, so a maximized session keeps the last normal
        // size for the next start.
        this.Size = new Size(UVpadViewer2_0.Properties.Settings.Default.i_LastSizeW, UVpadViewer2_0.Properties.Settings.Default.i_LastSizeH);
      }

      // Connect With UV-Pad / Viewer
      this.Cursor = Cursors.WaitCursor;
      // Connecting probes every serial port and can take a while, so it runs off the UI thread.
      this.bW_Connect.RunWorkerAsync();
      this.dGV_MeasSelection.Refresh();

      // Hide Config-Tool  
      this.tSMI_ConfigTool.Visible = UVpadViewer2_0.Properties.Settings.Default.b_ShowAnlage && !UVpadViewer2_0.Properties.Settings.Default.b_LockAnlage;

      // Hide Life Messung at Typ-Professional
      this.tSMI_Live.Visible = UVpadViewer2_0.Properties.Settings.Default.b_ShowLive;
    }

    // Allways resize grid columns and headers
    private void Form1_Resize(object sender, EventArgs e)
    {
      // Widths go first, because the header label positions are computed from the resulting column
      // widths.
      this.dGV_MeasSelectionCollomResize();
      this.Resize_DGVHeaders();
    }

    // Resize grid headers after resizing
    private void Form1_ResizeEnd(object sender, EventArgs e)
    {
      this.Resize_DGVHeaders();
    }

    // Before Close Form, Save Resize and Colose Connection to Vpad/Viewer
    private void Form1_FormClosing(object sender, FormClosingEventArgs e)
    {
      // Save Window Settings
      if (this.WindowState == FormWindowState.Maximized)
      {
        // When maximized, the stored width and height stay unchanged, so restoring later brings
        // back the last normal size.
        UVpadViewer2_0.Properties.Settings.Default.b_isFormMax = true;
      }
      else
      {
        UVpadViewer2_0.Properties.Settings.Default.b_isFormMax = false;
        UVpadViewer2_0.Properties.Settings.Default.i_LastSizeH = this.Size.Height;
        UVpadViewer2_0.Properties.Settings.Default.i_LastSizeW = this.Size.Width;
      }
      // Saved here so the next constructor and Form1_Load read the state from this session.
      UVpadViewer2_0.Properties.Settings.Default.Save();

      // If Still Connected Close Connection
      if (this._uVPadControll.isComConnect) this._uVPadControll.Disconnect();
    }

    /// <summary>
    /// Shared handler for the report events of the controller and of the display control. The error
    /// flag decides how the status strip shows the text.
    /// </summary>
    private void _uVPadControll_ReportEvent(object sender, ReportEventArgs e)
    {
      // Write Report from UVpad to Bottom Status Strip
      this._BottomStatusStrip.SetEventText(e.isError, e.Report);
    }

    /// <summary>
    /// All five device menu items follow aktConnect. A null _padInfos, which GetPadInfos can
    /// return, disables all of them.
    /// </summary>
    private void GUIEnableStade()
    {
      // Set Disable/Enable Status for GUI-Elements
      if (this._padInfos != null)
      {
        this.tSMI_Speichern.Enabled = this._padInfos.aktConnect;
        this.tSMI_ConfigTool.Enabled = this._padInfos.aktConnect;
        this.tSMI_Live.Enabled = this._padInfos.aktConnect;
        this.tSMI_Delete.Enabled = this._padInfos.aktConnect;
        this.tSMI_NewLode.Enabled = this._padInfos.aktConnect;

      }
      else
      {
        this.tSMI_Speichern.Enabled = false;
        this.tSMI_ConfigTool.Enabled = false;
        this.tSMI_Live.Enabled = false;
        this.tSMI_Delete.Enabled = false;
        this.tSMI_NewLode.Enabled = false;
      }
    }

    /// <summary>
    /// mText is a key passed to SGlobals.getMBString, and the result is split at tabs into text and
    /// caption. With fewer than two parts the key itself is shown without a caption. An empty key
    /// returns Cancel and shows nothing. The status strip gets the text as an error, with newlines
    /// removed so it fits on one line.
    /// </summary>
    private DialogResult ShowMessageBox(string mText)
    {
      // Get Message-Box-Text from StaticGloabl.cs
      string[] mBT = SGlobals.getMBString(mText, null).Split('\t');

      // If Message Text == Empty, Decline Calling
      if (mText == string.Empty) return DialogResult.Cancel;

      // Write Message-Text to Status-Braltion-Strip and as Pop-up MessageBox
      if (mBT.Length >= 2)
      {
        this._BottomStatusStrip.SetEventText(true, mBT[0].Replace("\n", ""));
        return MessageBox.Show(mBT[0], mBT[1], MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
      else
      {
        this._BottomStatusStrip.SetEventText(true, mText);
        return MessageBox.Show(mText);
      }
    }

    /// <summary>
    /// Same lookup and empty-key rule as the one-argument version, with the buttons chosen by the
    /// caller. The dialog result is returned so callers can test for OK.
    /// </summary>
    private DialogResult ShowMessageBox(string mText, MessageBoxButtons mbb)
    {
      // Get Message-Box-Text from StaticGloabl.cs
      string[] mBT = SGlobals.getMBString(mText, null).Split('\t');

      // If Message Text == Empty, Decline Calling
      if (mText == string.Empty) return DialogResult.Cancel;

      // Write Message-Text to Status-Braltion-Strip and as Pop-up MessageBox
      if (mBT.Length >= 2)
      {
        this._BottomStatusStrip.SetEventText(true, mBT[0].Replace("\n", ""));
        return MessageBox.Show(mBT[0], mBT[1], mbb, MessageBoxIcon.Error);
      }
      else
      {
        this._BottomStatusStrip.SetEventText(true, mText);
        return MessageBox.Show(mText, string.Empty, mbb);
      }
    }

    /// <summary>
    /// Same lookup as the other overloads. The status strip is written only when
    /// b_showinBotonStatus is set, and it marks the text as an error only for the Error icon.
    /// </summary>
    private DialogResult ShowMessageBox(string mText, MessageBoxButtons mbb, MessageBoxIcon mbi, bool b_showinBotonStatus)
    {
      // Get Message-Box-Text from StaticGloabl.cs
      string[] mBT = SGlobals.getMBString(mText, null).Split('\t');

      // If Message Text == Empty, Decline Calling
      if (mText == string.Empty) return DialogResult.Cancel;

      // Write Message-Text to Status-Braltion-Strip and as Pop-up MessageBox
      if (mBT.Length >= 2)
      {
        if (b_showinBotonStatus) this._BottomStatusStrip.SetEventText(mbi == MessageBoxIcon.Error, mBT[0].Replace("\n", ""));
        return MessageBox.Show(mBT[0], mBT[1], mbb, mbi);
      }
      else
      {
        if (b_showinBotonStatus) this._BottomStatusStrip.SetEventText(mbi == MessageBoxIcon.Error, mText);
        return MessageBox.Show(mText, string.Empty, mbb, mbi);
      }
    }

    //  BackGroundWorker /////////////////

    // Start BackGR. on Click on tSMI_Dis_Connect
    private void tSMI_Dis_Connect_Click(object sender, EventArgs e)
    {
      // Toggles the connection. Disconnecting resets the controller and the pad flag, empties both
      // lists and the grid, clears the chart, disables the device menus, and asks all three
      // workers to stop.
      if (this._uVPadControll.isComConnect)
      {
        this._uVPadControll.Disconnect();
        this._uVPadControll.isComConnect = false;
        if (this._padInfos != null) this._padInfos.aktConnect = false;
        this.dGV_MeasSelection.Rows.Clear();
        this._dataLists.mD_UvPad.Clear();
        this._dataLists.mD_RefMeas.Clear();
        // With both lists empty, setMeasGrafChannels only clears the chart and returns.
        this.setMeasGrafChannels();
        this.GUIEnableStade();
        this._BottomStatusStrip.tSSL_NameandNumber.Text = GUITexte.s_NoDevice;
        this._BottomStatusStrip.tSSL_NameandNumber.BackColor = Color.LightPink;
        this.tSMI_Dis_Connect.Text = GUITexte.s_Connect;

        // Cancel BGW if Busy
        if (this.bW_GetMeasValues.IsBusy) this.bW_GetMeasValues.CancelAsync();
        if (this.bW_GetMeasurments.IsBusy) this.bW_GetMeasurments.CancelAsync();
        if (this.bW_Connect.IsBusy) this.bW_Connect.CancelAsync();
      }
      else
      {
        // The progress bar shows during the attempt. The failure branch of the completion handler
        // hides it again.
        this._BottomStatusStrip.tS_ProgressBar.Visible = true;
        if (!this.bW_Connect.IsBusy) this.bW_Connect.RunWorkerAsync();
      }
    }

    /// <summary>
    /// Makes up to five passes over the serial port names and stops at the first port where
    /// TestComPort returns true. If no port answers, the worker ends normally and the completion
    /// handler finds isComConnect false.
    /// </summary>
    private void bW_Connect_DoWork(object sender, DoWorkEventArgs e)
    {
      for (int i = 0; i < 5; i++)
      {
        // The names are read again on each pass, so a port that shows up during the attempt is
        // found in a later pass.
        string[] serPA = SerialPort.GetPortNames();
        for (int j = 0; j < serPA.Length; j++)
        {
          if (this._uVPadControll.TestComPort(serPA[j])) return;
        }
      }
    }

    /// <summary>
    /// Runs on the UI thread after the port probe. On a connection with device info it updates the
    /// status strip, title and settings, resets the measurement count, and starts both download
    /// workers. Otherwise it shows the no-device message.
    /// </summary>
    private void bW_Connect_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
      this.Cursor = Cursors.Default;
      if (this._uVPadControll.isComConnect)
      {
        // GetPadInfos may return null. The code then falls through to the same no-device path as a
        // failed probe.
        this._padInfos = _uVPadControll.GetPadInfos();
        if (this._padInfos != null)
        {
          this._BottomStatusStrip.tSSL_NameandNumber.Text = this._padInfos.geraeteName + " [" + this._padInfos.uvpad_Serienummer + "]";
          this._BottomStatusStrip.tSSL_NameandNumber.BackColor = Color.LightGreen;
          // A scale of 50, matching the "/50" capacity shown in the info box. ProgressChanged
          // advances it one step per measurement.
          this._BottomStatusStrip.tS_ProgressBar.Maximum = 50;
          this._BottomStatusStrip.tS_ProgressBar.Value = 0;
          // Config_Menu anzeigen / Abfrage Anlage UVpad PRO
          this.tSMI_ConfigTool.Visible = this._padInfos.b_Anlage;
          // The config-tool setting follows the device flag unless the user has locked it.
          if (UVpadViewer2_0.Properties.Settings.Default.b_ShowAnlage != this._padInfos.b_Anlage && !UVpadViewer2_0.Properties.Settings.Default.b_LockAnlage)
            UVpadViewer2_0.Properties.Settings.Default.b_ShowAnlage = this._padInfos.b_Anlage;
          // Saved so the constructor at the next start can choose the title and logo before
          // connecting.
          UVpadViewer2_0.Properties.Settings.Default.s_LastConnectName = this._padInfos.geraeteName;
          UVpadViewer2_0.Properties.Settings.Default.Save();

          // Change Form Text on UVPad-/Viwer
          if (this._padInfos.geraeteName.Contains("UVpad"))
          {
            pB_Logo.Visible = true;
            this.Text = "UVPad Viewer - SW: " + s_AssamblyVerionNumber.Remove(s_AssamblyVerionNumber.LastIndexOf('.'));
          }
          else
          {
            pB_Logo.Visible = false;
            this.Text = "Viewer - SW: " + s_AssamblyVerionNumber.Remove(s_AssamblyVerionNumber.LastIndexOf('.'));
          }
          // The firmware version is appended to whichever title was chosen above.
          this.Text = this.Text + " - FW: " + _padInfos.geraeteVersion;

          // Wellenlängen berechnen und speichern
          this._padInfos.berechneWellenlaenge();
          // From here on the same menu item disconnects.
          this.tSMI_Dis_Connect.Text = GUITexte.s_Disconect;
          // The count of an earlier download would let bW_GetMeasValues decode stale records.
          this._uVPadControll.NumberOfMeas = 0;
          // The download and the polling run side by side. The poller waits on newMD and
          // NumberOfMeas, which the download updates.
          if (!this.bW_GetMeasurments.IsBusy) this.bW_GetMeasurments.RunWorkerAsync();
          if (!this.bW_GetMeasValues.IsBusy) this.bW_GetMeasValues.RunWorkerAsync();
          // Returning skips the no-device handling below.
          return;
        }
      }
      // Reached when no port answered or no device info was returned.
      this._BottomStatusStrip.tS_ProgressBar.Visible = false;
      this.ShowMessageBox(AnnoText.e_NoDevice);
      this._BottomStatusStrip.tSSL_NameandNumber.Text = GUITexte.s_NoDevice;
      this._BottomStatusStrip.tSSL_NameandNumber.BackColor = Color.LightPink;
      this.tSMI_Dis_Connect.Text = GUITexte.s_Connect;
    }

    /// <summary>
    /// Runs the whole device download on the worker thread. Single records come in through
    /// bW_GetMeasValues.
    /// </summary>
    private void bW_GetMeasurments_DoWork(object sender, DoWorkEventArgs e)
    {
      this._uVPadControll.StartGetMesurment();
    }

    /// <summary>
    /// When the download ends, the bar is filled and hidden, the unit labels are set from the
    /// received measurements, and the menus follow the connection state.
    /// </summary>
    private void bW_GetMeasurments_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
      this._BottomStatusStrip.tS_ProgressBar.Value = this._BottomStatusStrip.tS_ProgressBar.Maximum;
      this._BottomStatusStrip.tS_ProgressBar.Visible = false;
      this.SetUnitInTable();
      GUIEnableStade();
    }

    /// <summary>
    /// Setzt die Spalten Textunits
    /// </summary>
    private void SetUnitInTable()
    {
      // The header labels show the irradiance and dose unit shared by all measurements of the
      // active list: the device list when connected, the reference list otherwise. An empty list
      // keeps "[]". When any irradiance unit differs from the one before it, both labels show
      // "[???]". For example, units A, A, B break at the third entry. Dose units are not compared;
      // the dose label takes the last entry that matched.
      String izeunit = "[]";
      String dunit = "[]";
      if (this._padInfos.aktConnect)
      {
        for (int i = 0; i < this._dataLists.mD_UvPad.Count; i++)
        {
          // With i == 0 the first entry always sets the units, so one measurement is enough to
          // show them.
          if (i == 0 || (i > 0 && this._dataLists.mD_UvPad[i - 1].s_MeasUnitIrradiance == this._dataLists.mD_UvPad[i].s_MeasUnitIrradiance))
          {
            izeunit = this._dataLists.mD_UvPad[i].s_MeasUnitIrradiance;
            dunit = this._dataLists.mD_UvPad[i].s_MeasUnitDose;
          }
          else
          {
            izeunit = "[???]";
            dunit = "[???]";
            break;
          }
        }
      }
      else
      {
        // Same check over the references, used while no device is connected.
        for (int i = 0; i < this._dataLists.mD_RefMeas.Count; i++)
        {
          if (i == 0 || (i > 0 && this._dataLists.mD_RefMeas[i - 1].s_MeasUnitIrradiance == this._dataLists.mD_RefMeas[i].s_MeasUnitIrradiance))
          {
            izeunit = this._dataLists.mD_RefMeas[i].s_MeasUnitIrradiance;
            dunit = this._dataLists.mD_RefMeas[i].s_MeasUnitDose;
          }
          else
          {
            izeunit = "[???]";
            dunit = "[???]";
            break;
          }
        }
      }

      // The unit is appended to the localized column group title.
      l_blBesStaerke.Text = GUITexte.s_Irradiation + " " + izeunit;
      l_blBesDosis.Text = GUITexte.s_IrradDose + " " + dunit;
    }

    /// <summary>
    /// Controller callback. One set flag lets the polling loop fetch once, even when no new count
    /// has arrived yet.
    /// </summary>
    private void TriggerNewMesData()
    {
      this.newMD = true;
    }

    /// <summary>
    /// Only requests cancellation. The polling loop still fetches every measurement counted so far
    /// before it stops.
    /// </summary>
    private void EndNewMesData()
    {
      this.bW_GetMeasValues.CancelAsync();
    }

    /// <summary>
    /// Polls for downloaded measurements until cancelled and every counted one is fetched. index
    /// is the next slot to fetch. The inner loop waits while no new-data trigger has arrived and
    /// every measurement the device has counted is already fetched. A null result ends the worker
    /// without advancing index.
    /// </summary>
    private void bW_GetMeasValues_DoWork(object sender, DoWorkEventArgs e)
    {
      // Index of the next record to fetch. It restarts at 0 on each run, which is why NumberOfMeas
      // is reset before the workers start.
      int index = 0;
      // The loop runs while no cancel is pending or while records remain. For example, if the
      // cancel arrives at index 3 with 5 counted, records 3 and 4 are still fetched.
      for (; !this.bW_GetMeasValues.CancellationPending || index < this._uVPadControll.NumberOfMeas; )
      {
        // Spins without sleeping until a trigger arrives or the count grows. Cancellation is
        // checked only while nothing is left to fetch.
        while (!this.newMD && index == this._uVPadControll.NumberOfMeas)
          if (this.bW_GetMeasValues.CancellationPending)
          {
            e.Cancel = true;
            return;
          }
        // Cleared before the fetch, so a trigger that arrives during GetMeasurment is kept for the
        // next pass.
        this.newMD = false;
        // The pad info is passed along with the index, so decoding uses the wavelengths computed
        // at connect.
        MeasumentData md = this._uVPadControll.GetMeasurment(index, this._padInfos);
        if (md != null)
        {
          // The measurement goes to ProgressChanged, which adds it to the list and the grid on the
          // UI thread.
          this.bW_GetMeasValues.ReportProgress(index, md);
          ++index;
        }
        else
          return;
      }
      // Leaving the loop through CancellationPending, once all counted measurements are fetched,
      // marks the run as cancelled, just like the inner wait.
      e.Cancel = true;
    }

    private void bW_GetMeasValues_ProgressChanged(object sender, ProgressChangedEventArgs e)
    {
      // The list is only changed here on the UI thread, so it never changes while the window reads
      // or clears it. A measurement that arrives after a disconnect is dropped.
      if (!this._uVPadControll.isComConnect)
        return;
      this._dataLists.mD_UvPad.Add((MeasumentData)e.UserState);
      this.Set_DGVRow((MeasumentData)e.UserState);
      // The first measurement to arrive hides the no-measurements panel.
      this.p_NoMeas.Visible = false;
      // One step per measurement on the scale of 50 set at connect.
      this._BottomStatusStrip.tS_ProgressBar.PerformStep();
      // The header labels are placed again after each added row.
      this.Resize_DGVHeaders();
    }

    /// <summary>
    /// The no-measurements panel ends up in front only when the device counted no measurements.
    /// Otherwise it is pushed behind the grid.
    /// </summary>
    private void bW_GetMeasValues_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
      this.p_NoMeas.Visible = this._uVPadControll.NumberOfMeas == 0;
      if (p_NoMeas.Visible)
        this.p_NoMeas.BringToFront();
      else
        this.p_NoMeas.SendToBack();
    }

    // Add Row to Grid
    private void Set_DGVRow(MeasumentData mD)
    {
      // The state marker goes into the level column: OK gives "(✓)", notOK gives "(D)", and any
      // other state keeps "(!!!)". setzeToolTipTexte reads these markers back to pick the tooltip.
      string mstatetext = "(!!!)";
      if (mD.mS_MeasurmentOK == MeasumentData.MeasStade.OK)
        mstatetext = "(✓)";
      else if (mD.mS_MeasurmentOK == MeasumentData.MeasStade.notOK)
        mstatetext = "(D)";

      // The row count before adding equals the index of the new row, which is used for header
      // numbering, colours and tooltips.
      int icount = dGV_MeasSelection.Rows.Count;
      // Reference rows are marked in the time column, so both kinds of rows can share one grid.
      var statusText = mD.b_isRefMeas ? "Ref.: " : "";
      // d_values_MaxBes_MaxDosis needs at least eight entries: 1, 2, 3, 0 follow the irradiance
      // total and 5, 6, 7, 4 follow the dose total. The duration is l_messdauer_t times
      // zeitverlauf_intervall, rounded to one place, for example 120 × 0.5 gives "60 s". New rows
      // always start unmarked.
      dGV_MeasSelection.Rows.Add(new object[]{
        false, // export marker
        $"{statusText}{mD.dt_TimeStamp:G}",
        mD.d_values_MaxBes_Total.ToString(),
        mD.d_values_MaxBes_MaxDosis[1].ToString(),
        mD.d_values_MaxBes_MaxDosis[2].ToString(),
        mD.d_values_MaxBes_MaxDosis[3].ToString(),
        mD.d_values_MaxBes_MaxDosis[0].ToString(),
        mD.d_values_MaxDosis_Total.ToString(),
        mD.d_values_MaxBes_MaxDosis[5].ToString(),
        mD.d_values_MaxBes_MaxDosis[6].ToString(),
        mD.d_values_MaxBes_MaxDosis[7].ToString(),
        mD.d_values_MaxBes_MaxDosis[4].ToString(),
        $"{mD.l_integrationszeit_t} ms   {mD.empfindlichkeit_in_Messung[0]}",
        $"{mD.l_aussteuerungInProzent} %   {mstatetext}",
        System.Convert.ToString(Math.Round(mD.l_messdauer_t * mD.zeitverlauf_intervall, 1)) + " s",
        mD.s_kommentarINmessung      
      });

      // The Tag links the row to its measurement, so marking, notes, export and chart work after
      // rows are re-sorted or rebuilt.
      dGV_MeasSelection.Rows[dGV_MeasSelection.Rows.Count - 1].Tag = mD;

      // Row headers count from 1 in insertion order and start again at 1 after each rebuild.
      dGV_MeasSelection.Rows[dGV_MeasSelection.Rows.Count - 1].HeaderCell.Value = (icount + 1).ToString();
      // Every state other than OK colours the whole row light pink.
      if (mD.mS_MeasurmentOK != MeasumentData.MeasStade.OK)
        dGV_MeasSelection.Rows[dGV_MeasSelection.Rows.Count - 1].DefaultCellStyle.BackColor = Color.LightPink;

      // The colour follows the measurement number, as the chart series' colour does, and wraps
      // at SumColor.Count, e.g. number 12 with 10 colours gets colour 2. Reference rows index
      // RefColor with the same wrapped value, so RefColor needs at least as many entries as
      // SumColor.
      int icolor = mD.i_MesNumber;
      Color FarbeSelected = Color.Gray;

      if (mD.b_isRefMeas)
      {
        // Subtracting until below the count works like a modulo for non-negative numbers.
        while (icolor >= SGlobals.SumColor.Count)
        {
          icolor -= SGlobals.SumColor.Count;
        }
        FarbeSelected = SGlobals.RefColor[icolor];
      }
      else
      {
        while (icolor >= SGlobals.SumColor.Count)
        {
          icolor -= SGlobals.SumColor.Count;
        }
        FarbeSelected = SGlobals.SumColor[icolor];
      }

      // Both the normal and the selection background are set, so the colour stays visible while
      // the marker cell is selected.
      dGV_MeasSelection[Export_Marker.Index, icount].Style.BackColor = FarbeSelected;
      dGV_MeasSelection[Export_Marker.Index, icount].Style.SelectionBackColor = FarbeSelected;
      // Tooltips are set last, because they read back the cell texts written above.
      this.setzeToolTipTexte(icount);
      this.dGV_MeasSelection.ClearSelection();
    }

    /// <summary>
    /// Places the two group title labels over the header cells. The irradiance label spans
    /// dGVTB_Gesamt_BesSt through dGVTB_VIS_GesBesSt, and the dose label spans dGVTB_Gesamt_BesDo
    /// through dGVTB_VIS_BesDo. Each label is one pixel wider than its columns and overlaps the
    /// header by one pixel, for example columns of 60+50+50+50 give a width of 211.
    /// </summary>
    private void Resize_DGVHeaders()
    {
      int width1 = 0;
      int iX1 = 0;
      int width2 = 0;
      int iX2 = 0;

      Rectangle r1;
      Rectangle r2;

      // Starting at 1 leaves the export marker column out of both sums.
      for (int i = 1; i < dGV_MeasSelection.Columns.Count; ++i)
      {
        if (i >= this.dGVTB_Gesamt_BesSt.Index && i <= this.dGVTB_VIS_GesBesSt.Index)
          width1 += this.dGV_MeasSelection.Columns[i].Width;
        if (i >= this.dGVTB_Gesamt_BesDo.Index && i <= this.dGVTB_VIS_BesDo.Index)
          width2 += this.dGV_MeasSelection.Columns[i].Width;
      }

      // Row -1 selects the header cell. For a column scrolled out of view the rectangle is empty,
      // and the label goes to x = -1.
      r1 = this.dGV_MeasSelection.GetCellDisplayRectangle(dGVTB_Gesamt_BesSt.Index, -1, true);
      iX1 = r1.X;
      r2 = this.dGV_MeasSelection.GetCellDisplayRectangle(dGVTB_Gesamt_BesDo.Index, -1, true);
      iX2 = r2.X;

      l_blBesStaerke.Location = new Point(iX1 - 1, dGV_MeasSelection.Location.Y - l_blBesStaerke.Size.Height + 1);
      l_blBesStaerke.Size = new Size(width1 + 1, l_blBesStaerke.Height);

      l_blBesDosis.Location = new Point(iX2 - 1, dGV_MeasSelection.Location.Y - l_blBesDosis.Size.Height + 1);
      l_blBesDosis.Size = new Size(width2 + 1, l_blBesDosis.Height);

      // Centers the no-measurements panel over the grid, offset by the grid's top.
      p_NoMeas.Location = new Point(dGV_MeasSelection.Width / 2 - p_NoMeas.Width / 2, dGV_MeasSelection.Height / 2 - p_NoMeas.Height / 2 + dGV_MeasSelection.Location.Y);
    }

    // Resize Collons
    private void dGV_MeasSelectionCollomResize()
    {
      // Splits the grid width, minus the row headers, between the columns in proportion to their
      // FillWeight. For example, 1000 px and a weight sum of 400 give 2.5 px per weight, so a
      // weight-30 column gets 75 px. The last column takes whatever the int truncation leaves
      // over, so the columns fill the width exactly.
      int mW = this.dGV_MeasSelection.Size.Width - this.dGV_MeasSelection.RowHeadersWidth;
      double usedWidth = 0.0;
      double widthPerWeight = 0.0;
      double weightSum = 0.0;

      for (int index = 0; index < dGV_MeasSelection.Columns.Count; ++index)
        weightSum += dGV_MeasSelection.Columns[index].FillWeight;

      widthPerWeight = mW / weightSum;

      for (int index = 0; index < dGV_MeasSelection.Columns.Count - 1; ++index)
      {
        // Without AutoSizeMode None the grid would size the column itself and overwrite the
        // computed width.
        dGV_MeasSelection.Columns[index].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
        dGV_MeasSelection.Columns[index].Width = (int)(dGV_MeasSelection.Columns[index].FillWeight * widthPerWeight);
        usedWidth += dGV_MeasSelection.Columns[index].Width;
      }

      this.dGV_MeasSelection.Columns[this.dGV_MeasSelection.Columns.Count - 1].Width = (int)(mW - usedWidth);

    } // DGVResize End

    /// <summary>
    /// Rebuilds the grid with references first, then device measurements. All export marks are
    /// lost, since Set_DGVRow adds rows unmarked.
    /// </summary>
    private void RefrechTable()
    {
      this.dGV_MeasSelection.Rows.Clear();
      for (int index = 0; index < this._dataLists.mD_RefMeas.Count; ++index)
        this.Set_DGVRow(this._dataLists.mD_RefMeas[index]);
      for (int index = 0; index < this._dataLists.mD_UvPad.Count; ++index)
        this.Set_DGVRow(this._dataLists.mD_UvPad[index]);
    }

    #region ToolTips

    /// <summary>
    /// Sets tooltips by looking for the state and sensitivity markers in the row's own cell texts.
    /// The level column checks "D" before "!!!". The sensitivity markers (n), (a), (h), (f-), (f+)
    /// and (PD) each select a text, and any other text clears the tooltip. The Tmax tooltip is
    /// added only when the device firmware passes the versionspruefung check against "1.3.3".
    /// </summary>
    private void setzeToolTipTexte(int i_Row)
    {
      MeasumentData md;
      int columnIndex;
      this.dGV_MeasSelection.ShowCellToolTips = true;
      DataGridViewRow r = this.dGV_MeasSelection.Rows[i_Row];
      // The Tag is read only for the Tmax tooltip.
      md = (MeasumentData)r.Tag;
      columnIndex = this.dGVTB_Aussteuerung.Index;
      if (r.Cells[columnIndex].Value != null)
      {
        if (r.Cells[columnIndex].Value.ToString().Contains("D"))
        {
          r.Cells[columnIndex].ToolTipText = GUITexte.tt_IrradOKDoseNot;
        }
        else if (r.Cells[columnIndex].Value.ToString().Contains("!!!"))
        {
          r.Cells[columnIndex].ToolTipText = GUITexte.tt_noValidMeas;
        }
        else
        {
          r.Cells[columnIndex].ToolTipText = GUITexte.tt_MeasOK;
        }
      }
      columnIndex = this.dGVTB_Integrationszeit.Index;
      if (r.Cells[columnIndex].Value != null)
      {
        if (r.Cells[columnIndex].Value.ToString().Contains("(n)"))
        {
          r.Cells[columnIndex].ToolTipText = GUITexte.tt_SensLow;
        }
        else if (r.Cells[columnIndex].Value.ToString().Contains("(a)"))
        {
          r.Cells[columnIndex].ToolTipText = GUITexte.tt_SensAuto;
        }
        else if (r.Cells[columnIndex].Value.ToString().Contains("(h)"))
        {
          r.Cells[columnIndex].ToolTipText = GUITexte.tt_SensHigh;
        }
        else if (r.Cells[columnIndex].Value.ToString().Contains("(f-)"))
        {
          r.Cells[columnIndex].ToolTipText = GUITexte.tt_SensFixLow;
        }
        else if (r.Cells[columnIndex].Value.ToString().Contains("(f+)"))
        {
          r.Cells[columnIndex].ToolTipText = GUITexte.tt_SensFixHigh;
        }
        else if (r.Cells[columnIndex].Value.ToString().Contains("(PD)"))
        {
          r.Cells[columnIndex].ToolTipText = GUITexte.tt_SensPhoto;
        }
        else
        {
          r.Cells[columnIndex].ToolTipText = "";
        }
      }
      columnIndex = this.dGVTB_Messung.Index;
      if (r.Cells[columnIndex].Value != null && this._padInfos.versionspruefung(this._padInfos.geraeteVersion, "1.3.3"))
      {
        r.Cells[columnIndex].ToolTipText = "Tmax: " + md.t_zeitverlauf_Emax.ToString() + " s";
      }
    }

    // generate Tooltiptext
    private void setzeToolTipTexte()
    {
      // Applies the per-row tooltips to every row, for example after the language has changed.
      this.dGV_MeasSelection.ShowCellToolTips = true;

      foreach (DataGridViewRow r in dGV_MeasSelection.Rows)
      {
        this.setzeToolTipTexte(r.Index);
      }


    }
    #endregion ToolTips

    #region dGV

    // DGV Interactions
    private void dGV_MeasSelection_CellClick(object sender, DataGridViewCellEventArgs e)
    {
      // A click on the marker cell flips it and redraws the chart at once.
      if (e.RowIndex >= 0 && e.ColumnIndex == Export_Marker.Index)
      {
        dGV_MeasSelection[e.ColumnIndex, e.RowIndex].Value = !Convert.ToBoolean(dGV_MeasSelection[e.ColumnIndex, e.RowIndex].Value);
        this.setMeasGrafChannels();
      }
      else if (e.RowIndex >= 0 && e.ColumnIndex == dGVTB_Kommentar.Index && !((MeasumentData)dGV_MeasSelection.Rows[e.RowIndex].Tag).b_isRefMeas)
      {
        // Notes can be edited only on device rows, because reference rows are excluded above. A
        // click on a header row clears the selection.
        this.irowindex = e.RowIndex;
        this.icolomindex = e.ColumnIndex;
        this.OpenNote();

      }
      else if (e.RowIndex < 0)
        dGV_MeasSelection.ClearSelection();
    }

    /// <summary>
    /// A double click on a marker marks only that row and clears every other mark.
    /// </summary>
    private void dGV_MeasSelection_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
    {
      // export marker in column
      if (e.RowIndex >= 0 && e.ColumnIndex == Export_Marker.Index)
      {
        foreach (DataGridViewRow r in dGV_MeasSelection.Rows)
          r.Cells[e.ColumnIndex].Value = false;

        dGV_MeasSelection[e.ColumnIndex, e.RowIndex].Selected = true;

        dGV_MeasSelection[e.ColumnIndex, e.RowIndex].Value = true;
        this.setMeasGrafChannels();
      }
    }

    #endregion dGV  
    #region TextBoxNote

    /// <summary>
    /// Opens a floating RichTextBox that edits the note cell at irowindex and icolomindex. It is
    /// 100 px wider than the column and 100 px high, with its right edge on the cell's right edge.
    /// Its top is computed from the row index and the template height: for example, menu 24 + grid
    /// top 40 + header 30 + 3 × 22 + 7 gives 167 for row 2. Enter or losing the focus saves it
    /// through SetNoteText.
    /// </summary>
    private void OpenNote()
    {

      RichTextBox richNote = new RichTextBox();

      richNote.Text = dGV_MeasSelection[icolomindex, irowindex].Value.ToString();
      // The caret starts at the end of the existing note.
      richNote.SelectionStart = richNote.Text.Length;
      richNote.Size = new Size(dGV_MeasSelection.Columns[icolomindex].Width + 100, 100);

      int iZoneToMenuBar = this.menuStrip1.Height + this.dGV_MeasSelection.Location.Y + this.dGV_MeasSelection.ColumnHeadersHeight + (irowindex + 1) * this.dGV_MeasSelection.RowTemplate.Height + 7;
      Point p = this.PointToScreen(this.dGV_MeasSelection.GetCellDisplayRectangle(icolomindex, irowindex, false).Location);

      Point iLocation = this.Location;

      // Subtracting the form's screen position gives the horizontal position relative to the
      // form's outer edge.
      Point diSZone = new Point(p.X - iLocation.X, p.Y - iLocation.Y);

      richNote.Location = new Point(diSZone.X - richNote.Width + dGV_MeasSelection.Columns[icolomindex].Width, iZoneToMenuBar);
      richNote.BorderStyle = BorderStyle.FixedSingle;

      // The note box must be saved exactly once, either by Enter or by losing the focus.
      richNote.LostFocus += new System.EventHandler(RichTextBox_LostFocus);
      richNote.KeyDown += new System.Windows.Forms.KeyEventHandler(RichTextBox_KeyDown);

      // The box is added to the form itself, not to the grid, so it can overlap other controls.
      this.Controls.Add(richNote);
      richNote.BringToFront();
      richNote.Focus();

    }

    /// <summary>
    /// Writes the text to the grid cell and to the row's measurement, so export and later table
    /// rebuilds keep the note, and then removes the box from the form.
    /// </summary>
    private void SetNoteText(object sender)
    {
      this.dGV_MeasSelection[icolomindex, irowindex].Value = ((RichTextBox)sender).Text;
      // Saved once: the removed box must not save again when it loses the focus later.
      ((RichTextBox)sender).LostFocus -= new System.EventHandler(RichTextBox_LostFocus);
      this.Controls.Remove((Control)sender);
      ((MeasumentData)dGV_MeasSelection.Rows[irowindex].Tag).s_kommentarINmessung = ((RichTextBox)sender).Text;
    }

    private void RichTextBox_KeyDown(object sender, KeyEventArgs e)
    {
      // Alt+Enter adds a line break, and plain Enter saves and closes the note.
      if (e.KeyCode == Keys.Return && e.Alt)
      {
        ((RichTextBox)sender).Text += "\r\n";
        ((RichTextBox)sender).SelectionStart = ((RichTextBox)sender).Text.Length;
        // The line break is added by hand above, so the key press itself is suppressed and no
        // second break is added.
        e.SuppressKeyPress = true;
        ((RichTextBox)sender).Focus();
      }
      else if (e.KeyCode == Keys.Return)
      {
        this.SetNoteText(sender);
      }
    }

    /// <summary>
    /// Clicking elsewhere saves the note as well.
    /// </summary>
    private void RichTextBox_LostFocus(object sender, EventArgs e)
    {
      this.SetNoteText(sender);
    }

    #endregion TextBoxNote     

    #region MeasButtons

    /// <summary>
    /// Marks every row, references included, and redraws the chart.
    /// </summary>
    private void selectAllToolStripMenuItem_Click(object sender, EventArgs e)
    {
      foreach (DataGridViewRow r in this.dGV_MeasSelection.Rows)
        r.Cells[this.Export_Marker.Index].Value = true;
      this.setMeasGrafChannels();
    }

    private void deselectAlloolStripMenuItem_Click(object sender, EventArgs e)
    {
      DeselectAll();
    }

    /// <summary>
    /// Clears all marks. setMeasGrafChannels then finds none and leaves an empty chart.
    /// </summary>
    private void DeselectAll()
    {
      foreach (DataGridViewRow r in this.dGV_MeasSelection.Rows)
        r.Cells[this.Export_Marker.Index].Value = false;
      this.setMeasGrafChannels();
    }

    #endregion MeasButtons

    /// <summary>
    /// Rebuilds the chart from the marked rows, in grid order. The chart is cleared even when there
    /// is no data. sameUnit turns false if any marked measurement's irradiance unit differs from the
    /// first device measurement's unit, or from the first reference's when the device list is
    /// empty.
    /// </summary>
    public void setMeasGrafChannels()
    {
      int markedCount = 0;
      int heldIndex = 0;
      // Clearing first means the chart also ends up empty when there is no data at all.
      this._measumentDisplayAkt.ClearAll();
      bool sameUnit = true;
      double max = -8388608.0;
      double min = 8388608.0;
      double duration = 0.0;
      if (this._dataLists.mD_UvPad.Count <= 0 && this._dataLists.mD_RefMeas.Count <= 0)
        return;
      // The unit of the first device measurement is the reference, or the first reference's unit
      // when there are no device measurements.
      string firstUnit = this._dataLists.mD_UvPad.Count > 0 ? this._dataLists.mD_UvPad[0].s_MeasUnitIrradiance : this._dataLists.mD_RefMeas[0].s_MeasUnitIrradiance;
      // First pass: only counts marks, so the array can be sized exactly.
      for (int rowIndex = 0; rowIndex < this.dGV_MeasSelection.Rows.Count; ++rowIndex)
      {
        if (Convert.ToBoolean(this.dGV_MeasSelection[this.Export_Marker.Index, rowIndex].Value))
          ++markedCount;
      }
      // The array is sized to the number of marked rows, so heldIndex runs from 0 to markedCount - 1.
      this._dataLists.mDHoldSelected = new MeasumentData[markedCount];
      // Second pass: fills the array in grid order, references before device rows.
      for (int rowIndex = 0; rowIndex < this.dGV_MeasSelection.Rows.Count; ++rowIndex)
      {
        if (Convert.ToBoolean(this.dGV_MeasSelection[this.Export_Marker.Index, rowIndex].Value))
        {
          if ((MeasumentData)this.dGV_MeasSelection.Rows[rowIndex].Tag != null)
            this._dataLists.mDHoldSelected[heldIndex] = (MeasumentData)this.dGV_MeasSelection.Rows[rowIndex].Tag;
          if (this._dataLists.mDHoldSelected[heldIndex].s_MeasUnitIrradiance != firstUnit)
            sameUnit = false;
          ++heldIndex;
        }
      }
      // The time and info selections and the offset refer to the old selection, so they are reset.
      this._measumentDisplayAkt.cB_MeasSelectTime.Items.Clear();
      this._measumentDisplayAkt.cB_MeasSelectTime.Text = string.Empty;
      this._measumentDisplayAkt.cB_MeasSelectInfo.Items.Clear();
      this._measumentDisplayAkt.cB_MeasSelectInfo.Text = string.Empty;
      this._measumentDisplayAkt.nUD_Offset.Value = 0.0m;
      if (this._dataLists.mDHoldSelected.Length != 0)
      {
        // Axis labels come from the first marked measurement. sameUnit tells the display whether
        // the marked units differ.
        this._measumentDisplayAkt.SetAxisLabels(sameUnit, this._dataLists.mDHoldSelected[0].s_MeasUnitIrradiance, this._dataLists.mDHoldSelected[0].s_MeasUnitDose);
        double maxDuration = 0.0;
        foreach (MeasumentData measumentData in this._dataLists.mDHoldSelected)
        {
          if (measumentData != null && measumentData.s_MeasSeries != null)
          {
            // Chart channels: 0 gets the measurement series, 2 irradiance, 3 dose, and 1 the
            // irradiance profile of the spectral range chosen in the display.
            this._measumentDisplayAkt.setSerietuChart(0, measumentData.s_MeasSeries);
            this._measumentDisplayAkt.setSerietuChart(2, measumentData.s_IrradiaceSerie);
            this._measumentDisplayAkt.setSerietuChart(3, measumentData.s_DoseSeries);
            this._measumentDisplayAkt.setSerietuChart(1, measumentData.s_IrradProfileSeries[this._measumentDisplayAkt.specRangeSelect]);
            // Duration in seconds, for example 120 × 0.5 gives 60.
            duration = measumentData.l_messdauer_t * measumentData.zeitverlauf_intervall;
            if (maxDuration < duration)
              maxDuration = duration;
            if (measumentData.d_Max > max)
              max = measumentData.d_Max;
            if (measumentData.d_Min < min)
              min = measumentData.d_Min;
            // With at most one mark and spectral curve 0 selected, profiles 1 to 4 are also drawn
            // on channel 1, so one measurement shows all its ranges.
            if (markedCount <= 1 && this._measumentDisplayAkt.cB_SpectralCurve.SelectedIndex == 0)
            {
              this._measumentDisplayAkt.setSerietuChart(1, measumentData.s_IrradProfileSeries[1]);
              this._measumentDisplayAkt.setSerietuChart(1, measumentData.s_IrradProfileSeries[2]);
              this._measumentDisplayAkt.setSerietuChart(1, measumentData.s_IrradProfileSeries[3]);
              this._measumentDisplayAkt.setSerietuChart(1, measumentData.s_IrradProfileSeries[4]);
            }
            // The single-measurement mode gets the measurement directly. With more marks the flag
            // switches the display to multi mode.
            if (markedCount <= 1)
              this._measumentDisplayAkt.md_ForSingleMeas = measumentData;
            this._measumentDisplayAkt.b_ModeMultieMeas = markedCount > 1;
          }
          if (max <= 0.0)
            max = 0.5;
          if (max < min)
            max = min + 0.5;
        }
        // Axis limits are fitted only when something is marked. The dose maximum is updated in
        // both cases.
        this._measumentDisplayAkt.setChartMinMaxX();
      }
      this._measumentDisplayAkt.setDoseMaxfromGraf();
    }

    // Change Language

    private void tSMI_En_Click(object sender, EventArgs e)
    {
      // Clicking the language that is already checked does nothing.
      if (!this._BottomStatusStrip.tSMI_En.Checked)
        this.changeLanguage(true);
    }

    private void tSMI_DE_Click(object sender, EventArgs e)
    {
      if (!this._BottomStatusStrip.tSMI_DE.Checked)
        this.changeLanguage(false);
    }

    /// <summary>
    /// Switches the UI language. It clears all marks, saves the choice, changes the culture, and
    /// reloads every control text from the form's resources. Then it restores the texts that depend
    /// on the connection state, rebuilds the table and unit labels, and updates the display
    /// control. The display's report handler is detached during the switch and attached again at
    /// the end.
    /// </summary>
    public void changeLanguage(bool isEN)
    {
      DeselectAll();
      this._measumentDisplayAkt.ReportEvent -= new EventHandler<ReportEventArgs>(this._uVPadControll_ReportEvent);
      if (isEN)
      {
        this._BottomStatusStrip.tSMI_DE.Checked = false;
        this._BottomStatusStrip.tSMI_En.Checked = true;
        this._BottomStatusStrip.tDDB_Language.Text = _BottomStatusStrip.tSMI_En.Text;
        UVpadViewer2_0.Properties.Settings.Default.b_isEnglish = true;
        UVpadViewer2_0.Properties.Settings.Default.Save();
        // The culture is changed before changeLText, because the resource strings are looked up
        // afterwards.
        Program.SetCurrentCulture("en");
      }
      else
      {
        this._BottomStatusStrip.tSMI_DE.Checked = true;
        this._BottomStatusStrip.tSMI_En.Checked = false;
        this._BottomStatusStrip.tDDB_Language.Text = _BottomStatusStrip.tSMI_DE.Text;
        UVpadViewer2_0.Properties.Settings.Default.b_isEnglish = false;
        UVpadViewer2_0.Properties.Settings.Default.Save();
        Program.SetCurrentCulture("de");
      }
      
      // Layout is suspended so the many text changes do not trigger a relayout each time.
      SuspendLayout();
      Cursor = Cursors.WaitCursor;
           
      foreach (Control c in Controls)
      {
        changeLText(c);
      }
      ResumeLayout();
      // The connection texts are set after the bulk reload, so they follow the actual connection
      // state.
      if (!this._uVPadControll.isComConnect)
        this._BottomStatusStrip.tSSL_NameandNumber.Text = GUITexte.s_NoDevice;
      if (this._uVPadControll.isComConnect)
        this.tSMI_Dis_Connect.Text = GUITexte.s_Disconect;
      else
        this.tSMI_Dis_Connect.Text = GUITexte.s_Connect;
      this._measumentDisplayAkt.changeLanguage();
      setzeToolTipTexte();
      // Rebuilding the rows redoes the time stamp format and the tooltip texts in the new
      // language.
      this.RefrechTable();

      this.SetUnitInTable();
      this._measumentDisplayAkt.ReportEvent += new EventHandler<ReportEventArgs>(this._uVPadControll_ReportEvent);
      Cursor = Cursors.Default;
    }

    /// <summary>
    /// Reloads texts from this form's resources by control name. Grids set each column header from
    /// "&lt;column&gt;.HeaderText". Menu strips set top items and one level of sub-items from
    /// "&lt;item&gt;.Text", and failures in these two branches are swallowed. Any other control
    /// sets its own Text and recurses into its children. The type checks are exact, so a subclass
    /// of DataGridView or MenuStrip takes the generic branch.
    /// </summary>
    private void changeLText(Control c)
    {
      // A new ResourceManager is created on every call, including every recursive one.
      ResourceManager rm = new ResourceManager(this.GetType());
      if(c.GetType() == typeof(DataGridView))
      {
        foreach (DataGridViewColumn column in (c as DataGridView).Columns) 
          try
          {
            column.HeaderText = rm.GetString(column.Name + ".HeaderText");
          }
          catch { }
      }
      else if (c.GetType() == typeof(MenuStrip)) {
        foreach (object item in (c as MenuStrip).Items)
        {
          if (item.GetType() == typeof(ToolStripMenuItem))
          {
            ToolStripMenuItem menuItem = (ToolStripMenuItem)item;
            try
            {
              menuItem.Text = rm.GetString(menuItem.Name + ".Text");
              foreach (object subitem in menuItem.DropDownItems)
              {
                try
                {
                  if(subitem.GetType()==typeof(ToolStripMenuItem))
                    (subitem as ToolStripMenuItem).Text = rm.GetString((subitem as ToolStripMenuItem).Name + ".Text");
                }
                catch { }
              }
            }
            catch { } 
          }
        }
      }
      else
      {
        c.Text = rm.GetString(c.Name + ".Text");
        foreach (Control s in c.Controls) changeLText(s);
      }
    } 

    // Info
    private void tSMI_Info_Click(object sender, EventArgs e)
    {
      // s_Info holds the field labels, separated by semicolons. The connected layout uses eight of
      // them in order, and the disconnected one uses only label 3 with the software version.
      string[] infoLabels = GUITexte.s_Info.Split(';');
      string effectFunctions = "";
      int index = 0;
      string infoText;
      // Lists the first anzahlVorhandeneWirkfunktionen effect functions, each followed by a
      // newline and tabs so the next one lines up under the first.
      for (; index < this._padInfos.anzahlVorhandeneWirkfunktionen; ++index)
        effectFunctions = effectFunctions + this._padInfos.wirkfunktionALLE[index] + "\n\t\t\t";
      int labelIndex = 0;
      if (this._padInfos.aktConnect)
        infoText = "\n" + infoLabels[labelIndex++] + "\t\t" + this._padInfos.geraeteName + "\n\n" + infoLabels[labelIndex++] + "\t\t" + this._padInfos.uvpad_Serienummer + "\n\n" + infoLabels[labelIndex++] + "\t\t" + this._padInfos.geraeteVersion + "\n\n" + infoLabels[labelIndex++] + "\t\t" + this.s_AssamblyVerionNumber + "\n\n" + infoLabels[labelIndex++] + "\t\t" + this._padInfos.KalibDate.ToString("d") + "\n\n" + infoLabels[labelIndex++] + "\t" + this._padInfos.KalibTillDate.ToString("d") + "\n\n" + infoLabels[labelIndex++] + "\t" + this._uVPadControll.NumberOfMeas.ToString() + "/50\n\n" + infoLabels[labelIndex++] + "\t\t" + effectFunctions;
      else
        infoText = "\n" + infoLabels[3] + "\t\t" + this.s_AssamblyVerionNumber + "\n\n\n\n\n\n\n\n\n\n";
      // "/50" in the text shows the count against a capacity of 50, the same scale as the progress
      // bar.
      MessageBox.Show(infoText, UVpadViewer2_0.LanguageR.GUITexte.s_InfoHeader, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
    }

    // Anlage

    private void tSMI_ConfigTool_Click(object sender, EventArgs e)
    {
      // The config tool is modal and works on the same controller and pad info as this form.
      this.Cursor = Cursors.WaitCursor;
      ConfigTool configTool = new ConfigTool(this._padInfos, this._uVPadControll);
      configTool.ShowDialog();
      this.Cursor = Cursors.Default;
    }

    private void CT_FormClosed(object sender, FormClosedEventArgs e)
    {
      // Re-enables this window when the form this handler is attached to closes.
      this.Enabled = true;
    }

    private void tSMI_Live_Click(object sender, EventArgs e)
    {
      // uvpad live
      // code to initiate the LiveScope class
      if (live == null || !live.Visible)
      {
        // The live window shares the controller, the status strip and the pad info with this form.
        this.live = new LiveScope(this._uVPadControll, this._BottomStatusStrip, this._padInfos);
        this.live.Show();
      }
    }

    private void tSMI_NewLode_Click(object sender, EventArgs e)
    {
      this.GetMeasRefrech();
    }

    /// <summary>
    /// Clears device and reference measurements and the grid, sets the count to 0 so polling starts
    /// again at the first record, and starts both workers. RunWorkerAsync throws while a worker is
    /// busy, so both must be idle.
    /// </summary>
    private void GetMeasRefrech()
    {
      this._dataLists.mD_UvPad.Clear();
      this._dataLists.mD_RefMeas.Clear();
      this.dGV_MeasSelection.Rows.Clear();
      this._uVPadControll.NumberOfMeas = 0;
      this.bW_GetMeasurments.RunWorkerAsync();
      this.bW_GetMeasValues.RunWorkerAsync();
    }

    private void tSMI_Delete_Click(object sender, EventArgs e)
    {
      bool result = false;
      if (this._uVPadControll.isComConnect)
      {
      // The extra warning appears only if nothing was exported; b_ExportDone is set by a
      // successful export and reset by a successful delete.
      if (!this.b_ExportDone && this.ShowMessageBox(AnnoText.e_NoExportForDelete, MessageBoxButtons.OKCancel, MessageBoxIcon.Question, false) != DialogResult.OK)
        return; // exit on cancel
      if (this.ShowMessageBox(AnnoText.s_AttentionMeasDelete, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation, false) == DialogResult.OK) {
          this.Cursor = Cursors.WaitCursor;
        try
        {
          result = this._uVPadControll.DeleteAllMeas();
        }
        catch(NullReferenceException) { result = false; }
        if (result)
        {
            // After a successful delete, the list is reloaded from the device, and the new
            // measurements count as not exported.
            this.b_ExportDone = false;
            this.GetMeasRefrech();
            // The success message also goes to the status strip, with an info icon and no error
            // flag.
            this.ShowMessageBox(AnnoText.s_DeleteMemory, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, true);
          }
        else
          this.ShowMessageBox(AnnoText.s_DeleteFail);
        }
        this.Cursor = Cursors.Default;
      }
    }

    private void loadRefMeasToolStripMenuItem_Click(object sender, EventArgs e)
    {
      SaveOndLoad saveOndLoad = new SaveOndLoad();
      // Imports references through SaveOndLoad and passes the current reference count. An empty
      // result is treated as an error, and the importer's own error text is shown.
      List<MeasumentData> importedMeas = saveOndLoad.RefMeasImport(this._padInfos, this._dataLists.mD_RefMeas.Count);
      if (importedMeas.Count > 0)
      {
        foreach (MeasumentData measumentData in importedMeas)
        {
          // Contains skips a measurement object that is already in the list.
          if (!this._dataLists.mD_RefMeas.Contains(measumentData))
            this._dataLists.mD_RefMeas.Add(measumentData);
        }
        // Same rebuild as RefrechTable, followed by header placement, chart and units, so all
        // marks are reset.
        this.dGV_MeasSelection.Rows.Clear();
        for (int index = 0; index < this._dataLists.mD_RefMeas.Count; ++index)
          this.Set_DGVRow(this._dataLists.mD_RefMeas[index]);
        for (int index = 0; index < this._dataLists.mD_UvPad.Count; ++index)
          this.Set_DGVRow(this._dataLists.mD_UvPad[index]);
        this.Resize_DGVHeaders();
        this.setMeasGrafChannels();
        this.SetUnitInTable();
      }
      else
        ShowMessageBox(saveOndLoad.s_ERROR);
    }

    private void deleteRefmeasToolStripMenuItem_Click(object sender, EventArgs e)
    {
      // With no references only the status strip is told. With several, a checklist lets the user
      // pick which to remove. A single reference is removed without asking.
      if (this._dataLists.mD_RefMeas == null || this._dataLists.mD_RefMeas.Count == 0)
        this._BottomStatusStrip.SetEventText(true, AnnoText.s_NoRefMeas);
      else if (this._dataLists.mD_RefMeas.Count > 1)
      {
        DeleteImportMeas deleteImportMeas = new DeleteImportMeas();
        for (int index = 0; index < this._dataLists.mD_RefMeas.Count; ++index)
          deleteImportMeas.cLB_Import.Items.Add(CSVText.s_RefMeas + " " + index + ": " + this._dataLists.mD_RefMeas[index].dt_TimeStamp.Date.ToString("G"));
        deleteImportMeas.ShowDialog();
        List<MeasumentData> mDRefMeas = this._dataLists.mD_RefMeas;
        // Going from the end keeps the lower indices valid while items are removed.
        for (int index = this._dataLists.mD_RefMeas.Count - 1; index >= 0; --index)
        {
          if (deleteImportMeas.cLB_Import.CheckedItems.Contains(deleteImportMeas.cLB_Import.Items[index]))
            mDRefMeas.RemoveAt(index);
        }
        // mDRefMeas is the same list object, so this assignment leaves the list unchanged.
        this._dataLists.mD_RefMeas = mDRefMeas;
      }
      else
        this._dataLists.mD_RefMeas.RemoveAt(0);
      this.RefrechTable();
      this.Resize_DGVHeaders();
      this.setMeasGrafChannels();
    }

    private void markierteMessungSpeicherToolStripMenuItem_Click(object sender, EventArgs e)
    {
      List<MeasumentData> mDList = new List<MeasumentData>();
      SaveOndLoad saveOndLoad = new SaveOndLoad();
      // The marked-rows item exports the marked rows, references included. Any other sender
      // exports all device measurements.
      if (sender == this.markierteMessungSpeicherToolStripMenuItem)
      {
        for (int index = 0; index < this.dGV_MeasSelection.Rows.Count; ++index)
        {
          if (Convert.ToBoolean(this.dGV_MeasSelection[this.Export_Marker.Index, index].Value) && (MeasumentData)this.dGV_MeasSelection.Rows[index].Tag != null)
            mDList.Add((MeasumentData)this.dGV_MeasSelection.Rows[index].Tag);
        }
      }
      else
        mDList = this._dataLists.mD_UvPad;
      if (mDList.Count == 0)
        this.ShowMessageBox(AnnoText.s_NoMeasSelect);
      else if (!saveOndLoad.MeasExport(mDList, this._padInfos))
      {
        this.ShowMessageBox(CSVText.s_ErrorExport);
      }
      else
      {
        this._BottomStatusStrip.SetEventText(false, CSVText.s_ExportFin);
        // Only a successful export suppresses the extra warning before deleting.
        this.b_ExportDone = true;
      }
    }

    private void menuStrip1_Resize(object sender, EventArgs e)
    {
      // The text box stays at 5 % of the menu width, for example 40 px at 800.
      toolStripTextBox1.Size = new Size((int)(menuStrip1.Size.Width * 0.05), toolStripTextBox1.Size.Height);
    }
  }
}
