/*
 * Returns the derating factor for several loaded circuits laid together, chosen by installation
 * method, circuit count and conductor cross section. GetCorrectionFactor first tries the table for
 * cross sections of 10 or less, which applies only to B2, C and E. If that table was not used, it
 * falls back to the table for the method, and B1 and B2 share one table. Every lookup goes through
 * GetFactor, which maps a circuit count to the next listed count at or above it.
 */
using System;
using System.Globalization;
using Siemens.Dalrilin.CableDimensioning.Common;
using Siemens.Dalrilin.CableDimensioning.Common.Exceptions;

namespace Siemens.Dalrilin.CableDimensioning.Calculation
{
    public static class CorrectionFactorGroupingIec
    {
        /// <summary>
        /// Circuit counts that index all four factor arrays. The counts 11, 13–15 and 17–19 are not
        /// listed and round up to the next listed value.
        /// </summary>
        private static readonly int[] m_NumbersOfLoadedCircuitsInCableDuct = { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 12, 16, 20 };
        
        private static readonly double[] m_CorrectionFactorB1B2 = 
            { 1.00, 0.80, 0.70, 0.65, 0.60, 0.57, 0.54, 0.52, 0.50, 0.45, 0.45, 0.41, 0.38 };
        private static readonly double[] m_CorrectionFactorC = 
            { 1.00, 0.85, 0.79, 0.75, 0.73, 0.72, 0.72, 0.71, 0.70, 0.70, 0.70, 0.70, 0.70 };
        private static readonly double[] m_CorrectionFactorE =
            { 1.00, 0.88, 0.82, 0.77, 0.75, 0.73, 0.73, 0.72, 0.72, 0.72, 0.72, 0.72, 0.72 };

        /// <summary>
        /// Used instead of the method table when the cross section is 10 or less and the method is
        /// B2, C or E.
        /// </summary>
        private static readonly double[] m_CorrectionFactorLe10mm =
            { 1.00, 1.00, 1.00, 0.75, 0.75, 0.65, 0.65, 0.55, 0.55, 0.55, 0.40, 0.40, 0.40 };

        public static double GetCorrectionFactor(IECInstallationMethod method, int selectedNumberOfCircuits, double crossSection)
        {
            // -1.0 means "no factor chosen yet". All table factors are positive, so a negative
            // value after the first block means the method table is still needed. B1 with a small
            // cross section reaches the switch this way.
            double result = -1.0;
            if (crossSection <= 10.0)
            {
                if (method == IECInstallationMethod.B2 || 
                    method == IECInstallationMethod.C ||
                    method == IECInstallationMethod.E)
                {
                    result = CalculateCorrectionFactorLe10mm(selectedNumberOfCircuits);
                } 
            }
            if (result < 0.0)
            {
                switch (method)
                {
                    case IECInstallationMethod.B1:
                    case IECInstallationMethod.B2:
                        result = CalculateCorrectionFactorB1B2(selectedNumberOfCircuits);
                        break;
                    case IECInstallationMethod.C:
                        result = CalculateCorrectionFactorC(selectedNumberOfCircuits);
                        break;
                    case IECInstallationMethod.E:
                        result = CalculateCorrectionFactorE(selectedNumberOfCircuits);
                        break;
                    // Any method other than B1, B2, C or E is rejected here.
                    default:
                        throw new NotSupportedException();
                }
            }
            return result;
        }

        private static double CalculateCorrectionFactorB1B2(int selectedNumberOfCircuits)
        {
            return GetFactor(selectedNumberOfCircuits, m_NumbersOfLoadedCircuitsInCableDuct, m_CorrectionFactorB1B2);
        }

        private static double CalculateCorrectionFactorC(int selectedNumberOfCircuits)
        {
            return GetFactor(selectedNumberOfCircuits, m_NumbersOfLoadedCircuitsInCableDuct, m_CorrectionFactorC);
        }

        private static double CalculateCorrectionFactorE(int selectedNumberOfCircuits)
        {
            return GetFactor(selectedNumberOfCircuits, m_NumbersOfLoadedCircuitsInCableDuct, m_CorrectionFactorE);
        }

        private static double CalculateCorrectionFactorLe10mm(int selectedNumberOfCircuits)
        {
            return GetFactor(selectedNumberOfCircuits, m_NumbersOfLoadedCircuitsInCableDuct, m_CorrectionFactorLe10mm);
        }

        /// <summary>
        /// Finds the first listed count that is not smaller than the requested one and returns the
        /// factor at that position. Example: 11 circuits matches 12 at index 10, giving 0.45 from
        /// the B1/B2 table. Counts of 0 or less match index 0 and give 1.00. Counts above 20 find
        /// no match and throw.
        /// </summary>
        private static double GetFactor(int selectedNumberOfCircuits, int[] cableNumbers, double[] correctionFactors)
        { 
            int index = -1;
            for (int elementIndex = 0; elementIndex <= cableNumbers.Length - 1; elementIndex++)
            {
                if (cableNumbers[elementIndex] >= selectedNumberOfCircuits)
                {
                    index = elementIndex;
                    break;
                }
            }

            if (index == -1)
                throw new CorrectionFactorGroupingException("selectedNumberOfCircuits is not supported: " + selectedNumberOfCircuits.ToString(CultureInfo.InvariantCulture));

            // Throws when the factor array has no entry at the matched position of the count
            // array.
            if (index > correctionFactors.Length - 1)
                throw new CorrectionFactorGroupingException("Standard has no correction factor for this selectedNumberOfCircuits");

            return correctionFactors[index];
        }
    }
}
