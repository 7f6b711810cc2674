using System.Collections.Generic;

namespace Cyravex.Talnedor.Product.IpcConfigurator.ConfiguratorPresenter.Printing.ValueObjects
{
	/// <summary>
	/// Table part of a print: the column header texts and the groups that fill the rows.
	/// </summary>
	internal class IpcConfigurationPrintObject
	{
		/// <summary>
		/// Containing the ipc configuration groups
		/// </summary>
		public IList<IpcGroupObject> Groups { get; set; }

		/// <summary>
		/// Text for Group Header in datagrid
		/// </summary>
		public string GroupText { get; set; }

		/// <summary>
		/// Text for Group Option in datagrid
		/// </summary>
		public string OptionText { get; set; }

		/// <summary>
		/// Text for Price in datagrid
		/// </summary>
		public string PriceText { get; set; }

        /// <summary>
        /// Text for Price with discount in datagrid
        /// </summary>
        public string PriceWithDiscountText { get; set; }
    }
}
