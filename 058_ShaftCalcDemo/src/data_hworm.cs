/*
 * Groups worm gear values as auto-properties with no behaviour; every double starts at 0, every
 * string at null and dataset_found at false.
 */
namespace ShaftCalcDemo
{
    // data_hworm.cs

    /// <summary>
    /// Worm gear data.
    /// </summary>
    public class data_hworm
    {
        public double i1             { get; set; }
        public double i_s            { get; set; }
        public double Pvmax          { get; set; }
        public double PvLD           { get; set; }

        /// <summary>
        /// Twelve doubles in four numbered A/B/C groups. Nothing links groups 2 to 4 with the
        /// Ansatz_funktion strings below, and group 1 has no matching string.
        /// </summary>
        public double A1 { get; set; }
        public double B1 { get; set; }
        public double C1 { get; set; }
        public double A2 { get; set; }
        public double B2 { get; set; }
        public double C2 { get; set; }
        public double A3 { get; set; }
        public double B3 { get; set; }
        public double C3 { get; set; }
        public double A4 { get; set; }
        public double B4 { get; set; }
        public double C4 { get; set; }

        /// <summary>
        /// These strings are stored as given and never parsed or checked in this class; each stays
        /// null until assigned.
        /// </summary>
        public string Ansatz_funktion_A2_C2 { get; set; }
        public string Ansatz_funktion_A3_C3 { get; set; }
        public string Ansatz_funktion_A4_C4 { get; set; }

        public double eta1           { get; set; }
        public double eta_c          { get; set; }
        public double T1_Fest        { get; set; }
        public double T2_Fest        { get; set; }

        public double T2max_a { get; set; }
        public double T2max_b { get; set; }
        public double T2max_c { get; set; }
        public double T2max_d { get; set; }

        public double Pemax          { get; set; }
        public double T2max_e        { get; set; }
        public double T2C_zul        { get; set; }

        /// <summary>
        /// False on a new instance until a caller sets it.
        /// </summary>
        public bool dataset_found { get; set; }

        public data_hworm() { }
    }
}
