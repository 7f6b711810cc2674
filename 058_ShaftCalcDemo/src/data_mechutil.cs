/*
 * Holds allowable values, life targets and five T2zul_ torques as plain doubles that start at 0.
 * The class neither computes them nor picks the smallest.
 */
namespace ShaftCalcDemo
{
    /// <summary>
    /// Mechanical utility data.
    /// </summary>
    public class data_mechutil
    {
        public double Frzul        { get; set; }
        public double Mbzul        { get; set; }
        public double lh10_target  { get; set; }
        public double lh10_min     { get; set; }
        public double lh10_exp     { get; set; }

        // Calculated allowable torques
        public double T2zul_Lh10   { get; set; }
        public double T2zul_SDmin  { get; set; }
        public double T2zul_SFmin  { get; set; }
        public double T2zul_SHmin  { get; set; }
        public double T2zul_Seqmin { get; set; }

        public bool dataset_found  { get; set; }

        public data_mechutil() { }
    }
}
