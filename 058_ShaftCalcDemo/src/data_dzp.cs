/*
 * Holds gear unit values as independent auto-properties with no logic or validation; strings start
 * null, numbers at 0 and flags at false. iges and i1 to i3 are stored separately, so nothing here
 * keeps iges consistent with them. The per-stage counts are ints kept next to those doubles.
 */
namespace ShaftCalcDemo
{
    // data_dzp.cs

    /// <summary>
    /// Gear unit data.
    /// </summary>
    public class data_dzp
    {
        public string gtyp           { get; set; }
        public string gstufen        { get; set; }
        public string bgr            { get; set; }
        public double tfb1           { get; set; }
        public double iges           { get; set; }
        public double i3             { get; set; }
        public double i2             { get; set; }
        public double i1             { get; set; }
        public int i3_z1             { get; set; }
        public int i2_z1             { get; set; }
        public int i1_z1             { get; set; }
        public int i3_z2             { get; set; }
        public int i2_z2             { get; set; }
        public int i1_z2             { get; set; }
        public double a3             { get; set; }
        public double a2             { get; set; }
        public double a1             { get; set; }
        public int rkl               { get; set; }
        public bool sonder           { get; set; }
        public double fbmin          { get; set; }
        public double fb_bs          { get; set; }

        /// <summary>
        /// False until assigned, so a new instance reads as not found.
        /// </summary>
        public bool dataset_found { get; set; }

        public data_dzp() { }
    }
}
