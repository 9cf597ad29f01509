/*
 * Keeps one ready-made chart DataPoint for every mix of measurement slot one to ten, channel Ges,
 * VIS, UVA, UVB or UVC, and quantity Dosis or Staerke, a hundred points in all. The class has no
 * methods: every field is public and is set when the object is created, so callers read, update
 * and plot these points directly. The points form two blocks in the same order, first all Dosis
 * points slot by slot, then all Staerke points. Within each slot the five channels always run Ges,
 * VIS, UVA, UVB, UVC. Each field gets its own instance, so changing one point leaves the others
 * alone unless a caller assigns one object to two fields.
 */
using System.Windows.Forms.DataVisualization.Charting;
using System.IO.Ports;

namespace UVViewer2_2
{
    /// <summary>
    /// Declared without an access modifier, so the class is internal and visible only inside its
    /// own assembly. It has no constructor of its own, so the field initializers below run on the
    /// default constructor and give each new instance a fresh set of a hundred points.
    /// </summary>
    class DataPoints
    {
        #region Declarations

        /// <summary>
        /// Every field starts as a non-null DataPoint, so using code needs no null check unless it
        /// has itself assigned null to one of these public fields. Each name gives the slot number
        /// first, then the channel, then the quantity. A slot is reached only by naming its field,
        /// since there is no array or index to loop over.
        /// </summary>
        public DataPoint mess1_Ges_Dosis = new DataPoint();
        public DataPoint mess1_VIS_Dosis = new DataPoint();
        public DataPoint mess1_UVA_Dosis = new DataPoint();
        public DataPoint mess1_UVB_Dosis = new DataPoint();
        public DataPoint mess1_UVC_Dosis = new DataPoint();

        public DataPoint mess2_Ges_Dosis = new DataPoint();
        public DataPoint mess2_VIS_Dosis = new DataPoint();
        public DataPoint mess2_UVA_Dosis = new DataPoint();
        public DataPoint mess2_UVB_Dosis = new DataPoint();
        public DataPoint mess2_UVC_Dosis = new DataPoint();

        public DataPoint mess3_Ges_Dosis = new DataPoint();
        public DataPoint mess3_VIS_Dosis = new DataPoint();
        public DataPoint mess3_UVA_Dosis = new DataPoint();
        public DataPoint mess3_UVB_Dosis = new DataPoint();
        public DataPoint mess3_UVC_Dosis = new DataPoint();

        public DataPoint mess4_Ges_Dosis = new DataPoint();
        public DataPoint mess4_VIS_Dosis = new DataPoint();
        public DataPoint mess4_UVA_Dosis = new DataPoint();
        public DataPoint mess4_UVB_Dosis = new DataPoint();
        public DataPoint mess4_UVC_Dosis = new DataPoint();

        public DataPoint mess5_Ges_Dosis = new DataPoint();
        public DataPoint mess5_VIS_Dosis = new DataPoint();
        public DataPoint mess5_UVA_Dosis = new DataPoint();
        public DataPoint mess5_UVB_Dosis = new DataPoint();
        public DataPoint mess5_UVC_Dosis = new DataPoint();

        public DataPoint mess6_Ges_Dosis = new DataPoint();
        public DataPoint mess6_VIS_Dosis = new DataPoint();
        public DataPoint mess6_UVA_Dosis = new DataPoint();
        public DataPoint mess6_UVB_Dosis = new DataPoint();
        public DataPoint mess6_UVC_Dosis = new DataPoint();

        public DataPoint mess7_Ges_Dosis = new DataPoint();
        public DataPoint mess7_VIS_Dosis = new DataPoint();
        public DataPoint mess7_UVA_Dosis = new DataPoint();
        public DataPoint mess7_UVB_Dosis = new DataPoint();
        public DataPoint mess7_UVC_Dosis = new DataPoint();

        public DataPoint mess8_Ges_Dosis = new DataPoint();
        public DataPoint mess8_VIS_Dosis = new DataPoint();
        public DataPoint mess8_UVA_Dosis = new DataPoint();
        public DataPoint mess8_UVB_Dosis = new DataPoint();
        public DataPoint mess8_UVC_Dosis = new DataPoint();

        public DataPoint mess9_Ges_Dosis = new DataPoint();
        public DataPoint mess9_VIS_Dosis = new DataPoint();
        public DataPoint mess9_UVA_Dosis = new DataPoint();
        public DataPoint mess9_UVB_Dosis = new DataPoint();
        public DataPoint mess9_UVC_Dosis = new DataPoint();

