using Siemens.Dalrilin.CableDimensioning.Common.Exceptions;
using Siemens.Dalrilin.CableDimensioning.Helpers;

namespace Siemens.Dalrilin.CableDimensioning.Calculation
{
	/// <summary>
	/// Calculates the GroupingCableUl
	/// </summary>
	public static class CorrectionFactorGroupingUl
	{
		#region Definitions

		#region NFPA79

		/// <summary>
		/// The number of conductors supported by the correction factor grouping tables from NFPA79
		/// </summary>
		private static readonly int[] m_UlNumbersOfLoadedConductorsInCableDuctNfpa79 =
		{ 3, 6, 9, 20, 30, 40, 41 };

		/// <summary>
		/// The correction factors from NFPA79
		/// </summary>
		private static readonly double[] m_UlCorrectionFactorGroupingNfpa79 =
		{ 1.0, 0.80, 0.70, 0.50, 0.45, 0.40, 0.35 };

		#endregion

		#endregion

		#region Public method

		/// <summary>
		/// Calculate the derating factor for number of conductors in cable duct/conduit
		/// from NFPA 79
		/// </summary>
		/// <param name="numberOfConductors">Number of conductors in cable duct/conduit</param>
		/// <returns>derating factor temperature</returns>
		/// <exception cref="ArgumentNullException">If no valid number of conductors is given</exception>
		/// <exception cref="CorrectionFactorGroupingException">If no correction factor is found</exception>
		public static double GetCorrectionFactorNfpa79(int numberOfConductors)
		{
			// Zero or negative counts throw ArgumentNullException with an empty parameter name,
			// not ArgumentOutOfRangeException.
			if (numberOfConductors <= 0)
			{
				throw new ArgumentNullException(string.Empty);
			}

			// The number arrays and the factor arrays must stay the same length and in ascending
			// order.
			var cor = GetCorrectionFactorForGrouping(numberOfConductors, m_UlNumbersOfLoadedConductorsInCableDuctNfpa79, m_UlCorrectionFactorGroupingNfpa79);
			if (cor <= 0)
			{
				throw new CorrectionFactorGroupingException("NFPA 79 has no correction factor for number of conductors=" + numberOfConductors.ToString());
			}

			return cor;
		}

		/// <summary>
		/// Search for correct correction factor.
		/// </summary>
		/// <param name="numberOfConductors">The number of conductors</param>
		/// <param name="conductorNumbers">The conductor numbers</param>
		/// <param name="correctionFactors">The correction factors</param>
		/// <returns>Correction factor of grouping</returns>
		private static double GetCorrectionFactorForGrouping(int numberOfConductors, int[] conductorNumbers, double[] correctionFactors)
		{
			var cor = 0.0;
			// 41 or more conductors all use the last factor, 0.35.
			if (numberOfConductors >= conductorNumbers[conductorNumbers.Length - 1])
			{
				cor = correctionFactors[conductorNumbers.Length - 1];
			}
			else
			{
				// The count is rounded up to the next table entry. For example, 7 conductors match
				// 9 and give 0.70, and 1 to 3 conductors give 1.0. The 0.0 start value is returned
				// only when nothing matches.
				for (var i = 0; i <= conductorNumbers.Length - 1; i++)
				{
					if (conductorNumbers[i] >= numberOfConductors)
					{
						cor = correctionFactors[i];
						break;
					}
				}
			}

			return cor;
		}

		#endregion
	}
}
