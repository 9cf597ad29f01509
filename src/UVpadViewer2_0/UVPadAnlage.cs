using System;


namespace UVpadViewer2_0
{
    /// <summary>
    /// Einstellungen der Anlagen
    /// </summary>
    public class UVPadAnlage : IEquatable<UVPadAnlage>
    {
        /// <summary>
        /// Index der Anlage
        /// </summary>
        private int anlIndex;
        /// <summary>
        /// Read-only: the index is fixed once in the constructor and has no setter, so a system
        /// cannot be moved to another index afterwards.
        /// </summary>
        public int AnlagenIndex
        {
            get { return anlIndex; }
        }    

        /// <summary>
        /// Einstellungen der Anlage
        /// </summary>
        private bool ischange = false;
        public string Name { get; set; }
        public int Empfindlichkeit { get; set; }
        public int Tint { get; set; }
        public int Wirkfunktion { get; set; }
        public int Delay { get; set; }
        public int Messdauer { get; set; }
        public int Gain { get; set; }
        /// <summary>
        /// Flag kept outside the compared settings: Equals ignores it, so two systems with
        /// identical settings stay equal whatever this flag says.
        /// </summary>
        public bool isChanged
        {
            get { return ischange; }
            set { ischange = value; }
        }
       

        /// <summary>
        /// Funktion zum checken ob sich die Einstellungen der Anlagen geadert haben
        /// </summary>
        public bool Equals(UVPadAnlage Anlage)
        {
            // Compares the index, the name and every numeric setting. Two objects with the same
            // values but different indices count as different systems.
            if (   AnlagenIndex == Anlage.AnlagenIndex
                && Name == Anlage.Name
                && Empfindlichkeit == Anlage.Empfindlichkeit
                && Tint == Anlage.Tint
                && Wirkfunktion == Anlage.Wirkfunktion
                && Delay == Anlage.Delay
                && Messdauer == Anlage.Messdauer
                && Gain == Anlage.Gain
                )
            { return true; }
            else
            { return false; }
        }

        /// <summary>
        /// Festlegung des Anlagenindexes beim erstellen
        /// </summary>
        /// <param name="anlind"></param>
        public UVPadAnlage(int anlind)
        {
            // The index is only assigned here; all other settings keep their defaults (null name,
            // zero values) until set.
            anlIndex = anlind;
        }

    }
}
