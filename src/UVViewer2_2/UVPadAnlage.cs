/*
 * Keeps one setup's settings as settable properties, with an index fixed at construction, a change
 * flag that callers set and clear, and a field-by-field equality check.
 */
using System;
using System.CodeDom;
using System.IO.Ports;
using System.Windows.Forms;
using UVViewer2_2;
using System.Windows.Forms.DataVisualization.Charting;

namespace UVViewer2_2
{
    public class UVPadAnlage : IEquatable<UVPadAnlage>
    {
        /// <summary>
        /// Set only by the constructor, so a setup keeps its index for its whole lifetime.
        /// </summary>
        int anlIndex;
        public int AnlagenIndex { get { return anlIndex; } }

        public string Name { get; set; }
        public int Empfindlichkeit { get; set; }
        public int Tint { get; set; }

        public int Wirkfunktion { get; set; }

        public int Delay { get; set; }
        public int Messdauer { get; set; }

        public int Gain { get; set; }
        public int Band_Modus { get; set; }


        public int Mittelung { get; set; }

        public string Triggerschwelle { get; set; }

        /// <summary>
        /// gibt an ob einstellungen geändert wurden.
        /// </summary>
        bool ischange = false;

        /// <summary>
        /// Nothing in this class sets it, so callers raise and reset it themselves.
        /// </summary>
        public bool isChanged { get { return ischange; } set { ischange = value; } }


        /// <summary>
        /// Compares index, name, Empfindlichkeit, Tint, Wirkfunktion, Delay, Messdauer and Gain
        /// only. Band_Modus, Mittelung, Triggerschwelle and the change flag do not affect the
        /// result. Anlage must not be null.
        /// </summary>
        public bool Equals(UVPadAnlage Anlage)
        {
            if (AnlagenIndex == Anlage.AnlagenIndex && Name == Anlage.Name && Empfindlichkeit == Anlage.Empfindlichkeit && Tint == Anlage.Tint
                && Wirkfunktion == Anlage.Wirkfunktion && Delay == Anlage.Delay && Messdauer == Anlage.Messdauer && Gain == Anlage.Gain
                )
                return true;
            else
                return false;
        }

        public UVPadAnlage(int anlind)
        {
            anlIndex = anlind;
        }
    }
}
