using System.Collections.Generic;
using Cyravex.XGraph;

namespace Cyravex.Talnedor.Product.IpcConfigurator.ConfiguratorPresenter.ValueObjects
{
	/// <summary>
	/// Class to store Informations for Pdf creation and print.
	/// </summary>
	internal class IpcConfiguratorPrintMetaInfo
	{
		/// <summary>
		/// The index lists are replaced with new empty lists by ExportIpcHelperBase.GetPrintObject
		/// before each print object is built, so earlier values never carry over.
		/// </summary>
		public IList<int> CollapsedOptionText { get; set; }
		public IXGraph IpcTypeStructure { get; set; }
		public IList<int> MlfbPositionRows { get; set; }
		public List<int> OpenOptionList { get; set; }

		/// <summary>
		/// Row indexes of option headers in the printed table.
		/// </summary>
		public IList<int> OptionHeaderList { get; set; }

		/// <summary>
		/// For XamlPrint "Print With Prices" Parameter.
		/// </summary>
		public bool PrintWithPrices { get; set; }

		/// <summary>
		/// For XamlPrint "Print With Discount" Parameter.
		/// </summary>
		public bool PrintWithDiscount { get; set; }

		/// <summary>
		/// For XamlPrint "Ipc Price" true if a User have edit the price of the ipc.
		/// </summary>
		public bool IsUserEditIpcPrice { get; set; }

		/// <summary>
		/// For XamlPrint "Print With Single Price" Parameter.
		/// </summary>
		public bool PrintWithSinglePrices { get; set; }

		/// <summary>
		/// For write one horizontal line under one group.
		/// </summary>
		public IList<int> RowsWithPrintedLine { get; set; }
	}
}
