/*
 * Material and protection constants shared by the cable calculations: resistivities, temperature
 * coefficients, a star/delta current factor and per-insulation K factors for copper and aluminium.
 */
using System.Collections.Generic;

namespace Siemens.Dalrilin.CableDimensioning.Common
{
    public static class CableData
    {
        public static readonly int CABLE_LENGTH_INSIDE = 2;

        /// <summary>
        /// factor for reduced star/delta operation
        /// </summary>
        public static readonly double REDUCED_STAR_DELTA_CURRENT_FACTOR = 0.58;

        #region copper and alu material constants

        public enum ResistivityType { Low, Average, High };

        /// <summary>
        /// DIN resistivity constants
        /// </summary>
        public static readonly double RESISTIVITY_COPPER_LOW = 54.0, RESISTIVITY_ALU_LOW = 34.0;
        /// <summary>
        /// The high resistivity values pair with the low ones above, copper and aluminium alike.
        /// </summary>
        public static readonly double RESISTIVITY_COPPER_HIGH = 56.0, RESISTIVITY_ALU_HIGH = 36.0;


        /// <summary>
        /// temperature coefficients
        /// </summary>
        public static readonly double TEMPERATURE_COEFFICIENT_COPPER = 0.00393;
        /// <summary>
        /// Aluminium's coefficient is slightly above copper's, so its resistance changes a little
        /// more per degree.
        /// </summary>
        public static readonly double TEMPERATURE_COEFFICIENT_ALU = 0.00403;

        #endregion


        #region **** K-factor Lookup Coordinates ****

        /// <summary>
        /// Lookup by insulation material. The dictionary indexer throws KeyNotFoundException for a
        /// material not listed, and XLPE and EPR share the same value.
        /// </summary>
        public static readonly IReadOnlyDictionary<IsolationMaterial, double> Copper_K_Factor = new Dictionary<IsolationMaterial, double>
        {
            { IsolationMaterial.PVC,    115.0 },
            { IsolationMaterial.Rubber, 141.0 },
            { IsolationMaterial.SiR,    132.0 },
            { IsolationMaterial.XLPE,   143.0 },
            { IsolationMaterial.EPR,    143.0 }
        };

        public static readonly IReadOnlyDictionary<IsolationMaterial, double> Alu_K_Factor = new Dictionary<IsolationMaterial, double>
        {
            { IsolationMaterial.PVC,     76.0 },
            { IsolationMaterial.Rubber,  93.0 },
            { IsolationMaterial.SiR,     87.0 },
            { IsolationMaterial.XLPE,    94.0 },
            { IsolationMaterial.EPR,     94.0 }
        };

        #endregion
    }
}
