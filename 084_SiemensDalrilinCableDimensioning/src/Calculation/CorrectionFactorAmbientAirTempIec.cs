/*
 * Looks up the derating factor for cable current capacity from the ambient air temperature and the
 * insulation material. It uses two parallel factor tables indexed by temperature steps of 5 °C
 * from 10 to 60. A temperature between two steps is rounded up to the next higher step.
 * Temperatures outside 10–60 °C raise CorrectionFactorAmbientAirTempException, and so does an
 * unsupported material once a step matches.
 */
using Siemens.Dalrilin.CableDimensioning.Common;
using Siemens.Dalrilin.CableDimensioning.Common.Exceptions;
using Siemens.Dalrilin.CableDimensioning.Helpers;

namespace Siemens.Dalrilin.CableDimensioning.Calculation
{
    public static class CorrectionFactorAmbientAirTempIec
    {
        /// <summary>
        /// Temperature steps in °C. Index i of this array selects entry i of both factor arrays, so
        /// all three arrays must keep the same length and order.
        /// </summary>
        private static readonly int[] m_SupportedTemperatures = { 10, 15, 20, 25, 30, 35, 40, 45, 50, 55, 60 };
        private static readonly double[] m_CorrectionFactorsPvc = 
            { 1.22, 1.17, 1.12, 1.06, 1.000, 0.94, 0.87, 0.79, 0.71, 0.61, 0.50 };
        private static readonly double[] m_CorrectionFactorsEpr = 
            { 1.15, 1.12, 1.08, 1.04, 1.000, 0.96, 0.91, 0.87, 0.82, 0.76, 0.71 };

        /// <summary>
        /// Calculates correction factor for IEC cable ampacity for given ambient air temperature and isolation material.
        /// </summary>
        /// <param name="ambientAirTemperature">Ambient air temperature in °C</param>
        /// <param name="isolationMaterial">Isolation material.</param>
        /// <returns>Correction factor (german: k1)</returns>
        public static double GetCorrectionFactor(double ambientAirTemperature, IsolationMaterial isolationMaterial)
        {
            // out of range
            if (ambientAirTemperature < m_SupportedTemperatures[0])
                throw new CorrectionFactorAmbientAirTempException("ambientAirTemp is out of the supported temp range");

            // 0.0 means "not found yet". The loop stops at the first step that yields a non-zero
            // factor, so a zero after the loop means the temperature is above 60 °C.
            double factor = 0.0;
            for (int i = 0; i < m_SupportedTemperatures.Length && factor.IsZero(); i++)
            {
                // The first step at or above the temperature wins. For example, 32 °C uses the 35
                // °C entry at index 5, giving 0.94 for PVC and 0.96 for XLPE or EPR.
                if (ambientAirTemperature <= m_SupportedTemperatures[i])
                {
                    switch (isolationMaterial)
                    {
                        case IsolationMaterial.PVC:
                            factor = m_CorrectionFactorsPvc[i];
                            break;
                        // XLPE and EPR share one factor table.
                        case IsolationMaterial.XLPE:
                        case IsolationMaterial.EPR:
                            factor = m_CorrectionFactorsEpr[i];
                            break;
                        default:
                            throw new CorrectionFactorAmbientAirTempException("IsolationMaterial is not supported in CorrectionFactorAmbientAirTempIec");
                    }
                }
            }
            if (factor.IsZero())
                throw new CorrectionFactorAmbientAirTempException("ambientAirTemp is out of the supported temp range");
            return factor;
        }
    }
}
