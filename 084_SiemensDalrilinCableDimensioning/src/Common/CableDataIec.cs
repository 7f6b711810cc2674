/*
 * Static IEC sizing data: minimum cross sections, a list of standard cross sections, and
 * current-carrying capacity lists for copper and aluminium with PVC or EPR insulation in
 * installation methods B1, B2, C and E/F. Each capacity list runs parallel to CableCrossSections,
 * so index 3 pairs 2.5 with 21.0 A in the Cu, PVC, B1 list. A zero marks a size with no rating:
 * 0.75 and 1.0 for copper, and also 1.5 for aluminium. The E/F lists hold 21 values against 18
 * cross sections, with the last three being zeros.
 */
using System.Collections.Generic;

using Siemens.Dalrilin.CableDimensioning.Calculation;

namespace Siemens.Dalrilin.CableDimensioning.Common
{
    /// <summary>
    /// All members are static readonly and the lists are exposed as IReadOnlyList, so callers share
    /// one set of values.
    /// </summary>
    public static class CableDataIec
    {
        // minimum cross section in power mode
        public static readonly double MinimumCrossSectionCopper = 1.5;     // IEC61000-4-5, AWG16
        /// <summary>
        /// A larger floor than MinimumCrossSectionCopper, for single-core cables in the outside
        /// section.
        /// </summary>
        public static readonly double MinimumCrossSectionCopperSingleCoreOutside = 2.5;     // old constant from IECCableDimensioning
        /// <summary>
        /// The aluminium tables are zero up to 1.5, so this minimum of 16.0 falls on a rated entry,
        /// index 7.
        /// </summary>
        public static readonly double MinimumCrossSectionAlu = 16.0;       // IEC61000-4-5, AWG16 = 1.31mm


        /// <summary>
        /// table A.52-18  Current carrying capacities Iz for copper para 5.3.2.1.3 (Table_A.52-18_Copper_current_carrying_capacities.xls)
        /// </summary>
        public static readonly IReadOnlyList<double> CableCrossSections = new List<double>
        {
            0.75, 1.0, 1.5, 2.5, 4.0, 6.0, 10.0, 16.0, 25.0, 35.0, 50.0, 70.0, 95.0, 120.0, 150.0, 185.0, 240.0, 300.0
        };

        //  Cu, PVC, B1
        public static readonly IReadOnlyList<double> B1_Cu_Pvc_CurrentCarryingCapacityInA = new List<double>
        {
                    0.0,  0.0, 15.5, 21.0, 28.0,  36.0,  50.0,  68.0,  89.0, 110.0, 134.0, 171.0,  207.0, 239.0, 262.0, 296.0, 346.0, 394.0
        };

        //  Cu, PVC, B2
        public static readonly IReadOnlyList<double> B2_Cu_Pvc_CurrentCarryingCapacityInA = new List<double>
        {
                    0.0,  0.0, 15.0, 20.0, 27.0,  34.0,  46.0,  62.0,  80.0,  99.0, 118.0, 149.0,  179.0, 206.0, 225.0, 255.0, 297.0, 339.0
        };

        //  Cu, PVC, C
        public static readonly IReadOnlyList<double> C_Cu_Pvc_CurrentCarryingCapacityInA = new List<double>
        {
                    0.0,  0.0, 17.5, 24.0, 32.0,  41.0,  57.0,  76.0,  96.0, 119.0, 144.0, 184.0,  223.0, 259.0, 299.0, 341.0, 403.0, 464.0
        };

        //  Cu, PVC, E/F
        public static readonly IReadOnlyList<double> E_Cu_Pvc_CurrentCarryingCapacityInA = new List<double>
        {
                    0.0,  0.0, 18.5, 25.0, 34.0,  43.0,  60.0,  80.0, 101.0, 126.0, 153.0, 196.0,  238.0, 276.0, 319.0, 364.0, 430.0, 497.0,  0.0,  0.0,  0.0
        };

        //  Cu, EPR, B1
        public static readonly IReadOnlyList<double> B1_Cu_Epr_CurrentCarryingCapacityInA = new List<double>
        {
                    0.0,  0.0, 20.0, 28.0, 37.0,  48.0,  66.0,  88.0, 117.0, 144.0, 175.0, 222.0,  269.0, 312.0, 342.0, 384.0, 450.0, 514.0
        };

        //  Cu, EPR, B2
        public static readonly IReadOnlyList<double> B2_Cu_Epr_CurrentCarryingCapacityInA = new List<double>
        {
                    0.0,  0.0, 19.5, 26.0, 35.0,  44.0,  60.0,  80.0, 105.0, 128.0, 154.0, 194.0,  233.0, 268.0, 300.0, 340.0, 398.0, 455.0
        };

