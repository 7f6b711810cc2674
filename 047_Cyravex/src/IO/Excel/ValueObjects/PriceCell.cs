namespace Cyravex.IO.Excel.ValueObjects
{
	/// <summary>
	/// Represents a cell for a price.
	/// </summary>
	public class PriceCell
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="PriceCell"/> class.
		/// </summary>
		/// <param name="price">The price.</param>
		public PriceCell(double price)
		{
			Price = price;
		}

		/// <summary>
		/// Gets the price.
		/// </summary>
		public double Price
		{
			get; 
			private set;
		}

		/// <summary>
		/// Returns the string received by <c>string.Format("{0:C}", Price)</c>.
		/// </summary>
		/// <returns>The string received by <c>string.Format("{0:C}", Price)</c>.</returns>
		public override string ToString()
		{
			// The "C" specifier formats with the current thread culture, so the currency symbol
			// and decimal separator depend on where ToString runs.
			return string.Format("{0:C}", Price);
		}
	}
}
