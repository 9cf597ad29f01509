/*
 * Holds the one-byte command codes the viewer sends to the meter. Each code is a public static
 * byte on PadCommands, so callers read it as PadCommands.NAME without creating an instance.
 */
using System.Security.Cryptography;

namespace UVViewer2_2
{
    public class PadCommands
    {
        /// <summary>
        /// This constructor is empty. Every member is static, so an instance holds no state and is
        /// never needed to read a code.
        /// </summary>
        public PadCommands() { }
        public static byte TX_USBERKENNUNG = 1;
        public static byte TX_ALLE_MESSUNGEN = 3;
        public static byte DELETE_ALL_MEAS = 4;
        public static byte TX_HEADER = 11;
        public static byte TXSet_Anzahlmessungen = 22;
        public static byte TXSet_Byte_GainHigh = 50;
        public static byte TXSet_Byte_GainLow = 51;
        public static byte TXCom_Byte_Dunkelkorrektur_addCounts = 60;
        public static byte TXCom_Byte_Dunkelkorrektur_LOWGAINaddCounts = 61;
        public static byte TXSet_Displayupdate = 80;
        /// <summary>
        /// There are two live-start codes: 101, and 210 for RAW. The RAW start is paired with stop
        /// code 211.
        /// </summary>
        public static byte TX_liveMessungStart = 101;
        public static byte TXCom_Byte_KALIBFaktor = 124;
        public static byte TXCom_Byte_delta_lamda = 125;
        public static byte TXSet_Byte_akt_Wirkfunktion1 = 140;
        public static byte TX_liveMessungStart_RAW = 210;
        public static byte TX_liveMessungStop_RAW = 211;
        public static byte TX_Kalibfunktion = 214;
        /// <summary>
        /// Here SET (215) is one below GET (216), the same pairing the TX_A_ group uses.
        /// </summary>
        public static byte TX_Set_Integrationszeit = 215;
        public static byte TX_Get_Integrationszeit = 216;
        /// <summary>
        /// In the TX_A_ group each SET code is its GET code minus one, for example NAME 160/161 and
        /// Gain 198/199. The codes are not in numeric order, so check a new byte against every
        /// existing value to avoid a duplicate.
        /// </summary>
        public static byte TX_A_NAME_GET = 161;
        public static byte TX_A_NAME_SET = 160;
        public static byte TX_A_sensitivity_GET = 187;
        public static byte TX_A_sensitivity_SET = 186;
        public static byte TX_A_Tint_GET = 189;
        public static byte TX_A_Tint_SET = 188;
        public static byte TX_A_Wirkfunktion_GET = 191;
        public static byte TX_A_Wirkfunktion_SET = 190;
        public static byte TX_A_Delay_GET = 193;
        public static byte TX_A_Delay_SET = 192;
        public static byte TX_A_Mesdauer_GET = 197;
        public static byte TX_A_Mesdauer_SET = 196;
        public static byte TX_A_Gain_GET = 199;
        public static byte TX_A_Gain_SET = 198;
        public static byte TX_A_BeltMode_GET = 33;
        public static byte TX_A_BeltMode_SET=32;
        public static byte TX_A_Averaging_GET = 35;
        public static byte TX_A_Averaging_SET= 34;
        public static byte TX_A_TriggerThreshold_GET = 37;
        public static byte TX_A_TriggerThreshold_SET = 36;
        /// <summary>
        /// This GET code has no matching SET code in this class.
        /// </summary>
        public static byte TX_com_Index_GET = 52;

    }
}
