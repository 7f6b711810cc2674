using System.Collections.Generic;

namespace Cyravex.Talnedor.Product.IpcConfigurator.ConfiguratorPresenter.Printing.ValueObjects
{
	/// <summary>
	/// One configuration group in the print. Prices are kept as already formatted text, not as
	/// numbers.
	/// </summary>
	internal class IpcGroupObject
	{
		/// <summary>
		/// The group header
		/// </summary>
		public string Header { get; set; }

		/// <summary>
		/// The options of the group
		/// </summary>
		public IList<IpcOptionObject> IpcOptions { get; set; }

		/// <summary>
		/// The mlfb position text
		/// </summary>
		public string MlfbPositionsText { get; set; }

		/// <summary>
		/// The price
		/// </summary>
		public string Price { get; set; }

        /// <summary>
        /// The price with discount
        /// </summary>
        public string PriceWithDiscount { get; set; }

        /// <summary>
        /// The selected option
        /// </summary>
        public string SelectedOption { get; set; }

    }
}
