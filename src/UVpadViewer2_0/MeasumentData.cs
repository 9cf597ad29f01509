/*
 * Turns one measurement's raw arrays into chart series for a Windows Forms chart: a spectrum line,
 * five time-profile lines, and column series for irradiance and dose per band. Callers first fill
 * the public fields (number, reference flag, time stamp, time-chart arrays, interval, sample count
 * and the eight band values). They then call SetMeasdataSeries with the wavelength and measured
 * arrays. It reads those fields and writes the Series fields, d_Max, d_Min, i_posMax, c_ColorScope
 * and d_facAbwDose. Colours come from the shared palettes in SGlobals, chosen by wrapping the
 * measurement number around each palette's length; MeasumentDataLists only groups the collections
 * that hold such measurements.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms.DataVisualization.Charting;
using System.Drawing;
using System.Linq;

namespace UVpadViewer2_0
{
    /// <summary>
    /// Groups measurement objects; the 50 passed to each list is only the starting capacity, so the
    /// lists still grow past 50 entries.
    /// </summary>
    public class MeasumentDataLists
    {
        public MeasumentData[] mDHoldSelected;

        public List<MeasumentData> mD_UvPad = new List<MeasumentData>(50);

        public List<MeasumentData> mD_RefMeas = new List<MeasumentData>(50);
    }

    public class MeasumentData
    {

        public enum MeasStade : int { invalid = 0, notOK = 1, OK = 2 }

        public MeasStade mS_MeasurmentOK;

        /// <summary>
        /// Fixed at 512, the same length as spektrum_array_pos_messwerte; SetMeasdataSeries does
        /// not read it and plots md.Length points instead.
        /// </summary>
        public int i_nof_measuringPoints { get { return 512; } }

        public Series s_MeasSeries;

        public Series s_IrradiaceSerie;

        public Series s_DoseSeries;

        /// <summary>
        /// Starts at 1.0, but SetMeasdataSeries overwrites it with the ratio of
        /// d_values_MaxDosis_Total to the time-integrated total irradiance.
        /// </summary>
        public double d_facAbwDose = 1.0;

        public Color c_ColorScope;

        public double d_Max;

        public double d_Min;

        public bool b_isRefMeas;

        /// <summary>
        /// -1 means not yet numbered; SetMeasdataSeries needs 0 or more, because it indexes the
        /// colour palettes with this value and adds 1 for the displayed number.
        /// </summary>
        public int i_MesNumber = -1;

        public bool b_newHeader;

        public double[] spektrum_array_pos_messwerte = new double[512];

        public int i_posMax;

        public string s_kommentarINmessung = string.Empty;

        public string wirkfunktionInMessung = string.Empty;

        public string kalibFaktorInMessung = string.Empty;

        public string s_Anlagenname = string.Empty;

        public string s_abstandshalter = ";";

        public double d_kalibFactor = 1.0;

        public Series[] s_IrradProfileSeries;//Index 0:"Zeitverlauf alle", 1: "Zeitverlauf UVA" ,2:"Zeitverlauf UVB" ,3:"Zeitverlauf UVC",4:"Zeitverlauf VIS" 

        public DateTime dt_TimeStamp;

        public double d_IntegrationTime;

        public string s_MeasUnitIrradiance = string.Empty;

        public string s_MeasUnitDose = string.Empty;

        public string[] empfindlichkeit_in_Messung = new string[2];

        public double[] d_timeChart_array_UVA;

        public double[] d_timeChart_array_UVB;

        public double[] d_timeChart_array_UVC;

        public double[] d_timeChart_array_VIS;

        public double[] d_timeChart_array_Total;

        public double[] d_values_MaxBes_MaxDosis;

        public double d_values_MaxBes_Total;

        public double d_values_MaxDosis_Total;

        public double d_Offset;

        public long l_messdauer_t;//Anzahl der Zeitverlauf-Messpunkte

        public long l_integrationszeit_t;

        public long l_aussteuerungInProzent;

        public bool b_messungVertrauen;

        public bool saettigung;

        public double zeitverlauf_intervall; //nach Auswahl 1s, 2s, 4s, 10s

        public int faktor_messwerte_y_Zeitverlauf;

        public double t_zeitverlauf_Emax; //FILL_TIME

        public int nummer_WF_in_Messung;

        /// <summary>
        /// Copies only the integration time; every other field of this object keeps its own value.
        /// </summary>
        public void CopyFrom(MeasumentData md)
        {
            this.l_integrationszeit_t = md.l_integrationszeit_t;
        }

        public int teiler_messwerte;

        /// <summary>
        /// Builds all chart series for this measurement. wl must have at least md.Length entries,
        /// and md must not be empty, since Max and Min throw on an empty array. The time-chart
        /// arrays and d_values_MaxBes_MaxDosis must be filled before the call; the latter holds
        /// eight entries: irradiance VIS, UVA, UVB, UVC, then dose in the same order.
        /// </summary>
        public void SetMeasdataSeries(double[] wl, double[] md)
        {
            DataPoints dps = new DataPoints();

            Series spectrumSeries = new Series();

            double x = 0;

            string s_name = "";

            int color_count = 0;

            Color seriesColor = Color.Black;

            d_Max = md.Max();

            d_Min = md.Min();

            // Reference measurements are named "Ref." and coloured from RefColor, others "M. "
            // from SumColor; e.g. i_MesNumber 14 with 12 colours shows "M. 15" and takes
            // SumColor[2].
            if (b_isRefMeas)
            {
                s_name = "Ref." + (i_MesNumber + 1).ToString("00") + ": " + dt_TimeStamp.ToString("G");

                color_count = i_MesNumber;

                // Repeated subtraction wraps the number into the palette, which acts as a modulo
                // for non-negative numbers.
                while (color_count >= SGlobals.RefColor.Count)
                {
                    color_count = color_count - SGlobals.RefColor.Count;
                }

                this.c_ColorScope = SGlobals.RefColor[color_count];

                seriesColor = this.c_ColorScope;
            }
            else
            {
                s_name = "M. " + (i_MesNumber + 1).ToString("00") + ": " + dt_TimeStamp.ToString("G");

                color_count = i_MesNumber;

                while (color_count >= SGlobals.SumColor.Count)
                {
                    color_count = color_count - SGlobals.SumColor.Count;
                }

                this.c_ColorScope = SGlobals.SumColor[color_count];

                seriesColor = this.c_ColorScope;
            }

            // Spline through (wavelength, value) pairs; IsXValueIndexed false keeps the real
            // wavelengths on the X axis instead of point positions.
            spectrumSeries = new Series
            {
                Name = s_name,
                Color = seriesColor,
                BorderWidth = 2,
                IsVisibleInLegend = true,
                IsXValueIndexed = false,
                XValueType = ChartValueType.Double,
                ChartType = SeriesChartType.Spline,
                MarkerStep = 5,
                Tag = 0,
            };

            for (int i = 0; i < md.Length; ++i)
            {
                if (i < md.Length)
                {
                    spectrumSeries.Points.AddXY(wl[i], md[i]);
                }
                // Exact comparison works because d_Max was taken from this same array; with a
                // repeated maximum the last matching index wins.
                if (md[i] == d_Max)
                {
                    this.i_posMax = i;
                }
            }
            this.s_MeasSeries = spectrumSeries;

            //Irradianceverlauf

            s_IrradProfileSeries = new Series[5];

            this.seriencolor = seriesColor;

            this.serienname = s_name;

            // Receives the already wrapped colour index, which is wrapped again for each band
            // palette.
            IniIrradProfileSeries(s_name, seriesColor, this.i_MesNumber + 1, color_count, this.b_isRefMeas);

            d_facAbwDose = 0.0;

            // Integrates total irradiance over time as sum times interval; e.g. samples 2, 2, 2 at
            // a 1 s interval give 6, and a total dose of 12 then gives a factor of 2. This sums
            // the whole array, not only the points plotted below. A zero sum makes the double
            // division give Infinity or NaN rather than throw.
            for (int i = 0; i < this.d_timeChart_array_Total.Length; i++)
            {
                d_facAbwDose += this.d_timeChart_array_Total[i] * this.zeitverlauf_intervall;
            }

            d_facAbwDose = this.d_values_MaxDosis_Total / d_facAbwDose;

            // The factor is kept in the Tag of the total profile series so it travels with that
            // series.
            this.s_IrradProfileSeries[0].Tag = this.d_facAbwDose;

            x = 0;

            // Plots at most 480 samples, one per interval on the X axis, into all five profile
            // series in step; each array must be long enough for every index the loop reaches.
            for (int i = 0; i < 480; i++)
            {
                this.s_IrradProfileSeries[0].Points.AddXY(x, this.d_timeChart_array_Total[i]);

                this.s_IrradProfileSeries[1].Points.AddXY(x, this.d_timeChart_array_UVA[i]);

                this.s_IrradProfileSeries[2].Points.AddXY(x, this.d_timeChart_array_UVB[i]);

                this.s_IrradProfileSeries[3].Points.AddXY(x, this.d_timeChart_array_UVC[i]);

                this.s_IrradProfileSeries[4].Points.AddXY(x, this.d_timeChart_array_VIS[i]);

                x += this.zeitverlauf_intervall;

                // l_messdauer_t is the number of samples, so the limit is that many intervals;
                // with 5 samples at a 2 s interval the loop stops once x - 2 exceeds 10.
                if (x - this.zeitverlauf_intervall > this.l_messdauer_t * this.zeitverlauf_intervall)
                {
                    break;
                }
            }

            Series irradiance = new Series
            {
                Name = s_name,
                Color = seriesColor,
                ChartType = SeriesChartType.Column,
                YValueType = ChartValueType.Double,
                Tag = 0,
            };

            // X values 1 to 5 fix the bar order total, VIS, UVA, UVB, UVC. The total is rounded
            // once after summing, so it can differ by one from the sum of the four rounded bars;
            // Convert.ToInt32 rounds halves to the even number.
            dps.mess1_Ges_Staerke.SetValueXY(1.0, Convert.ToInt32(this.d_values_MaxBes_MaxDosis[0] + this.d_values_MaxBes_MaxDosis[1] + this.d_values_MaxBes_MaxDosis[2] + this.d_values_MaxBes_MaxDosis[3]));

            dps.mess1_VIS_Staerke.SetValueXY(2.0, Convert.ToInt32(this.d_values_MaxBes_MaxDosis[0]));

            dps.mess1_UVA_Staerke.SetValueXY(3.0, Convert.ToInt32(this.d_values_MaxBes_MaxDosis[1]));

            dps.mess1_UVB_Staerke.SetValueXY(4.0, Convert.ToInt32(this.d_values_MaxBes_MaxDosis[2]));

            dps.mess1_UVC_Staerke.SetValueXY(5.0, Convert.ToInt32(this.d_values_MaxBes_MaxDosis[3]));

            irradiance.Points.Add(dps.mess1_Ges_Staerke);

            irradiance.Points.Add(dps.mess1_VIS_Staerke);

            irradiance.Points.Add(dps.mess1_UVA_Staerke);

            irradiance.Points.Add(dps.mess1_UVB_Staerke);

            irradiance.Points.Add(dps.mess1_UVC_Staerke);

            s_IrradiaceSerie = irradiance;

            Series dose = new Series
            {
                Name = s_name,
                Color = seriesColor,
                ChartType = SeriesChartType.Column,
                YValueType = ChartValueType.Double,
                Tag = 0,
            };

            // Same layout as the irradiance columns, using the dose entries 4 to 7.
            dps.mess1_Ges_Dosis.SetValueXY(1.0, Convert.ToInt32(this.d_values_MaxBes_MaxDosis[4] + this.d_values_MaxBes_MaxDosis[5] + this.d_values_MaxBes_MaxDosis[6] + this.d_values_MaxBes_MaxDosis[7]));

            dps.mess1_VIS_Dosis.SetValueXY(2.0, Convert.ToInt32(this.d_values_MaxBes_MaxDosis[4]));

            dps.mess1_UVA_Dosis.SetValueXY(3.0, Convert.ToInt32(this.d_values_MaxBes_MaxDosis[5]));

            dps.mess1_UVB_Dosis.SetValueXY(4.0, Convert.ToInt32(this.d_values_MaxBes_MaxDosis[6]));

            dps.mess1_UVC_Dosis.SetValueXY(5.0, Convert.ToInt32(this.d_values_MaxBes_MaxDosis[7]));

            dose.Points.Add(dps.mess1_Ges_Dosis);

            dose.Points.Add(dps.mess1_VIS_Dosis);

            dose.Points.Add(dps.mess1_UVA_Dosis);

            dose.Points.Add(dps.mess1_UVB_Dosis);

            dose.Points.Add(dps.mess1_UVC_Dosis);

            s_DoseSeries = dose;


        }

        /// <summary>
        /// Wraps i_colorcount into 0 to i_max-1 by repeated subtraction; e.g. 13 with 10 colours
        /// gives 3. If the loop runs past one second, as with i_max 0, it returns 0. A negative
        /// input is returned unchanged.
        /// </summary>
        private int GetColorCount(int i_colorcount, int i_max)
        {
            int i_color_count = i_colorcount;

            System.Diagnostics.Stopwatch sw = new System.Diagnostics.Stopwatch();

            sw.Start();

            while (i_color_count >= i_max)
            {
                i_color_count = i_color_count - i_max;

                if (sw.ElapsedMilliseconds > 1000)
                {
                    sw.Stop();

                    return 0;
                }
            }
            sw.Stop();

            return i_color_count;
        }

        /// <summary>
        /// Fills all five slots of s_IrradProfileSeries, which the caller must have allocated. Slot
        /// 0 is the total, drawn as a fast line with the given name and colour. Slots 1 to 4 are
        /// UVA, UVB, UVC and VIS, coloured from CH1 to CH4, and each carries its slot index in Tag.
        /// Reference measurements get correctionColor added to the band colour, so they differ from
        /// normal measurements of the same number.
        /// </summary>
        private void IniIrradProfileSeries(string name, Color c, int messNummer, int colcorNumber, bool isRefMeas)
        {
            int seriesIndex = 0;

            int colorIndex = 0;

            string s_name = "M. ";

            if (isRefMeas) { s_name = "Ref."; }

            Color correctionColor = System.Drawing.Color.FromArgb(40, 50, 30);

            s_IrradProfileSeries[seriesIndex] = new Series
              {
                  Name = name,
                  Color = c,
                  BorderWidth = 2,
                  IsVisibleInLegend = true,
                  ChartType = SeriesChartType.FastLine,
                  YValueType = ChartValueType.Double,
                  Tag = 0, //Tag reserviert für den ggfls zur histgramm Summe addierten Wert oder Rell. Zeit
              };
            seriesIndex++;

            colorIndex = GetColorCount(colcorNumber, SGlobals.CH1Color.Count);

            s_IrradProfileSeries[seriesIndex] = new Series
            {
                Name = s_name + messNummer.ToString("00") + ": UVA",
                Color = isRefMeas ? ColorAddition(SGlobals.CH1Color[colorIndex], correctionColor) : SGlobals.CH1Color[colorIndex],
                BorderWidth = 2,
                IsVisibleInLegend = true,
                ChartType = SeriesChartType.Line,
                YValueType = ChartValueType.Double,
                Tag = seriesIndex,
            };
            seriesIndex++;

            colorIndex = GetColorCount(colcorNumber, SGlobals.CH2Color.Count);

            s_IrradProfileSeries[seriesIndex] = new Series
            {
                Name = s_name + messNummer.ToString("00") + ": UVB",
                Color = isRefMeas ? ColorAddition(SGlobals.CH2Color[colorIndex], correctionColor) : SGlobals.CH2Color[colorIndex],
                BorderWidth = 2,
                IsVisibleInLegend = true,
                ChartType = SeriesChartType.Line,
                YValueType = ChartValueType.Double,
                Tag = seriesIndex,
            };
            seriesIndex++;

            colorIndex = GetColorCount(colcorNumber, SGlobals.CH3Color.Count);

            s_IrradProfileSeries[seriesIndex] = new Series
            {
                Name = s_name + messNummer.ToString("00") + ": UVC",
                Color = isRefMeas ? ColorAddition(SGlobals.CH3Color[colorIndex], correctionColor) : SGlobals.CH3Color[colorIndex],
                BorderWidth = 2,
                IsVisibleInLegend = true,
                ChartType = SeriesChartType.Line,
                YValueType = ChartValueType.Double,
                Tag = seriesIndex,
            };

            seriesIndex++;
            colorIndex = GetColorCount(colcorNumber, SGlobals.CH4Color.Count);

            s_IrradProfileSeries[seriesIndex] = new Series
            {
                Name = s_name + messNummer.ToString("00") + ": VIS",
                Color = isRefMeas ? ColorAddition(SGlobals.CH4Color[colorIndex], correctionColor) : SGlobals.CH4Color[colorIndex],
                BorderWidth = 2,
                IsVisibleInLegend = true,
                ChartType = SeriesChartType.Line,
                YValueType = ChartValueType.Double,
                Tag = seriesIndex,
            };
        }

        private Color seriencolor = Color.Black;

        private string serienname = string.Empty;

        /// <summary>
        /// Per channel, adds c2 to c1 if the result stays at most 255, otherwise subtracts c2, and
        /// uses 0 if that goes below 0; e.g. (100, 240, 10) with (40, 50, 30) gives (140, 190, 40).
        /// Alpha becomes 255.
        /// </summary>
        private Color ColorAddition(Color c1, Color c2)
        {
            int R = c1.R + c2.R <= 255 ? c1.R + c2.R : c1.R - c2.R >= 0 ? c1.R - c2.R : 0;

            int G = c1.G + c2.G <= 255 ? c1.G + c2.G : c1.G - c2.G >= 0 ? c1.G - c2.G : 0;

            int B = c1.B + c2.B <= 255 ? c1.B + c2.B : c1.B - c2.B >= 0 ? c1.B - c2.B : 0;

            return Color.FromArgb(R, G, B);
        }

    }
}
