/*
 * Shared static state: device-type flags, the loaded PadInfos, the UI language code, fixed byte
 * counts and the colour palettes. MeasumentData picks colours from these palettes by measurement
 * number and wraps around when the number passes a palette's size. getMBString fills message
 * templates.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace UVViewer2_2;

internal static class SGlobals
{
  public static PadInfos _padInfos;
  public static bool IS_PAD_2_0 = false;
  public static bool IS_PAD_E_2_0 = false;
  public static bool IS_PAD_3_X = false;
  public static bool IS_PAD_3_2_3 = false;
  public static bool IS_PAD_3_3 = false;
  public static bool IS_KAIB_PAD = false;
  public static string ausgewaehlteSprache = "DE";
  public static int bytesProMessung = 6350;
  /// <summary>
  /// Evaluates to 2052 (4 × 512 + 4). 512 matches the spectrum point count used in PadInfos and
  /// MeasumentData.
  /// </summary>
  public static int bytesProLiveMessung = 4 * 512 + 4;
  /// <summary>
  /// Fixed at 1800. MeasumentData has its own bytesProZeitMessung property, which picks 480 or 1800
  /// from the firmware version and does not read this field.
  /// </summary>
  public static int bytesProZeitMessung = 3 * 600;
  public static int iMoreBytes = 10176;
  /// <summary>
  /// Legend colours for normal measurements. SetMeasdataSeries subtracts 12 from the measurement
  /// number until it fits, so measurements 0 and 12 share Blue.
  /// </summary>
  public static List<Color> SumColor = new List<Color>(12)
  {
    Color.Blue,
    Color.DarkBlue,
    Color.MediumBlue,
    Color.MidnightBlue,
    Color.SteelBlue,
    Color.Navy,
    Color.DarkSlateBlue,
    Color.RoyalBlue,
    Color.DeepSkyBlue,
    Color.CornflowerBlue,
    Color.LightSteelBlue,
    Color.DodgerBlue
  };
  /// <summary>
  /// Wraps the same way as SumColor but is used for reference measurements, so a reference and a
  /// normal series with the same number get different hues.
  /// </summary>
  public static List<Color> RefColor = new List<Color>(12)
  {
    Color.DarkGreen,
    Color.Green,
    Color.GreenYellow,
    Color.DarkOliveGreen,
    Color.DarkSeaGreen,
    Color.LimeGreen,
    Color.SpringGreen,
    Color.SeaGreen,
    Color.ForestGreen,
    Color.LawnGreen,
    Color.PaleGreen,
    Color.MediumSpringGreen
  };

  /// <summary>
  /// Each get builds a new list, so changes to the returned list are lost and every Count or index
  /// access allocates. IniIrradProfileSeries takes UVA line colours from here, CH2 for UVB, CH3 for
  /// UVC and CH4 for VIS.
  /// </summary>
  public static List<Color> CH1Color
  {
    get
    {
      return new List<Color>()
      {
        ColorTranslator.FromHtml("#8A2BE2"),
        ColorTranslator.FromHtml("#BA55D3"),
        ColorTranslator.FromHtml("#4169E1"),
        ColorTranslator.FromHtml("#C71585"),
        ColorTranslator.FromHtml("#0000FF"),
        ColorTranslator.FromHtml("#8A2BE2"),
        ColorTranslator.FromHtml("#DA70D6"),
        ColorTranslator.FromHtml("#7B68EE"),
        ColorTranslator.FromHtml("#C000C0"),
        ColorTranslator.FromHtml("#0000CD"),
        ColorTranslator.FromHtml("#800080")
      };
    }
  }

  public static List<Color> CH2Color
  {
    get
    {
      return new List<Color>()
      {
        ColorTranslator.FromHtml("#FF8000"),
        ColorTranslator.FromHtml("#B8860B"),
        ColorTranslator.FromHtml("#C04000"),
        ColorTranslator.FromHtml("#6B8E23"),
        ColorTranslator.FromHtml("#CD853F"),
        ColorTranslator.FromHtml("#C0C000"),
        ColorTranslator.FromHtml("#228B22"),
        ColorTranslator.FromHtml("#D2691E"),
        ColorTranslator.FromHtml("#808000"),
        ColorTranslator.FromHtml("#20B2AA"),
        ColorTranslator.FromHtml("#F4A460"),
        ColorTranslator.FromHtml("#00C000"),
        ColorTranslator.FromHtml("#8FBC8B"),
        ColorTranslator.FromHtml("#B22222"),
        ColorTranslator.FromHtml("#8B4513"),
        ColorTranslator.FromHtml("#C00000")
      };
    }
  }

  public static List<Color> CH3Color
  {
    get
    {
      return new List<Color>()
      {
        ColorTranslator.FromHtml("#FFD700"),
        ColorTranslator.FromHtml("#FF0000"),
        ColorTranslator.FromHtml("#FF1493"),
        ColorTranslator.FromHtml("#DC143C"),
        ColorTranslator.FromHtml("#FF8C00"),
        ColorTranslator.FromHtml("#FF00FF"),
        ColorTranslator.FromHtml("#FFFF00"),
        ColorTranslator.FromHtml("#FF4500"),
        ColorTranslator.FromHtml("#C71585"),
        ColorTranslator.FromHtml("#DDE221")
      };
    }
  }

  public static List<Color> CH4Color
  {
    get
    {
      return new List<Color>()
      {
        ColorTranslator.FromHtml("#2E8B57"),
        ColorTranslator.FromHtml("#66CDAA"),
        ColorTranslator.FromHtml("#4682B4"),
        ColorTranslator.FromHtml("#008B8B"),
        ColorTranslator.FromHtml("#5F9EA0"),
        ColorTranslator.FromHtml("#3CB371"),
        ColorTranslator.FromHtml("#48D1CC"),
        ColorTranslator.FromHtml("#B0C4DE"),
        ColorTranslator.FromHtml("#8FBC8B"),
        ColorTranslator.FromHtml("#87CEEB")
      };
    }
  }

  /// <summary>
  /// Replaces {n} and {t} with newline and tab, then each {i} with replaceStrings[i] in ascending
  /// order, then literal backslash-n and backslash-t pairs with the control characters. Example:
  /// "Datei {0}{n}fehlt" with ["a.txt"] gives "Datei a.txt", a newline, then "fehlt". Placeholders
  /// are replaced first, so a substituted value that contains {1} or backslash-n is expanded as
  /// well. s must not be null.
  /// </summary>
  public static string getMBString(string s, string[] replaceStrings)
  {
    s = s.Replace("{n}", "\n").Replace("{t}", "\t");
    if (replaceStrings != null)
    {
      for (int index = 0; index < replaceStrings.Length; ++index)
        s = s.Replace("{" + index.ToString() + "}", replaceStrings[index]);
    }
    s = s.Replace("\\n", "\n").Replace("\\t", "\t");
    return s;
  }
}
