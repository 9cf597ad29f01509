/*
 * Gives the byte offset of each field inside a received measurement frame, so parsing code can
 * index the frame by property. bLesBites picks one of two layouts and must be set before offsets
 * are read. Timestamp, Spektrum and Verlauf_A have the same offset in both layouts; from Verlauf_B
 * onward the layouts differ.
 */
using System.Security.Cryptography;

namespace UVViewer2_2
{
    public class PositionStream
    {
        /// <summary>
        /// This flag selects the layout for every property below. It defaults to false, so the
        /// second set of offsets applies until it is set to true.
        /// </summary>
        public bool bLesBites;
        public int Timestamp { get { if (bLesBites == true) return 0; else return 0; } }


        /// <summary>
        /// Spektrum starts at 7, and Verlauf_A starts 2048 bytes later at 2055.
        /// </summary>
        public int Spektrum { get { if (bLesBites == true) return 7; else return 7; } }

        public int Verlauf_A { get { if (bLesBites == true) return 2048 + 7; else return 2048 + 7; } }
        /// <summary>
        /// When bLesBites is true, Verlauf_B, Verlauf_C and Verlauf_VIS are 3111, 4167 and 5223,
        /// which are 1056 apart. When it is false they are 5655, 9255 and 12855, which are 3600
        /// apart.
        /// </summary>
        public int Verlauf_B { get { if (bLesBites == true) return 3048 + 63; else return 4608 + 1047; } }
        public int Verlauf_C { get { if (bLesBites == true) return 4104 + 63; else return 7704 + 1551; } }

        public int Verlauf_VIS { get { if (bLesBites == true) return 5160 + 63; else return 10800 + 2055; } }

        /// <summary>
        /// From Max onward each offset is a base plus a fixed amount. The base is 6216 when
        /// bLesBites is true and 13896 when it is false. For example, Dosis is 6216+79=6295 or
        /// 13896+2575=16471.
        /// </summary>
        public int Max { get { if (bLesBites == true) return 6216 + 63; else return 13896 + 2559; } }

        public int Dosis { get { if (bLesBites == true) return 6216 + 79; else return 13896 + 2575; } }

        public int t_Zeilverlauf { get { if (bLesBites == true) return 6216 + 95; else return 13896 + 2591; } }

        /// <summary>
        /// From t_Zeilverlauf to Anlagenname the offsets are 4 apart. FIX100 through
        /// t_Zeilverlauf_max are 1 apart.
        /// </summary>
        public int Integrationszeit { get { if (bLesBites == true) return 6216 + 99; else return 13896 + 2595; } }

        public int Aussteuerung { get { if (bLesBites == true) return 6216 + 103; else return 13896 + 2599; } }

        public int Messung_vertrauen { get { if (bLesBites == true) return 6216 + 107; else return 13896 + 2603; } }

        public int Saettigung { get { if (bLesBites == true) return 6216 + 111; else return 13896 + 2607; } }

        public int Anlagenname { get { if (bLesBites == true) return 6216 + 115; else return 13896 + 2611; } }

        public int KalibFaktor_export { get { if (bLesBites == true) return 6216 + 125; else return 13896 + 2621; } }

        public int FIX100 { get { if (bLesBites == true) return 6216 + 129; else return 13896 + 2625; } }

        public int Fehlerstatus { get { if (bLesBites == true) return 6216 + 130; else return 13896 + 2626; } }

        public int Auswahl_Einheit { get { if (bLesBites == true) return 6216 + 131; else return 13896 + 2627; } }

        public int Auswahl_Empf { get { if (bLesBites == true) return 6216 + 132; else return 13896 + 2628; } }

        public int Auswahl_Zeitverlauf { get { if (bLesBites == true) return 6216 + 133; else return 13896 + 2629; } }

        public int t_Zeilverlauf_max { get { if (bLesBites == true) return 6216 + 134; else return 13896 + 2630; } }

        /// <summary>
        /// Two bytes after t_Zeilverlauf_max in both layouts: 6216+136=6352 when bLesBites is true,
        /// 13896+2632=16528 when it is false.
        /// </summary>
        public int Auswahl_WF { get { if (bLesBites == true) return 6216 + 136; else return 13896 + 2632; } }

        /// <summary>
        /// PeakLamda through HWBLamda return 0 when bLesBites is true, which is Timestamp's offset.
        /// Only the false layout places them separately, at 16529, 16531, 16533 and 16535.
        /// </summary>
        public int PeakLamda { get { if (bLesBites == true) return 0; else return 13896 + 2633; } }

        public int CentLamda { get { if (bLesBites == true) return 0; else return 13896 + 2635; } }


        public int Lambda_Middle { get { if (bLesBites == true) return 0; else return 13896 + 2637; } }

        public int HWBLamda { get { if (bLesBites == true) return 0; else return 13896 + 2639; } }

    }
}
