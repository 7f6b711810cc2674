using Siemens.Dalrilin.CableDimensioning.Common.Exceptions;
using Siemens.Dalrilin.CableDimensioning.Common.Ul;
using Siemens.Dalrilin.CableDimensioning.Helpers;

namespace Siemens.Dalrilin.CableDimensioning.Calculation
{
	/// <summary>
	/// Calculates the correction factor AmbientTemp Ul
	/// </summary>
	public static class CorrectionFactorAmbientAirTempUl
	{
		#region Definitions

		#region NEC

		/// <summary>
		/// The ambient air temperatures supported by the correction factor tables from NEC
		/// </summary>
		private static readonly int[] m_SupportedTemperaturesNec =
		{ 10, 15, 20, 25, 30, 35, 40, 45, 50, 55, 60, 70, 80 };

		/// <summary>
		/// The correction factors from NEC
		/// </summary>
		private static readonly double[] m_CorrectionFactorsCable60Nec =
		{ 1.29, 1.22, 1.15, 1.08, 1.00, 0.91, 0.82, 0.71, 0.58, 0.41, 0.00, 0.00, 0.00 };

		private static readonly double[] m_CorrectionFactorsCable75Nec =
		{ 1.20, 1.15, 1.11, 1.05, 1.00, 0.94, 0.88, 0.82, 0.75, 0.67, 0.58, 0.33, 0.00 };

		private static readonly double[] m_CorrectionFactorsCable90Nec =
		{ 1.15, 1.12, 1.08, 1.04, 1.00, 0.96, 0.91, 0.87, 0.82, 0.76, 0.71, 0.58, 0.41 };

		#endregion

		#region NFPA79

		/// <summary>
		/// The ambient air temperatures supported by the correction factor tables from NFPA79
		/// </summary>
		private static readonly int[] m_SupportedTemperaturesNfpa79 =
		{ 25, 30, 35, 40, 45, 50, 55, 60, 70, 80 };

		/// <summary>
		/// The correction factors from NFPA79
		/// </summary>
		private static readonly double[] m_CorrectionFactorsCable60Nfpa79 =
		{ 1.08, 1.00, 0.91, 0.82, 0.71, 0.58, 0.41, 0.00, 0.00, 0.00 };

		private static readonly double[] m_CorrectionFactorsCable75Nfpa79 =
		{ 1.05, 1.00, 0.94, 0.88, 0.82, 0.75, 0.67, 0.58, 0.33, 0.00 };

		private static readonly double[] m_CorrectionFactorsCable90Nfpa79 =
		{ 1.04, 1.00, 0.96, 0.91, 0.87, 0.82, 0.76, 0.71, 0.58, 0.41 };

		#endregion

		#endregion

		#region Public method

		/// <summary>
		///  Calculates the correction factor temp for NEC standard
		/// </summary>
		/// <param name="ambientAirTemperature">Air temperature</param>
		/// <param name="maxTerminalTemperature">Max terminal temperature of devices</param>
		/// <returns>Correction factor temp</returns>
		/// <exception cref="CorrectionFactorAmbientAirTempException">Ambient temperature not supported</exception>
		public static double GetCorrectionFactorNec(double ambientAirTemperature, UlTerminalTemperature maxTerminalTemperature)
		{
			// 0.0 is the "not found yet" marker. The loop stops as soon as a nonzero factor is
			// picked.
			var correctionFactorTemp = 0.0;
			// Rounds the temperature up to the next table entry. For example, 32 °C uses the 35
			// column, which gives 0.94 at 75 °C. Anything at or below 10 °C uses the first column.
			for (var i = 0; i < m_SupportedTemperaturesNec.Length && correctionFactorTemp.IsZero(); i++)
			{
				if (ambientAirTemperature <= m_SupportedTemperaturesNec[i])
				{
					// A zero table entry leaves the marker at zero, so the search continues. All
					// later entries in that row are also zero, so the call ends in the exception
					// below.
					correctionFactorTemp =
						maxTerminalTemperature switch
						{
							UlTerminalTemperature.Celsius60 => m_CorrectionFactorsCable60Nec[i],
							UlTerminalTemperature.Celsius75 => m_CorrectionFactorsCable75Nec[i],
							UlTerminalTemperature.Celsius90 => m_CorrectionFactorsCable90Nec[i],
							_ => throw new CorrectionFactorAmbientAirTempException("CableTemperature is not supported in CorrectionFactorAmbientAirTempUl"),
						};
				}
			}

			// Reached above 80 °C, or where the terminal rating has a zero factor. For example, 60
			// °C terminals at 58 °C throw here.
			if (correctionFactorTemp <= 0)
			{
				throw new CorrectionFactorAmbientAirTempException("ambientAirTemp=" + ambientAirTemperature.ToString() + " is out of the supported temp range");
			}

			return correctionFactorTemp;
		}

		/// <summary>
		///  Calculates the correction factor temp for NFPA 79 standard
		/// </summary>
		/// <param name="ambientAirTemperature">Air temperature</param>
		/// <param name="maxTerminalTemperature">Max terminal temperature of devices</param>
		/// <returns>Correction factor temp</returns>
		/// <exception cref="CorrectionFactorAmbientAirTempException">Ambient temperature not supported</exception>
		public static double GetCorrectionFactorNfpa79(double ambientAirTemperature, UlTerminalTemperature maxTerminalTemperature)
		{
			// Same search as the NEC version. The NFPA 79 table starts at 25 °C, so anything at or
			// below 25 °C uses 1.08, 1.05 or 1.04.
			var correctionFactorAmbientTemp = 0.0;
			for (var i = 0; i < m_SupportedTemperaturesNfpa79.Length && correctionFactorAmbientTemp.IsZero(); i++)
			{
				if (ambientAirTemperature <= m_SupportedTemperaturesNfpa79[i])
				{
					correctionFactorAmbientTemp =
						maxTerminalTemperature switch
						{
							UlTerminalTemperature.Celsius60 => m_CorrectionFactorsCable60Nfpa79[i],
							UlTerminalTemperature.Celsius75 => m_CorrectionFactorsCable75Nfpa79[i],
							UlTerminalTemperature.Celsius90 => m_CorrectionFactorsCable90Nfpa79[i],
							_ => throw new CorrectionFactorAmbientAirTempException("CableTemperature is not supported in CorrectionFactorAmbientAirTempUl"),
						};
				}
			}

			// Thrown above 80 °C, or where the row only has zeros from that temperature onward.
			if (correctionFactorAmbientTemp <= 0)
			{
				throw new CorrectionFactorAmbientAirTempException("ambientAirTemp=" + ambientAirTemperature.ToString() + " is out of the supported temp range");
			}

			return correctionFactorAmbientTemp;
		}

		#endregion
	}
}
