/*
 * Holds one measurement or reference measurement and turns it into chart series. The caller fills
 * the raw fields first: spectrum values, time-profile arrays, the eight irradiance and dose
 * values, timestamp, interval, duration and firmware version. It then calls SetMeasdataSeries,
 * which builds a spectrum spline, five time-profile lines and irradiance and dose column series.
 * Colours come from the SGlobals palettes by measurement number, and reference channel colours are
 * shifted by ColorAddition.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms.DataVisualization.Charting;

namespace UVViewer2_2;

public class MeasumentData
{
  public MeasumentData.MeasStade mS_MeasurmentOK = MeasumentData.MeasStade.invalid;
  public Series s_MeasSeries;
  public Series s_IrradiaceSerie;
  public Series s_DoseSeries;
  /// <summary>
  /// Scales the time-profile integral to the reported total dose. SetMeasdataSeries sets it and
  /// stores it in the Tag of the total profile series.
  /// </summary>
  public double d_facAbwDose = 1.0;
  public Color c_ColorScope;
  public double d_Max;
  public double d_Min;
  /// <summary>
  /// Selects RefColor and the "R" and "Ref." name prefixes instead of SumColor and "M".
  /// </summary>
  public bool b_isRefMeas = false;
  public bool b_newHeader = false;
  /// <summary>
  /// Zero-based and defaults to -1. Legend names show it plus one.
  /// </summary>
  public int i_MesNumber = -1;
  /// <summary>
  /// Index of the last point equal to d_Max, because every match overwrites it.
  /// </summary>
  public int i_posMax;
  public Series[] s_IrradProfileSeries;
  public DateTime dt_TimeStamp;
  public double d_IntegrationTime;
  public double[] d_timeChart_array_UVA;
  public double[] d_timeChart_array_UVB;
  public double[] d_timeChart_array_UVC;
  public double[] d_timeChart_array_VIS;
  public double[] d_timeChart_array_Total;
  /// <summary>
  /// Eight entries: 0–3 are the VIS, UVA, UVB and UVC irradiance values, and 4–7 the matching
  /// doses, as SetMeasdataSeries reads them.
  /// </summary>
  public double[] d_values_MaxBes_MaxDosis;
  public double d_values_MaxBes_Total;
  public double d_values_MaxDosis_Total;
  public double d_Offset;
  public string s_kommentarINmessung = string.Empty;
  public double[] d_LamdaCustom = new double[2];
  public double d_valueBestCustom;
  public long l_messdauer_t;
  public long l_integrationszeit_t;
  public long l_aussteuerungInProzent;
  public bool b_messungVertrauen;
  public bool saettigung;
  public string wirkfunktionInMessung = string.Empty;
  public string kalibFaktorInMessung = string.Empty;
  public string s_Anlagenname = string.Empty;
  public string s_abstandshalter = ";";
  public double zeitverlauf_intervall;
  public int faktor_messwerte_y_Zeitverlauf;
  public double t_zeitverlauf_Emax;
  public double d_kalibFactor = 1.0;
  public int nummer_WF_in_Messung;
  public int teiler_messwerte;
  public double d_PeakLamda;
  public double d_CenterLamda;
  public double d_HMLamda;
  public double d_FWHMLamda;
  public bool b_ShowLamda;
  public string s_MeasUnitIrradiance = string.Empty;
  public string s_MeasUnitDose = string.Empty;
  public string[] empfindlichkeit_in_Messung = new string[2];
  public bool Band_Modus;
  public int Mittelung;
  public float Triggerschwelle;
  public bool b_ShowExtraSettings;
  public double[] spektrum_array_pos_messwerte = new double[512];
  private string _FWversion = string.Empty;
  private string serienname = string.Empty;
  private Color seriencolor = Color.Black;

  public int i_nof_measuringPoints => 512;

  public string FWversion
  {
    get => this._FWversion;
    set => this._FWversion = value;
  }

  /// <summary>
  /// Number of time-profile points drawn. It is 1800 when the first character of the firmware
  /// version is 2 or higher and the version is at least 3.3.0, otherwise 480. Examples: "3.3.1"
  /// gives 1800, while "3.2.3" and an empty version give 480. An unparseable version shows
  /// versionspruefung's message box and yields 480.
  /// </summary>
  public int bytesProZeitMessung
  {
    get
    {
      PadInfos padInfos = new PadInfos();
      int pointCount = 3 * 160;
      bool majorAtLeast2 = false;
      if (!string.IsNullOrEmpty(this._FWversion))
        majorAtLeast2 = this._FWversion.Split('.')[0][0] >= '2';
      if (majorAtLeast2 && padInfos.versionspruefung(this._FWversion, "3.3.0"))
        pointCount = 3 * 600;
      return pointCount;
    }
  }

  /// <summary>
  /// Copies only the integration time. All other fields keep their values.
  /// </summary>
  public void CopyFrom(MeasumentData md)
  {
    this.l_integrationszeit_t = md.l_integrationszeit_t;
  }

  /// <summary>
  /// wl needs at least md.Length entries, and md must not be empty because Max and Min throw on an
  /// empty sequence. The time-profile arrays, d_values_MaxBes_MaxDosis and zeitverlauf_intervall
  /// are all read here, so they must be set beforehand.
  /// </summary>
  public void SetMeasdataSeries(double[] wl, double[] md)
  {
    DataPoints dataPoints = new DataPoints();
    this.d_Max = md.Max();
    this.d_Min = md.Min();
    string seriesName;
    Color color;
    int colorIndex;
    if (this.b_isRefMeas)
    {
      seriesName = "R" + (this.i_MesNumber + 1).ToString() + ": " + this.dt_TimeStamp.ToString("d") + " - " + this.dt_TimeStamp.ToString("T") + " " + this.s_MeasUnitIrradiance;
      // Wraps by repeated subtraction: measurement 14 with 12 colours gives index 2 and the name
      // R15.
      for (colorIndex = this.i_MesNumber; colorIndex >= SGlobals.RefColor.Count; colorIndex -= SGlobals.RefColor.Count)
      {
      }
      this.c_ColorScope = SGlobals.RefColor[colorIndex];
      color = this.c_ColorScope;
    }
    else
    {
      seriesName = "M" + (this.i_MesNumber + 1).ToString() + ": " + this.dt_TimeStamp.ToString("d") + " - " + this.dt_TimeStamp.ToString("T") + " " + this.s_MeasUnitIrradiance;
      for (colorIndex = this.i_MesNumber; colorIndex >= SGlobals.SumColor.Count; colorIndex -= SGlobals.SumColor.Count)
      {
      }
      this.c_ColorScope = SGlobals.SumColor[colorIndex];
      color = this.c_ColorScope;
    }
    Series spectrumSeries = new Series()
    {
      Name = seriesName,
      Color = color,
      BorderWidth = 2,
      IsVisibleInLegend = true,
      IsXValueIndexed = false,
      XValueType = ChartValueType.Double,
      ChartType = SeriesChartType.Spline,
      MarkerStep = 5,
      Tag = 0
    };
    for (int index = 0; index < md.Length; ++index)
    {
      if (index < md.Length)
        spectrumSeries.Points.AddXY(wl[index], md[index]);
      if (md[index] == this.d_Max)
        this.i_posMax = index;
    }
    this.s_MeasSeries = spectrumSeries;
    // Five slots in the fixed order Total, UVA, UVB, UVC, VIS. The loop below fills them in the
    // same order.
    this.s_IrradProfileSeries = new Series[5];
    this.seriencolor = color;
    this.serienname = seriesName;
    this.IniIrradProfileSeries(seriesName, color, this.i_MesNumber + 1, colorIndex, this.b_isRefMeas);
    // Integrates the whole total profile as rectangles of width zeitverlauf_intervall, then
    // divides the reported total dose by that integral. Example: interval 0.5 with values summing
    // to 40 gives 20, and a total dose of 100 then gives 5. A zero integral falls back to 1.
    this.d_facAbwDose = 0.0;
    for (int index = 0; index < this.d_timeChart_array_Total.Length; ++index)
      this.d_facAbwDose += this.d_timeChart_array_Total[index] * this.zeitverlauf_intervall;
    if (this.d_facAbwDose != 0.0)
      this.d_facAbwDose = this.d_values_MaxDosis_Total / this.d_facAbwDose;
    else
      this.d_facAbwDose = 1.0;
    this.s_IrradProfileSeries[0].Tag = this.d_facAbwDose;
    double time = 0.0;
    // The condition re-reads bytesProZeitMessung on every pass, and each read builds a PadInfos
    // and parses versions. The break fires after point i once i exceeds l_messdauer_t, so
    // l_messdauer_t 3 yields points 0 to 4. With an interval of 0 it never fires.
    for (int index = 0; index < this.bytesProZeitMessung; ++index)
    {
      this.s_IrradProfileSeries[0].Points.AddXY(time, this.d_timeChart_array_Total[index]);
      this.s_IrradProfileSeries[1].Points.AddXY(time, this.d_timeChart_array_UVA[index]);
      this.s_IrradProfileSeries[2].Points.AddXY(time, this.d_timeChart_array_UVB[index]);
      this.s_IrradProfileSeries[3].Points.AddXY(time, this.d_timeChart_array_UVC[index]);
      this.s_IrradProfileSeries[4].Points.AddXY(time, this.d_timeChart_array_VIS[index]);
      time += this.zeitverlauf_intervall;
      if (time - this.zeitverlauf_intervall > this.l_messdauer_t * this.zeitverlauf_intervall)
        break;
    }
    Series irradianceSeries = new Series()
    {
      Name = seriesName,
      Color = color,
      ChartType = SeriesChartType.Column,
      YValueType = ChartValueType.Double,
      Tag = 0
    };
    // Bars at x 1 to 5: the four-band sum, then VIS, UVA, UVB and UVC. Convert.ToInt32 rounds
    // halves to even, so 2.5 becomes 2 and 3.5 becomes 4.
    dataPoints.mess1_Ges_Staerke.SetValueXY(1.0, Convert.ToInt32(this.d_values_MaxBes_MaxDosis[0] + this.d_values_MaxBes_MaxDosis[1] + this.d_values_MaxBes_MaxDosis[2] + this.d_values_MaxBes_MaxDosis[3]));
    dataPoints.mess1_VIS_Staerke.SetValueXY(2.0, Convert.ToInt32(this.d_values_MaxBes_MaxDosis[0]));
    dataPoints.mess1_UVA_Staerke.SetValueXY(3.0, Convert.ToInt32(this.d_values_MaxBes_MaxDosis[1]));
    dataPoints.mess1_UVB_Staerke.SetValueXY(4.0, Convert.ToInt32(this.d_values_MaxBes_MaxDosis[2]));
    dataPoints.mess1_UVC_Staerke.SetValueXY(5.0, Convert.ToInt32(this.d_values_MaxBes_MaxDosis[3]));
    irradianceSeries.Points.Add(dataPoints.mess1_Ges_Staerke);
    irradianceSeries.Points.Add(dataPoints.mess1_VIS_Staerke);
    irradianceSeries.Points.Add(dataPoints.mess1_UVA_Staerke);
    irradianceSeries.Points.Add(dataPoints.mess1_UVB_Staerke);
    irradianceSeries.Points.Add(dataPoints.mess1_UVC_Staerke);
    this.s_IrradiaceSerie = irradianceSeries;
    Series doseSeries = new Series()
    {
      Name = seriesName,
      Color = color,
      ChartType = SeriesChartType.Column,
      YValueType = ChartValueType.Double,
      Tag = 0
    };
    // Same layout, using the doses in entries 4 to 7.
    dataPoints.mess1_Ges_Dosis.SetValueXY(1.0, Convert.ToInt32(this.d_values_MaxBes_MaxDosis[4] + this.d_values_MaxBes_MaxDosis[5] + this.d_values_MaxBes_MaxDosis[6] + this.d_values_MaxBes_MaxDosis[7]));
    dataPoints.mess1_VIS_Dosis.SetValueXY(2.0, Convert.ToInt32(this.d_values_MaxBes_MaxDosis[4]));
    dataPoints.mess1_UVA_Dosis.SetValueXY(3.0, Convert.ToInt32(this.d_values_MaxBes_MaxDosis[5]));
    dataPoints.mess1_UVB_Dosis.SetValueXY(4.0, Convert.ToInt32(this.d_values_MaxBes_MaxDosis[6]));
    dataPoints.mess1_UVC_Dosis.SetValueXY(5.0, Convert.ToInt32(this.d_values_MaxBes_MaxDosis[7]));
    doseSeries.Points.Add(dataPoints.mess1_Ges_Dosis);
    doseSeries.Points.Add(dataPoints.mess1_VIS_Dosis);
    doseSeries.Points.Add(dataPoints.mess1_UVA_Dosis);
    doseSeries.Points.Add(dataPoints.mess1_UVB_Dosis);
    doseSeries.Points.Add(dataPoints.mess1_UVC_Dosis);
    this.s_DoseSeries = doseSeries;
  }

  /// <summary>
  /// Remainder by repeated subtraction. It returns 0 if the loop runs past one second, and a
  /// negative input comes back unchanged. Example: 13 with 11 colours gives 2.
  /// </summary>
  private int GetColorCount(int i_colorcount, int i_max)
  {
    int remainder = i_colorcount;
    Stopwatch stopwatch = new Stopwatch();
    stopwatch.Start();
    while (remainder >= i_max)
    {
      remainder -= i_max;
      if (stopwatch.ElapsedMilliseconds > 1000L)
      {
        stopwatch.Stop();
        return 0;
      }
    }
    stopwatch.Stop();
    return remainder;
  }

  /// <summary>
  /// colcorNumber is the index already wrapped by the SumColor or RefColor size. Each channel wraps
  /// it again by its own palette size, so index 10 gives UVA colour 10 but UVC colour 0. Slots 1 to
  /// 4 get names like "M. 03: UVA" or "Ref.03: UVA" and are tagged with their slot number.
  /// </summary>
  private void IniIrradProfileSeries(string name, Color c, int mn, int colcorNumber, bool isRefMeas)
  {
    int index = 0;
    string namePrefix = "M. ";
    if (isRefMeas)
      namePrefix = "Ref.";
    Color correctionColor = Color.FromArgb(40, 50, 30);
    this.s_IrradProfileSeries[index] = new Series()
    {
      Name = name,
      Color = c,
      BorderWidth = 2,
      IsVisibleInLegend = true,
      ChartType = SeriesChartType.FastLine,
      YValueType = ChartValueType.Double,
      Tag = 0
    };
    ++index;
    int uvaColorIndex = this.GetColorCount(colcorNumber, SGlobals.CH1Color.Count);
    this.s_IrradProfileSeries[index] = new Series()
    {
      Name = namePrefix + mn.ToString("00") + ": UVA",
      Color = !isRefMeas ? SGlobals.CH1Color[uvaColorIndex] : this.ColorAddition(SGlobals.CH1Color[uvaColorIndex], correctionColor),
      BorderWidth = 2,
      IsVisibleInLegend = true,
      ChartType = SeriesChartType.Line,
      YValueType = ChartValueType.Double,
      Tag = index
    };
    ++index;
    int uvbColorIndex = this.GetColorCount(colcorNumber, SGlobals.CH2Color.Count);
    this.s_IrradProfileSeries[index] = new Series()
    {
      Name = namePrefix + mn.ToString("00") + ": UVB",
      Color = !isRefMeas ? SGlobals.CH2Color[uvbColorIndex] : this.ColorAddition(SGlobals.CH2Color[uvbColorIndex], correctionColor),
      BorderWidth = 2,
      IsVisibleInLegend = true,
      ChartType = SeriesChartType.Line,
      YValueType = ChartValueType.Double,
      Tag = index
    };
    ++index;
    int uvcColorIndex = this.GetColorCount(colcorNumber, SGlobals.CH3Color.Count);
    this.s_IrradProfileSeries[index] = new Series()
    {
      Name = namePrefix + mn.ToString("00") + ": UVC",
      Color = !isRefMeas ? SGlobals.CH3Color[uvcColorIndex] : this.ColorAddition(SGlobals.CH3Color[uvcColorIndex], correctionColor),
      BorderWidth = 2,
      IsVisibleInLegend = true,
      ChartType = SeriesChartType.Line,
      YValueType = ChartValueType.Double,
      Tag = index
    };
    ++index;
    int visColorIndex = this.GetColorCount(colcorNumber, SGlobals.CH4Color.Count);
    this.s_IrradProfileSeries[index] = new Series()
    {
      Name = namePrefix + mn.ToString("00") + ": VIS",
      Color = !isRefMeas ? SGlobals.CH4Color[visColorIndex] : this.ColorAddition(SGlobals.CH4Color[visColorIndex], correctionColor),
      BorderWidth = 2,
      IsVisibleInLegend = true,
      ChartType = SeriesChartType.Line,
      YValueType = ChartValueType.Double,
      Tag = index
    };
  }

  /// <summary>
  /// For each channel, adds when the sum stays within 255, otherwise subtracts and clamps at 0.
  /// Alpha is always 255. Example: red 200 + 40 gives 240, while blue 226 + 30 would be 256, so it
  /// gives 196.
  /// </summary>
  private Color ColorAddition(Color c1, Color c2)
  {
    return Color.FromArgb(c1.R + c2.R <= byte.MaxValue ? c1.R + c2.R : (c1.R - c2.R >= 0 ? c1.R - c2.R : 0), c1.G + c2.G <= byte.MaxValue ? c1.G + c2.G : (c1.G - c2.G >= 0 ? c1.G - c2.G : 0), c1.B + c2.B <= byte.MaxValue ? c1.B + c2.B : (c1.B - c2.B >= 0 ? c1.B - c2.B : 0));
  }

  public enum MeasStade
  {
    invalid,
    notOK,
    OK,
  }
}
