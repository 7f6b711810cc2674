/*
 * Holds a fixed pair of reading distance and field of view. It turns the pair into text and back:
 * both numbers are written in invariant culture and joined by '#'.
 */
using System;

namespace Cyravex.Talnedor.Product.IdentConfigurator.Controls
{
	public class DataPoint
	{
// Fields
		private const char Separator = '#';


// Constructors
		public DataPoint() : this(0d, 0d)
		{
		}


		public DataPoint(double readingDistance, double fieldOfView)
		{
			this.ReadingDistance = readingDistance;
			this.FieldOfView = fieldOfView;
		}


		/// <summary>
		/// Expects at least two '#'-separated numbers. Fewer parts throw, non-numeric text makes
		/// Convert throw, and any extra parts are ignored.
		/// </summary>
		public DataPoint(string source)
		{
			var strArray = source.Split('#');
			ReadingDistance = Convert.ToDouble(strArray[0], System.Globalization.CultureInfo.InvariantCulture);
			FieldOfView = Convert.ToDouble(strArray[1], System.Globalization.CultureInfo.InvariantCulture);
		}


// Properties
		public double FieldOfView { get; }
		public double ReadingDistance { get; }


// Methods
		public override string ToString()
		{
			// (1.5, 30) becomes "1.5#30", which the string constructor reads back unchanged.
			return $"{ReadingDistance.ToString(System.Globalization.CultureInfo.InvariantCulture)}#{FieldOfView.ToString(System.Globalization.CultureInfo.InvariantCulture)}";
		}
	}
}
