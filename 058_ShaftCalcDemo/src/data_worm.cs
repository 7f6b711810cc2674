/*
 * Carries worm gear coefficients and results as auto-properties with no logic; each double starts
 * at 0 and dataset_found at false.
 */
namespace ShaftCalcDemo
{
    // data_worm.cs

    /// <summary>
    /// Worm gear (Schneckengetriebe) data.
    /// </summary>
    public class data_worm
    {
        public double a1       { get; set; }
        public double b1       { get; set; }
        public double c1       { get; set; }
        public double d1       { get; set; }
        public double a2       { get; set; }
        public double b2       { get; set; }
        public double c2       { get; set; }
        /// <summary>
        /// pvld_etac and etac are stored independently; neither is calculated from the other or
        /// from the eta_s values below.
        /// </summary>
        public double pvld_etac { get; set; }
        public double etac     { get; set; }
        public double eta_sa1c { get; set; }
        public double eta_sb1c { get; set; }
        public double eta_sc1c { get; set; }
        public double eta_sd1c { get; set; }

        public double T2S_zul  { get; set; }
        public double T1Fest   { get; set; }
        public double T2Fest   { get; set; }

        public bool dataset_found { get; set; }

        public data_worm() { }
    }
}