        public DataPoint mess10_Ges_Dosis = new DataPoint();
        public DataPoint mess10_VIS_Dosis = new DataPoint();
        public DataPoint mess10_UVA_Dosis = new DataPoint();
        public DataPoint mess10_UVB_Dosis = new DataPoint();
        public DataPoint mess10_UVC_Dosis = new DataPoint();

        /// <summary>
        /// The Staerke block mirrors the Dosis block above field for field, so mess3_UVB_Staerke
        /// pairs with mess3_UVB_Dosis. Adding a channel or a slot means adding it to both blocks to
        /// keep them matched.
        /// </summary>
        public DataPoint mess1_Ges_Staerke = new DataPoint();
        public DataPoint mess1_VIS_Staerke = new DataPoint();
        public DataPoint mess1_UVA_Staerke = new DataPoint();
        public DataPoint mess1_UVB_Staerke = new DataPoint();
        public DataPoint mess1_UVC_Staerke = new DataPoint();

        public DataPoint mess2_Ges_Staerke = new DataPoint();
        public DataPoint mess2_VIS_Staerke = new DataPoint();
        public DataPoint mess2_UVA_Staerke = new DataPoint();
        public DataPoint mess2_UVB_Staerke = new DataPoint();
        public DataPoint mess2_UVC_Staerke = new DataPoint();

        public DataPoint mess3_Ges_Staerke = new DataPoint();
        public DataPoint mess3_VIS_Staerke = new DataPoint();
        public DataPoint mess3_UVA_Staerke = new DataPoint();
        public DataPoint mess3_UVB_Staerke = new DataPoint();
        public DataPoint mess3_UVC_Staerke = new DataPoint();

        public DataPoint mess4_Ges_Staerke = new DataPoint();
        public DataPoint mess4_VIS_Staerke = new DataPoint();
        public DataPoint mess4_UVA_Staerke = new DataPoint();
        public DataPoint mess4_UVB_Staerke = new DataPoint();
        public DataPoint mess4_UVC_Staerke = new DataPoint();

        public DataPoint mess5_Ges_Staerke = new DataPoint();
        public DataPoint mess5_VIS_Staerke = new DataPoint();
        public DataPoint mess5_UVA_Staerke = new DataPoint();
        public DataPoint mess5_UVB_Staerke = new DataPoint();
        public DataPoint mess5_UVC_Staerke = new DataPoint();

        public DataPoint mess6_Ges_Staerke = new DataPoint();
        public DataPoint mess6_VIS_Staerke = new DataPoint();
        public DataPoint mess6_UVA_Staerke = new DataPoint();
        public DataPoint mess6_UVB_Staerke = new DataPoint();
        public DataPoint mess6_UVC_Staerke = new DataPoint();

        public DataPoint mess7_Ges_Staerke = new DataPoint();
        public DataPoint mess7_VIS_Staerke = new DataPoint();
        public DataPoint mess7_UVA_Staerke = new DataPoint();
        public DataPoint mess7_UVB_Staerke = new DataPoint();
        public DataPoint mess7_UVC_Staerke = new DataPoint();

        public DataPoint mess8_Ges_Staerke = new DataPoint();
        public DataPoint mess8_VIS_Staerke = new DataPoint();
        public DataPoint mess8_UVA_Staerke = new DataPoint();
        public DataPoint mess8_UVB_Staerke = new DataPoint();
        public DataPoint mess8_UVC_Staerke = new DataPoint();

        public DataPoint mess9_Ges_Staerke = new DataPoint();
        public DataPoint mess9_VIS_Staerke = new DataPoint();
        public DataPoint mess9_UVA_Staerke = new DataPoint();
        public DataPoint mess9_UVB_Staerke = new DataPoint();
        public DataPoint mess9_UVC_Staerke = new DataPoint();

        /// <summary>
        /// Slot ten is the last one, so a caller with an eleventh measurement has no field to put
        /// it in.
        /// </summary>
        public DataPoint mess10_Ges_Staerke = new DataPoint();
        public DataPoint mess10_VIS_Staerke = new DataPoint();
        public DataPoint mess10_UVA_Staerke = new DataPoint();
        public DataPoint mess10_UVB_Staerke = new DataPoint();
        public DataPoint mess10_UVC_Staerke = new DataPoint();

        #endregion

    }
}