        //  Cu, EPR, C
        public static readonly IReadOnlyList<double> C_Cu_Epr_CurrentCarryingCapacityInA = new List<double>
        {
                    0.0,  0.0, 22.0, 30.0, 40.0,  52.0,  71.0,  96.0, 119.0, 147.0, 179.0, 229.0,  278.0, 322.0, 371.0, 424.0, 500.0, 576.0
        };

        //  Cu, EPR, E/F
        public static readonly IReadOnlyList<double> E_Cu_Epr_CurrentCarryingCapacityInA = new List<double>
        {
                    0.0,  0.0, 23.0, 32.0, 42.0,  54.0,  75.0, 100.0, 127.0, 158.0, 192.0, 246.0,  298.0, 346.0, 399.0, 456.0, 538.0, 621.0,  0.0,  0.0,  0.0
        };


        //  Alu, PVC, B1
        public static readonly IReadOnlyList<double> B1_Alu_Pvc_CurrentCarryingCapacityInA = new List<double>
        {
                    0.0,  0.0,  0.0, 16.5, 22.0, 28.0,  39.0,  53.0,  70.0,  86.0, 104.0, 133.0,  161.0, 186.0, 204.0, 230.0, 269.0, 306.0
        };

        //  Alu, PVC, B2
        public static readonly IReadOnlyList<double> B2_Alu_Pvc_CurrentCarryingCapacityInA = new List<double>
        {
                    0.0,  0.0,  0.0, 15.5, 21.0, 27.0,  36.0,  48.0,  62.0,  77.0,  92.0, 116.0,  139.0, 160.0, 176.0, 199.0, 232.0, 265.0
        };

        //  Alu, PVC, C
        public static readonly IReadOnlyList<double> C_Alu_Pvc_CurrentCarryingCapacityInA = new List<double>
        {
                    0.0,  0.0,  0.0, 18.5, 25.0, 32.0,  44.0,  59.0,  73.0,  90.0, 110.0, 140.0,  170.0, 197.0, 227.0, 259.0, 305.0, 351.0
        };

        //  Alu, PVC, E/F
        public static readonly IReadOnlyList<double> E_Alu_Pvc_CurrentCarryingCapacityInA = new List<double>
        {
                    0.0,  0.0,  0.0, 19.5, 26.0, 33.0,  46.0,  61.0,  78.0,  96.0, 117.0, 150.0,  183.0, 212.0, 245.0, 280.0, 330.0, 381.0,  0.0,  0.0,  0.0
        };

        //  Alu, EPR, B1
        public static readonly IReadOnlyList<double> B1_Alu_Epr_CurrentCarryingCapacityInA = new List<double>
        {
                    0.0,  0.0,  0.0, 22.0, 29.0, 38.0,  52.0,  71.0,  93.0, 116.0, 140.0, 179.0,  217.0, 251.0, 267.0, 300.0, 351.0, 402.0
        };

        //  Alu, EPR, B2
        public static readonly IReadOnlyList<double> B2_Alu_Epr_CurrentCarryingCapacityInA = new List<double>
        {
                    0.0,  0.0,  0.0, 21.0, 28.0, 35.0,  48.0,  64.0,  84.0, 103.0, 124.0, 156.0,  188.0, 216.0, 240.0, 272.0, 318.0, 364.0
        };

        //  Alu, EPR, C
        public static readonly IReadOnlyList<double> C_Alu_Epr_CurrentCarryingCapacityInA = new List<double>
        {
                    0.0,  0.0,  0.0, 24.0, 32.0, 41.0,  57.0,  76.0,  90.0, 112.0, 136.0, 174.0,  211.0, 245.0, 283.0, 323.0, 382.0, 440.0
        };

        //  Alu, EPR, E/F
        public static readonly IReadOnlyList<double> E_Alu_Epr_CurrentCarryingCapacityInA = new List<double>
        {
                    0.0,  0.0,  0.0, 24.0, 32.0, 42.0,  58.0,  77.0,  97.0, 120.0, 146.0, 187.0,  227.0, 263.0, 304.0, 347.0, 409.0, 471.0,  0.0,  0.0,  0.0
        };

        /// <summary>
        /// A single shared default voltage-drop limit.
        /// </summary>
        public static readonly double DeltaU = 5.0;       // for industrial control systems

        // factors for I2F value of output (see 60947-1, chap. 7.2.2.8.2)
        public static readonly double StandardCurrentI2FactorIec60947 = 1.4;
        /// <summary>
        /// Multiplied by a rated current, 10 A gives 14 A with the standard factor or 18 A with the
        /// fuse factor.
        /// </summary>
        public static readonly double FuseCurrentI2FactorIec60947 = 1.8;
    }
}
