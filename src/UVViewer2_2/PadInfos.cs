/*
 * Holds the connected device's calibration, version and wavelength data. versionspruefung compares
 * firmware strings after TryExtractVersion normalises them, and it reports parse failures in a
 * message box. berechneWellenlaenge fills the 512-entry wavelength axis from delta_lambda and
 * uv_offset, so those two must be set first.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace UVViewer2_2;

public class PadInfos
{
  public string uvpad_Serienummer = "";
  public string[] s_Anlagen = new string[6];
  public bool aktConnect = false;
  public string KalibFaktor_systemFkt = "";
  public double d_KalibFactor_systemFkt = 1.0;
  public string dunkelkorrektur_addCounts = "";
  public string gain_Faktor = "";
  public string activ_chart = "";
  public DateTime KalibDate;
  public DateTime KalibTillDate;
  public string geraeteName = "";
  public string geraeteVersion = "";
  public string UVbereich_E1_GUI_Text = "VIS";
  public string UVbereich_E2_GUI_Text = "UVA";
  public string UVbereich_E3_GUI_Text = "UVB";
  public string UVbereich_E4_GUI_Text = "UVC";
  public double delta_lambda;
  public double uv_offset;
  public bool b_Anlage = false;
  public int anzahlVorhandeneWirkfunktionen = 0;
  public string[] wirkfunktionALLE = new string[10];
  public double[] wellenlaenge = new double[512];

  /// <summary>
  /// German short date. An unset KalibDate prints DateTime.MinValue.
  /// </summary>
  public string uvpad_kali_am_de
  {
    get => this.KalibDate.ToString("d", CultureInfo.GetCultureInfo("DE"));
  }

  /// <summary>
  /// The invariant culture's short date uses the MM/dd/yyyy pattern.
  /// </summary>
  public string uvpad_kali_am_en
  {
    get => this.KalibDate.ToString("d", CultureInfo.InvariantCulture);
  }

  public string uvpad_kali_bis_de
  {
    get => this.KalibTillDate.ToString("d", CultureInfo.GetCultureInfo("DE"));
  }

  public string uvpad_kali_bis_en
  {
    get => this.KalibTillDate.ToString("d", CultureInfo.InvariantCulture);
  }

  /// <summary>
  /// Returns true when the device version is at least the limit. An x becomes 10, so "3.x" compares
  /// as 3.10 and passes a "3.3.0" limit. A missing part counts as -1, so "3.3" ranks below "3.3.0".
  /// Unparseable input shows a modal message box and returns false.
  /// </summary>
  public bool versionspruefung(string geraeteVersion, string versionsGrenze)
  {
    string deviceVersionText = geraeteVersion?.Replace("x", "10");
    Version deviceVersion;
    if (!PadInfos.TryExtractVersion(deviceVersionText, out deviceVersion))
    {
      MessageBox.Show("Ungültige Geräteversion: '" + deviceVersionText + "'", "Versionsfehler", MessageBoxButtons.OK, MessageBoxIcon.Hand);
      return false;
    }
    Version limitVersion;
    if (!PadInfos.TryExtractVersion(versionsGrenze, out limitVersion))
    {
      MessageBox.Show("Ungültige Vergleichsversion: '" + versionsGrenze + "'", "Versionsfehler", MessageBoxButtons.OK, MessageBoxIcon.Hand);
      return false;
    }
    return ((IComparable<Version>) deviceVersion).CompareTo(limitVersion) >= 0;
  }

  /// <summary>
  /// Trims the text, drops a leading v or V and cuts at the first -, +, space or underscore. It
  /// then turns commas into dots and takes the first run of two to four dot-separated numbers.
  /// Example: "V3,2.3-beta" becomes "3.2.3". A bare "3" fails because at least one dot is required.
  /// </summary>
  private static bool TryExtractVersion(string input, out Version version)
  {
    version = null;
    if (string.IsNullOrWhiteSpace(input))
      return false;
    string versionText = input.Trim();
    if (versionText.StartsWith("v", StringComparison.OrdinalIgnoreCase))
      versionText = versionText.Substring(1);
    int cutIndex = versionText.IndexOfAny(new char[4]
    {
      '-',
      '+',
      ' ',
      '_'
    });
    if (cutIndex >= 0)
      versionText = versionText.Substring(0, cutIndex);
    Match match = Regex.Match(versionText.Replace(',', '.'), "\\d+(?:\\.\\d+){1,3}");
    if (!match.Success)
      return false;
    foreach (string part in match.Value.Split('.'))
    {
      if (part.Length == 0)
        return false;
    }
    return Version.TryParse(match.Value, out version);
  }

  /// <summary>
  /// Linear axis: index 10 with delta_lambda 0.5 and uv_offset 200 gives 205.
  /// </summary>
  public void berechneWellenlaenge()
  {
    for (int index = 0; index < 512; ++index)
      this.wellenlaenge[index] = this.delta_lambda * index + this.uv_offset;
  }
}
