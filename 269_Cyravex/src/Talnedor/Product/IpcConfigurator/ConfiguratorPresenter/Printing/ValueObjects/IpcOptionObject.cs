namespace Cyravex.Talnedor.Product.IpcConfigurator.ConfiguratorPresenter.Printing.ValueObjects
{
	/// <summary>
	/// One option row of a group. The price is formatted text, ready to print.
	/// </summary>
	internal class IpcOptionObject
	{
		/// <summary>
		/// The mlfb digit
		/// </summary>
		public string MlfbDigit { get; set; }

		/// <summary>
		/// An option, e.g. AC 120/230 V
		/// </summary>
		public string Option { get; set; }

		/// <summary>
		/// The price
		/// </summary>
		public string Price { get; set; }

        /// <summary>
        /// The price with discount
        /// </summary>
        public string PriceWithDiscount { get; set; }

    }
}
