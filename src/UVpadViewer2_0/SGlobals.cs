/*
 * Process-wide static state: the pad type flag, the selected language, the colour palettes used by
 * MeasumentData, and a helper that expands placeholders in message text. SumColor and RefColor are
 * single shared lists of 12 colours each, so any change to them is seen by every caller. The CH1
 * to CH4 palettes are properties that build a new list on every access, holding 11, 16, 10 and 10
 * colours. Changing a returned list therefore has no lasting effect, and each Count or index
 * access builds a fresh list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
namespace UVpadViewer2_0
{
    static class SGlobals
    {
        /// <summary>
        /// Mutable flag shared by the whole process; false until some caller sets it.
        /// </summary>
        static public bool IS_PAD_2_0 = false;

        /// <summary>
        /// Default language code; as a public field, any code may change it.
        /// </summary>
        static public string ausgewaehlteSprache = "DE";

        //Blautöne für die Messungen
        static public List<Color> SumColor =
            new List<Color>(12) { Color.Blue, Color.DarkBlue, Color.MediumBlue,
        Color.MidnightBlue, Color.SteelBlue, Color.Navy, Color.DarkSlateBlue, Color.RoyalBlue, Color.DeepSkyBlue,
    Color.CornflowerBlue, Color.LightSteelBlue, Color.DodgerBlue  };

        //für die bezugsmessungen grüntöne!
        static public List<Color> RefColor =
            new List<Color>(12) { Color.DarkGreen, Color.Green, Color.GreenYellow, Color.DarkOliveGreen, Color.DarkSeaGreen,
        Color.LimeGreen, Color.SpringGreen, Color.SeaGreen, Color.ForestGreen, Color.LawnGreen, Color.PaleGreen, Color.MediumSpringGreen  };

        //blauviolette UVA
        static public List<Color> CH1Color
        {
            // Indexed through GetColorCount with this list's Count, so list order decides which
            // colour a measurement number gets; reordering or adding entries changes the colours
            // of existing measurement numbers.
            get
            {
                //https://de.wikipedia.org/wiki/Liste_von_Farben

                return new List<Color>() 
        { 
            System.Drawing.ColorTranslator.FromHtml("#8A2BE2"), //Blauviolett  {st.group 7.0}
                      System.Drawing.ColorTranslator.FromHtml("#BA55D3"), //Mittelorchidee   {st.group 8.2}
                            System.Drawing.ColorTranslator.FromHtml("#4169E1"), //Königsblau  {st.group 9.0}
                              System.Drawing.ColorTranslator.FromHtml("#C71585"), //Mittelviolettrot  {st.group 10.0}
                              System.Drawing.ColorTranslator.FromHtml("#0000FF"), //Blau {st.group 10.7}
                            System.Drawing.ColorTranslator.FromHtml("#8A2BE2"), //Blauviolett {group 1.0} x
                               System.Drawing.ColorTranslator.FromHtml("#DA70D6"), //Orchidee {group 2.0}
                                System.Drawing.ColorTranslator.FromHtml("#7B68EE"), //Mittelschieferblau  {st.group 3.5}
                                 System.Drawing.ColorTranslator.FromHtml("#C000C0"), //...  {st.group 4.0}
                                  System.Drawing.ColorTranslator.FromHtml("#0000CD"), //Mittelblau  {st.group 4.5}
                                    System.Drawing.ColorTranslator.FromHtml("#800080")}; //Lila {st.group 5.3}

            }
        }

        //gold bis brauntöne
        static public List<Color> CH2Color
        {
            // ColorTranslator.FromHtml parses each #RRGGBB string again on every access to this
            // property.
            get
            {

                //https://de.wikipedia.org/wiki/Liste_von_Farben
                return new List<Color>() 
            {
                      System.Drawing.ColorTranslator.FromHtml("#FF8000"), //Orange x
                   System.Drawing.ColorTranslator.FromHtml("#B8860B"), //Dunkelgoldrute  {st.group 1.2}
                System.Drawing.ColorTranslator.FromHtml("#C04000"), //Mahagonibraun  {st.group 1.5}
                System.Drawing.ColorTranslator.FromHtml("#6B8E23"), //Olivgrün  {st.group 2.5}
                System.Drawing.ColorTranslator.FromHtml("#CD853F"), //Peru  {st.group 3.0}
                System.Drawing.ColorTranslator.FromHtml("#C0C000"), //Mittelgelb {st.group 3.8}
                System.Drawing.ColorTranslator.FromHtml("#228B22"), //Waldgrün  {st.group 4.0}
                System.Drawing.ColorTranslator.FromHtml("#D2691E"), //Schokoladenbraun {st.group 4.4}
                System.Drawing.ColorTranslator.FromHtml("#808000"), //Olivengrün  {st.group 5.0}
                System.Drawing.ColorTranslator.FromHtml("#20B2AA"), //Hellmeergrün {st.group 5.5}
                   System.Drawing.ColorTranslator.FromHtml("#F4A460"), //Sandbraun {st.group 6.5}
                   System.Drawing.ColorTranslator.FromHtml("#00C000"), //Elektrischgrün  {st.group 7.0}
                System.Drawing.ColorTranslator.FromHtml("#8FBC8B"), //Dunkelmeergrün  {st.group 8.3}
                System.Drawing.ColorTranslator.FromHtml("#B22222"), //Ziegelrot  {st.group 9.0}
                System.Drawing.ColorTranslator.FromHtml("#8B4513"), //Sattelbraun {st.group 9.5}
                System.Drawing.ColorTranslator.FromHtml("#C00000")}; //rot {st.group 10.0}
            }
        }

        //gelb bis rot, ausgenommen uva/uvb/uvc rgb farbe
        static public List<Color> CH3Color
        {
            // Palette for the UVC band; with 10 entries, a colour index of 10 or 11 wraps back to
            // the start.
            get
            {

                //https://de.wikipedia.org/wiki/Liste_von_Farben
                return new List<Color>() 
        {
                      System.Drawing.ColorTranslator.FromHtml("#FFD700"), //Gold  (Web)
               System.Drawing.ColorTranslator.FromHtml("#FF0000"), //"UVC Sicherheitsrot"  (group 7.5 rgb!)
               System.Drawing.ColorTranslator.FromHtml("#FF1493"), //Tiefrosa
               System.Drawing.ColorTranslator.FromHtml("#DC143C"), //Karmesinrot
               System.Drawing.ColorTranslator.FromHtml("#FF8C00"), //Dunkelorange
               System.Drawing.ColorTranslator.FromHtml("#FF00FF"), //Fuchsia
               System.Drawing.ColorTranslator.FromHtml("#FFFF00"), //Gelb(Web)
               System.Drawing.ColorTranslator.FromHtml("#FF4500"), //Orangerot
               System.Drawing.ColorTranslator.FromHtml("#C71585"), //Mittelviolettrot
               System.Drawing.ColorTranslator.FromHtml("#DDE221")}; //Gelbgrün
            }
        }

        //gründe für visible
        static public List<Color> CH4Color
        {
            // Palette for the VIS band, also 10 entries and wrapped the same way.
            get
            {
                //https://de.wikipedia.org/wiki/Liste_von_Farben
                return new List<Color>(){
            System.Drawing.ColorTranslator.FromHtml("#2E8B57"), //Meergrün
               System.Drawing.ColorTranslator.FromHtml("#66CDAA"), //Mittelaquamarin
               System.Drawing.ColorTranslator.FromHtml("#4682B4"), //Stahlblau
               System.Drawing.ColorTranslator.FromHtml("#008B8B"), //Dunkelcyan
               System.Drawing.ColorTranslator.FromHtml("#5F9EA0"), //Kadettenblau
               System.Drawing.ColorTranslator.FromHtml("#3CB371"), //Mittelmeergrün
               System.Drawing.ColorTranslator.FromHtml("#48D1CC"), //Mittelblaugrün
               System.Drawing.ColorTranslator.FromHtml("#B0C4DE"), //Helles Stahlblau
               System.Drawing.ColorTranslator.FromHtml("#8FBC8B"), //Dunkelmeergrün
               System.Drawing.ColorTranslator.FromHtml("#87CEEB")}; //Himmelblau

            }
        }

        /// <summary>
        /// Expands placeholders in message text in a fixed order: {n} and {t} first, then {0}, {1}
        /// and so on from replaceStrings, then the two-character sequences backslash-n and
        /// backslash-t. Text inserted through {0} is therefore not searched for {n}, but a
        /// backslash-n inside it still becomes a newline. E.g. "Datei {0}{n}fehlt" with { "a.txt" }
        /// gives "Datei a.txt", a newline, then "fehlt". A null array skips the indexed step, and a
        /// null entry removes its placeholder.
        /// </summary>
        static public string getMBString(string s, string[] replaceStrings)
        {
            s = s.Replace("{n}", "\n");
            s = s.Replace("{t}", "\t");
            if (replaceStrings != null)
            {
                for (int i = 0; i < replaceStrings.Length; i++)
                {
                    s = s.Replace("{" + i.ToString() + "}", replaceStrings[i]);
                }
            }
            s = s.Replace(@"\n", "\n");
            s = s.Replace(@"\t", "\t");
            return s;
        }

    
    }

}
