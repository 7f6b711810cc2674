using Siemens.Dalrilin.CableDimensioning.Calculation;

namespace Siemens.Dalrilin.CableDimensioning.Common
{
    /// <summary>
    /// Cable helpers shared by the calculation steps: section lookup, standard sizes, conductor
    /// resistance and its temperature and frequency corrections.
    /// </summary>
    public static class CableUtility
    {
        /// <summary>
        /// The first result for the section, or null when the section was not calculated.
        /// </summary>
        public static CableDimSectionResult GetSection(this IEnumerable<CableDimSectionResult> results, Section section)
        {
            return results?.FirstOrDefault(r => r != null && r.Section == section);
        }

        /// <summary>
        /// The first argument set for the section, or null when the feeder has no such section.
        /// </summary>
        public static CableSectionSpecificArgsIec GetSection(this IEnumerable<CableSectionSpecificArgsIec> args, Section section)
        {
            return args?.FirstOrDefault(a => a != null && a.Section == section);
        }

        /// <summary>
        /// The smallest standard IEC cross-section (mm²) not below the given one; a value above the
        /// largest standard size is returned unchanged.
        /// </summary>
        public static double GetSuitableStandardSize(double crossSection)
        {
            foreach (var size in CableDataIec.CableCrossSections)
            {
                if (size >= crossSection)
                {
                    return size;
                }
            }

            return crossSection;
        }

        /// <summary>
        /// Resistance per metre (Ω/m) of one conductor at 20 °C: 1 / (conductivity · cross-section),
        /// with the DIN conductivities (m/(Ω·mm²)) of CableData; Average lies between Low and High.
        /// </summary>
        public static double GetResistivity(double crossSection, ConductorMaterial conductorMaterial, CableData.ResistivityType resistivityType)
        {
            double low, high;
            switch (conductorMaterial)
            {
                case ConductorMaterial.Copper:
                    low = CableData.RESISTIVITY_COPPER_LOW;
                    high = CableData.RESISTIVITY_COPPER_HIGH;
                    break;
                case ConductorMaterial.Alu:
                    low = CableData.RESISTIVITY_ALU_LOW;
                    high = CableData.RESISTIVITY_ALU_HIGH;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(conductorMaterial), conductorMaterial, null);
            }

            double conductivity = resistivityType switch
            {
                CableData.ResistivityType.Low => low,
                CableData.ResistivityType.High => high,
                _ => (low + high) / 2.0
            };

            return 1.0 / (conductivity * crossSection);
        }

        /// <summary>
        /// R(T) = R(T0) · (1 + α · (T − T0)) with the material's temperature coefficient α.
        /// </summary>
        public static double CorrectResistivityForTemperature(double resistance, ConductorMaterial conductorMaterial, double tableTemperature, double temperature)
        {
            double alpha = conductorMaterial == ConductorMaterial.Alu
                ? CableData.TEMPERATURE_COEFFICIENT_ALU
                : CableData.TEMPERATURE_COEFFICIENT_COPPER;
            return resistance * (1.0 + alpha * (temperature - tableTemperature));
        }

        /// <summary>
        /// The inductive reactance grows linearly with the frequency: X(f) = X(f0) · f / f0.
        /// </summary>
        public static double CorrectInductiveReactanceForFrequence(double reactance, double tableFrequency, double frequency)
        {
            return reactance * frequency / tableFrequency;
        }
    }
}
