namespace  com.siemens.mlfw.bfpf
{
	using System;
	
	/*
	 * Created on 16.01.2007
	 *
	 * Hilfsklasse um Rundungsfehler aus der Generierung bei Gleitkommarechnungen 
	 * auszugleichen
	 */
	
	/// <summary>
	/// Tool for rounding floating point numbers
	/// </summary>
	/// <deprecated> in this class until the new BfpfEngineClass is available </deprecated>
	public class Rundungswerkzeuge
	{
		/// <summary>
		/// round floating point numbers to a certain count of values after the decimal point
		/// </summary>
		/// <param name="value">the floating point number</param>
		/// <param name="decimalPlaces">count of decimal places after the decimal point</param>
		/// <returns> the rounded floating point number </returns>
		public static double roundDecimalPlaces(double value, int decimalPlaces)
		{
			double scale = Math.Pow(10, decimalPlaces);
			// This rounds half away from zero by rounding the magnitude and then restoring the
			// sign, so -2.345 at 2 places gives -2.35 (apart from binary representation error). A
			// negative number of places rounds to tens, hundreds and so on.
			return Math.Sign(value) * Math.Floor(Math.Abs(value) * scale + 0.5) / scale;
		}
		
		/// <summary>
		/// round floating point numbers to a certain count of significant digits
		/// </summary>
		/// <param name="value">the floating point number</param>
		/// <param name="count">count of significant digits</param>
		/// <returns> the rounded floating point number </returns>
		public static double roundSignificant(double value, int count)
		{
			if (count < 1)
			{
				throw new System.ArgumentException("Count of significant digits < 1");
			}
			if (value == 0)
			{
				return 0;
			}
			if (value == double.PositiveInfinity)
			{
				return System.Double.PositiveInfinity;
			}
			if (value == double.NegativeInfinity)
			{
				return System.Double.NegativeInfinity;
			}
			
			// exp is the number of integer digits: 1234.5 gives 4, so 3 significant digits round
			// to -1 places, giving 1230. For 0.0456, exp is -1 and 2 significant digits round to 3
			// places, giving 0.046.
			int exp = (int) Math.Floor(Math.Log10(Math.Abs(value))) + 1;
			
			return roundDecimalPlaces(value, count - exp);
		}
	}
}
