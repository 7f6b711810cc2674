/*
 * Builds the two export forms of an IPC configuration: an IpcPrintObject for PDF output and a
 * DataTable for copying. GetPrintObject gives the print meta info five new, empty row-index lists
 * and then has ExportIpcHelperPdf write the header and then the content into the same print object
 * and meta info. GetExportContent sizes the table's columns from the price printing state before
 * ExportIpcHelperCopy writes the header and content rows. The nested structs hold text keys that
 * subclasses can use.
 */
using System.Collections.Generic;
using System.Data;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.Ipc;
using Cyravex.Business.ProductDefinition.Model.Prices;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Talnedor.Product.IpcConfigurator.ConfiguratorPresenter.Printing.ValueObjects;
using Cyravex.Talnedor.Product.IpcConfigurator.ConfiguratorPresenter.ValueObjects;
using Cyravex.Talnedor.Product.IpcConfigurator.ConfiguratorPresenter.ViewModels;
using Cyravex.XGraph;

namespace Cyravex.Talnedor.Product.IpcConfigurator.ConfiguratorPresenter.Core
{
	internal class ExportIpcHelperBase
	{
		#region Public Properties & Methods

		public static IpcPrintObject GetPrintObject(MasterViewModel master, IEnumerable<IpcOptionViewModel> ipcOptions, IpcConfiguratorMetaInfos ipcMetaInfos, IpcConfiguratorPrintMetaInfo ipcConfiguratorPrintMetaInfo)
		{
			var printObject = new IpcPrintObject();
			// The lists are replaced, not cleared, so the PDF helpers called next start from empty
			// lists on every call. The meta info must not be null here, although GetPrintWithPrice
			// accepts null.
			ipcConfiguratorPrintMetaInfo.CollapsedOptionText = new List<int>();
			ipcConfiguratorPrintMetaInfo.RowsWithPrintedLine = new List<int>();
			ipcConfiguratorPrintMetaInfo.OptionHeaderList = new List<int>();
			ipcConfiguratorPrintMetaInfo.OpenOptionList = new List<int>();
			ipcConfiguratorPrintMetaInfo.MlfbPositionRows = new List<int>();
			// Header and content are both written into the same printObject and meta info, with
			// the header first.
			ExportIpcHelperPdf.DefineIpcPdfHeaderContent(printObject, master, ipcMetaInfos, ipcConfiguratorPrintMetaInfo);
			ExportIpcHelperPdf.DefineIpcPdfContent(printObject, ipcOptions, master, ipcMetaInfos, ipcConfiguratorPrintMetaInfo);

			return printObject;
		}

		public static DataTable GetExportContent(MasterViewModel master, IEnumerable<IpcOptionViewModel> ipcOptions, IpcConfiguratorMetaInfos ipcMetaInfos, PriceGroup ipcPriceGroup, IpcConfiguratorPrintMetaInfo ipcConfiguratorPrintMetaInfo)
		{
			var dataTable = new DataTable();
			// WithoutPrice gives 4 columns, while WithoutSinglePrice and WithPrice give 6. A null
			// meta info counts as WithPrice, so it also gives 6.
			var columnsCount = GetPrintWithPrice(ipcConfiguratorPrintMetaInfo) == IpcPricePrintingStates.WithoutPrice ? 4 : 6;
			for (int i = 0; i < columnsCount; i++)
			{
				// The columns have no names, so DataTable names them Column1, Column2 and so on.
				dataTable.Columns.Add(new DataColumn());
			}
			ExportIpcHelperCopy.DefineIpcHeaderContent(dataTable, master, ipcMetaInfos);
			// Only the content step receives the price group; the header step gets no price data.
			ExportIpcHelperCopy.DefineIpcContent(dataTable, ipcOptions, master, ipcMetaInfos, ipcPriceGroup);
			return dataTable;
		}

		#endregion

		#region Protected Structs

		/// <summary>
		/// Text keys for the IPC name, Mlfb, price group and the edited, original, discounted and
		/// base IPC price labels.
		/// </summary>
		protected struct IpcBaseInfos
		{
			public const string Name = "Export.Ipc.Name";
			public const string Mlfb = "Export.Ipc.Mlfb";
			public const string PriceGroup = "IpcConfigurator.PriceGroup";
			public const string IpcPriceEdit = "IpcConfigurator.IpcPrice.Edit";
			public const string IpcPriceOriginal = "IpcConfigurator.IpcPrice.Original";
			public const string IpcPriceOriginalWithDiscount = "IpcConfigurator.IpcPrice.OriginalWithDiscount";
			public const string IpcPriceBase = "IpcConfigurator.IpcPrice.Base";
		}

		/// <summary>
		/// Text keys for the column headers of the option rows: option name, price delta with and
		/// without discount, IPC group and Mlfb position.
		/// </summary>
		protected struct IpcOptionHeaders
		{
			public const string OptionNameHeader = "Export.Header.OptionName";
			public const string PriceDeltaWithDiscount = "Export.Header.PriceDeltaWithDiscount";
			public const string PriceDelta = "Export.Header.PriceDelta";
			public const string IpcGroup = "Export.Header.IpcGroup";
			public const string MlfbPosition = "Export.Header.MlfbPosition";
		}

		#endregion

		#region Private Members

		/// <summary>
		/// Without print info this counts as printing single prices. Prices off gives WithoutPrice;
		/// prices on with single prices off gives WithoutSinglePrice; otherwise WithPrice.
		/// </summary>
		public static IpcPricePrintingStates GetPrintWithPrice(IpcConfiguratorPrintMetaInfo ipcConfiguratorPrintMetaInfo)
		{
            // Returning early keeps the property reads below from dereferencing null.
            if (ipcConfiguratorPrintMetaInfo == null)
            {
                return IpcPricePrintingStates.WithPrice;
            }

			if (ipcConfiguratorPrintMetaInfo.PrintWithPrices == false)
			{
				return IpcPricePrintingStates.WithoutPrice;
			}
			// At this point PrintWithPrices is true, so the result depends only on
			// PrintWithSinglePrices.
			return ipcConfiguratorPrintMetaInfo.PrintWithPrices && ipcConfiguratorPrintMetaInfo.PrintWithSinglePrices == false ? IpcPricePrintingStates.WithoutSinglePrice : IpcPricePrintingStates.WithPrice;
		}

		#endregion
	}
}
