/*
 * Holds a fixed set of chart data points, one for each pairing of the names mess1 to mess10 with
 * Ges, VIS, UVA, UVB and UVC, in two parallel groups of fifty: the Dosis group and the Staerke
 * group. The class has no methods. It only allocates the points and exposes them as public fields,
 * so any code holding an instance reads, fills or replaces them directly. Each instance creates
 * its own hundred DataPoint objects when it is constructed, so two instances share a point only if
 * a caller assigns one across.
 */
using System.Windows.Forms.DataVisualization.Charting;

namespace UVpadViewer2_0
{
    /// <summary>
    /// No access modifier is given, so the class is internal and only code in the same assembly can
    /// create or use it.
    /// </summary>
    class DataPoints
    {
        /// <summary>
        /// The Dosis group starts here. Field initialisers run on construction, so every field
        /// holds a non-null DataPoint from the start and callers can set its values without first
        /// checking for null.
        /// </summary>
        public DataPoint mess1_Ges_Dosis = new System.Windows.Forms.DataVisualization.Charting.DataPoint();
        /// <summary>
        /// The fully qualified name refers to the same DataPoint type imported by the using
        /// directive, so both spellings give identical fields.
        /// </summary>
        public DataPoint mess1_VIS_Dosis = new System.Windows.Forms.DataVisualization.Charting.DataPoint();
        public DataPoint mess1_UVA_Dosis = new DataPoint();
        public DataPoint mess1_UVB_Dosis = new DataPoint();
        public DataPoint mess1_UVC_Dosis = new DataPoint();
        /// <summary>
        /// Naming follows the pattern messN_Band_Dosis. Each block of five covers one N in the
        /// order Ges, VIS, UVA, UVB, UVC, so the field for N = 2 and band UVA is mess2_UVA_Dosis.
        /// </summary>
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
        /// <summary>
        /// The fifty Dosis fields form ten blocks of five, mess1 through mess10, with no gaps in
        /// the numbering.
        /// </summary>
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
        /// <summary>
        /// The mess10 block closes the Dosis group. The fields are separate members rather than an
        /// array, so reaching the one for a given number and band means naming it explicitly or
        /// using reflection.
        /// </summary>
        public DataPoint mess10_Ges_Dosis = new DataPoint();
        public DataPoint mess10_VIS_Dosis = new DataPoint();
        public DataPoint mess10_UVA_Dosis = new DataPoint();
        public DataPoint mess10_UVB_Dosis = new DataPoint();
        public DataPoint mess10_UVC_Dosis = new DataPoint();

        /// <summary>
        /// The Staerke group mirrors the Dosis group field for field. For every messN_Band_Dosis
        /// there is a messN_Band_Staerke with the same N and band, so code that fills one group can
        /// use the same name pattern for the other.
        /// </summary>
        public DataPoint mess1_Ges_Staerke = new System.Windows.Forms.DataVisualization.Charting.DataPoint();
        /// <summary>
        /// This uses the same fully qualified spelling as the Dosis group, and the type is the
        /// same.
        /// </summary>
        public DataPoint mess1_VIS_Staerke = new System.Windows.Forms.DataVisualization.Charting.DataPoint();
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
        /// <summary>
        /// The block order is the same as in the Dosis group, so the sixth Staerke block lines up
        /// with the sixth Dosis block.
        /// </summary>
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
        /// The mess10 block ends the Staerke group, which gives one hundred fields in all: two
        /// groups times ten numbers times five names.
        /// </summary>
        public DataPoint mess10_Ges_Staerke = new DataPoint();
        public DataPoint mess10_VIS_Staerke = new DataPoint();
        public DataPoint mess10_UVA_Staerke = new DataPoint();
        public DataPoint mess10_UVB_Staerke = new DataPoint();
        /// <summary>
        /// These are public fields, not properties, so any holder of the instance can reassign one.
        /// That replaces the point object itself instead of changing its values.
        /// </summary>
        public DataPoint mess10_UVC_Staerke = new DataPoint();
    }
}
