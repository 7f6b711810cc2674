/*
 * Builds order exports in three forms: commercial-portal cart files and streams, CSV files and
 * streams, and a dictionary of mlfb to quantity. The cart and dictionary paths first merge items
 * through the order items service using the multiplier and optimized flags, then sort them by
 * mlfb. The cart paths then branch on the catalog mode "CA01". The CSV paths build a DataTable
 * through CreateOrderAsDataTable and hand it to CsvOrderExport. Column headers are added first as
 * text keys and localized afterwards. Each group then appends rows whose cells must follow the
 * same column order as those headers.
 */
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using Cyravex.Base.Locale;
using Cyravex.Base.SelectionTool.Globalization;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using static Cyravex.Business.SelectionTool.Model.ArticleProperties.Values;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.IO;
using Cyravex.Logging;
using Cyravex.Text;
using ITextAppComponent = Cyravex.Base.Text.ITextAppComponent;

namespace Cyravex.Base.Prism.SelectionTool.Export
{
	/// <summary>Export service for the order.</summary>
	public class OrderExportService : IOrderExportService
	{
		private readonly ICommercialService _commercialService;
		private readonly ICsvService _csvService;
		private readonly IOrderItemsService _orderItemsService;
		/// <summary>
		/// Supplies localized header texts, unit names and the third-party label.
		/// _localeAppComponent only supplies the culture used for article descriptions.
		/// </summary>
		private readonly ITextAppComponent _textAppComponent;
		private readonly IProductService _productService;
		private readonly ILocaleAppComponent _localeAppComponent;

		/// <summary>OrderExportService</summary>
		/// <param name="commercialService">ICommercialService</param>
		/// <param name="orderItemsService">IOrderItemsService</param>
		/// <param name="csvService">ICsvService</param>
		/// <param name="textAppComponent">Interface of Text.</param>
		/// <param name="productService">IProductService</param>
		/// <param name="localeAppComponent">ILocaleAppComponent</param>
		public OrderExportService(ICommercialService commercialService, IOrderItemsService orderItemsService, ICsvService csvService,
			ITextAppComponent textAppComponent, IProductService productService, ILocaleAppComponent localeAppComponent)
		{
			_commercialService = commercialService;
			_orderItemsService = orderItemsService;
			_csvService = csvService;
			_textAppComponent = textAppComponent;
			_productService = productService;
			_localeAppComponent = localeAppComponent;
		}

		/// <summary>
		/// The column order here must match the cell order that AddGroupingToTable builds. An
		/// unsummarized table gets 10 base columns and a summarized one gets 7. Members get 2 price
		/// columns, and foreign products add 1 more column. For example, an unsummarized member
		/// order with a foreign item has 13 columns.
		/// </summary>
		private static void AddColumnHeadersToTable(DataTable dataTable, ITextAppComponent localeText, bool isMember, bool isSummarized, bool hasForeignProducts)
		{
			if (!isSummarized)
			{
				// This leading blank-named column holds the group caption in group rows and an
				// empty string in item rows, so it exists only when groups are shown.
				dataTable.Columns.Add(" ", typeof(string));
			}

			dataTable.Columns.Add("CA.EC.1", typeof(string));
			dataTable.Columns.Add("CA.EC.2", typeof(string));

			if (!isSummarized)
			{
				dataTable.Columns.Add("CA.EC.3", typeof(string));
				dataTable.Columns.Add("CA.EC.4", typeof(string));
			}

			dataTable.Columns.Add("CA.EC.6", typeof(string));
			dataTable.Columns.Add("CA.AL.Pieces", typeof(string));
			dataTable.Columns.Add("CA.AL.ExportQuantity", typeof(string));
			dataTable.Columns.Add("CA.AL.OrderUnits", typeof(string));
			dataTable.Columns.Add("CA.AL.OrderQuantity", typeof(string));

			if (isMember)
			{
				dataTable.Columns.Add("CA.EC.7", typeof(string));
				dataTable.Columns.Add("CA.EC.8", typeof(string));
			}

			if (hasForeignProducts)
			{
				dataTable.Columns.Add("CA.EC.10", typeof(string));
			}

			// Localization runs only after every column exists, so the text keys serve as unique
			// placeholder names until then.
			GetDataTableColumnNames(localeText, dataTable);
		}

		private void AddGroupingToTable(DataTable dataTable, KeyValuePair<string, List<OrderItem>> orderItemGroup, ITextAppComponent localeText, bool isSummarized, bool hasForeignProducts, bool isMember, CultureInfo currentCulture, IProductService productService)
		{
			if (!isSummarized)
			{
				// Group keys use "###;###" as a line separator. Rows.Add with a single value fills
				// only the first column, so the caption lands in the blank column, for example
				// "Group A (3)" for three items.
				string groupName = orderItemGroup.Key.Replace("###;###", "\n");
				dataTable.Rows.Add($"{groupName} ({orderItemGroup.Value.Count})");
			}

			foreach (OrderItem singleOrderItem in orderItemGroup.Value)
			{
				List<string> orderColumns;

				if (isSummarized)
				{
					// The summarized cells always use the raw counts and never read
					// OptimizedDatas, unlike the unsummarized branch below.
					orderColumns =
					[
						GetArticleDescription(productService, singleOrderItem, currentCulture), singleOrderItem.ArticleMlfb, singleOrderItem.ArticleCount.ToString(CultureInfo.InvariantCulture),
						singleOrderItem.AllArticleCount.ToString(CultureInfo.InvariantCulture), singleOrderItem.ExportQuantity.ToString(CultureInfo.InvariantCulture),
						OrderQuantityHelper.GetLocalizedQuantityUnit(singleOrderItem.ArticleMlfb, singleOrderItem.ExportQuantity == 1, productService, localeText),
						OrderQuantityHelper.GetOrderQuantity(singleOrderItem, productService)
					];
				}
				else
				{
					// The first cell is empty to sit under the group caption column. Device and
					// project names become null cells when those references are missing. The count
					// and quantity cells switch to the optimized values through the Get helpers.
					orderColumns =
					[
						string.Empty, GetArticleDescription(productService, singleOrderItem, currentCulture), singleOrderItem.ArticleMlfb, singleOrderItem.Device?.Name, singleOrderItem.Project?.Name, GetConfiguredCount(singleOrderItem), GetArticleCount(singleOrderItem),
						GetExportQuantity(singleOrderItem),
						OrderQuantityHelper.GetLocalizedQuantityUnit(singleOrderItem.ArticleMlfb, singleOrderItem.ExportQuantity == 1, productService, localeText),
						GetOrderQuantity(singleOrderItem, productService)
					];
				}

				if (isMember)
				{
					// Single price comes before sum price, matching the header order of CA.EC.7
					// and CA.EC.8.
					orderColumns.Add(CurrencyHelper.GetDisplayedPrize(singleOrderItem.Currency, singleOrderItem.SinglePrice));
					orderColumns.Add(CurrencyHelper.GetDisplayedPrize(singleOrderItem.Currency, singleOrderItem.SumPrize));
				}

				if (hasForeignProducts)
				{
					// Non-foreign rows get a single space, so the column stays filled for every
					// row once any foreign product exists.
					string isForeignProduct = singleOrderItem.IsForeignProduct ? localeText.GetText("CA.ThirdPartyVendor") : " ";
					orderColumns.Add(isForeignProduct);
				}

				DataRow row = dataTable.NewRow();
				// The array length equals the column count chosen in AddColumnHeadersToTable.
				// Assigning more values than there are columns makes ItemArray throw.
				row.ItemArray = orderColumns.ToArray();
				dataTable.Rows.Add(row);
			}
		}

		private string CreateCartContents(string catalogMode, IEnumerable<OrderItem> orderItemsList)
		{
			// Only the exact mode "CA01" selects the CA01 format. Any other mode, including null,
			// produces the mall format.
			return catalogMode == "CA01"
				? _orderItemsService.CreateOrderAsCommercialCa01(orderItemsList)
				: _orderItemsService.CreateOrderAsCommercialMall(orderItemsList);
		}

		/// <summary>
		/// OptimizedDatas is read as a tuple: Item1 is the configured count, Item2 the article
		/// count, Item3 the export quantity and Item4 the order quantity. These are used when
		/// IsOptimized is set; otherwise the plain counts are formatted with the invariant culture.
		/// </summary>
		private string GetArticleCount(OrderItem singleOrderItem)
		{
			return singleOrderItem.IsOptimized
				? singleOrderItem.OptimizedDatas.Item2.ToString()
				: singleOrderItem.AllArticleCount.ToString(CultureInfo.InvariantCulture);
		}

		private static string GetArticleDescription(IProductService productService, OrderItem singleOrderItem, CultureInfo currentCulture)
		{
			System.ArgumentNullException.ThrowIfNull(productService, nameof(productService));
			System.ArgumentNullException.ThrowIfNull(singleOrderItem, nameof(singleOrderItem));
			System.ArgumentNullException.ThrowIfNull(currentCulture, nameof(currentCulture));

			// An empty text returns early, so neither the foreign product URL nor the EC rows are
			// appended in that case.
			string articleDescription = productService.GetArticleText(singleOrderItem.ArticleMlfb, currentCulture, singleOrderItem.Device?.DeviceTypeId);
			if (string.IsNullOrEmpty(articleDescription))
			{
				return string.Empty;
			}
			string replacedArticleDescription = articleDescription.Replace("###;###", "\n");
			if (singleOrderItem.IsForeignProduct)
			{
				// For foreign products the "ForeignProductUrl" property is appended after a comma.
				replacedArticleDescription += "," + productService.GetArticlePropertyValue(singleOrderItem.ArticleMlfb, "ForeignProductUrl").AsString();
			}
			// This line expects the order item to hold at least one article and reads the EC rows
			// only from the first one.
			string ecRows = singleOrderItem.Articles[0].GetEcRowsAsRawText(Environment.NewLine);
			if (!string.IsNullOrEmpty(ecRows))
			{
				replacedArticleDescription += Environment.NewLine + ecRows;
			}
			return replacedArticleDescription;
		}

		private string GetConfiguredCount(OrderItem singleOrderItem)
		{
			return singleOrderItem.IsOptimized
				? singleOrderItem.OptimizedDatas.Item1.ToString()
				: singleOrderItem.ArticleCount.ToString(CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Replaces each key column name with its localized text. DataTable column names must be
		/// unique, so a colliding text gets trailing spaces until it is free. For example, if two
		/// keys both translate to "Price", the second becomes "Price ". Because the lookup also
		/// finds the column itself, a text equal to its own current name also gains a space.
		/// </summary>
		private static void GetDataTableColumnNames(ITextAppComponent localeText, DataTable dataTable)
		{
			foreach (DataColumn column in dataTable.Columns)
			{
				string columnName = localeText.GetText(column.ColumnName);
				while (dataTable.Columns[columnName] != null)
				{
					columnName += " ";
				}

				column.ColumnName = columnName;
			}
		}

		private string GetExportQuantity(OrderItem singleOrderItem)
		{
			return singleOrderItem.IsOptimized
				? singleOrderItem.OptimizedDatas.Item3.ToString()
				: singleOrderItem.ExportQuantity.ToString(CultureInfo.InvariantCulture);
		}

		private string GetOrderQuantity(OrderItem singleOrderItem, IProductService productService)
		{
			return singleOrderItem.IsOptimized
				? singleOrderItem.OptimizedDatas.Item4.ToString()
				: OrderQuantityHelper.GetOrderQuantity(singleOrderItem, productService);
		}

		private static bool IsWritable(string cartDirectory)
		{
			return DirectoryHelper.HasWritePermission(cartDirectory);
		}

		private static bool ShouldOpenCartFile(string catalogMode)
		{
			return catalogMode != "CA01";
		}

		/// <summary>
		/// Directory.CreateDirectory does nothing for an existing folder, so this returns true
		/// there. Any exception, such as a denied access, is turned into false.
		/// </summary>
		private static bool TryCreateDirectory(string cartDirectory)
		{
			try
			{
				Directory.CreateDirectory(cartDirectory);
			}
			catch (Exception)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Path.GetDirectoryName returns null for a root or null path, which is reported as an
		/// invalid path. An existing folder must pass the write permission check. A missing folder
		/// must be creatable, or the same permission message is thrown.
		/// </summary>
		private static void ValidateCartDirectory(string cartFilePath)
		{
			string? cartDirectory = Path.GetDirectoryName(cartFilePath);

			if (cartDirectory == null)
			{
				throw new Exception($"The cart content could not be transferred. The cart file path '{cartFilePath}' is invalid.");
			}

			string errorMessage = $"The cart content could not be transferred. The destination folder '{cartDirectory}' may not have the necessary write permissions.";

			if (Directory.Exists(cartDirectory) && !IsWritable(cartDirectory))
			{
				throw new Exception(errorMessage);
			}

			if (!TryCreateDirectory(cartDirectory))
			{
				throw new Exception(errorMessage);
			}
		}

		/// <summary>Creates order in the mode of the commercial portal</summary>
		/// <param name="orderItems">Articles of the order with quantity</param>
		/// <param name="multiplier">Parameter to imitate that several devices are ordered.</param>
		/// <param name="optimized">Optimization optimizes the amount of wire (e.g. 100m, 305m) is exported for the order.</param>
		public void CreateOrderAsCommercialMall(IEnumerable<OrderItem> orderItems, int multiplier = 1, bool optimized = true)
		{
			// The items are merged with the multiplier and optimization applied before sorting, so
			// the cart content and the quantities below come from the same merged list.
			List<OrderItem> integratedOrderItems = _orderItemsService.IntegrateOrderItems(orderItems.ToList(), multiplier, optimized);
			List<OrderItem> orderItemsList = _orderItemsService.SortOrderItemsByMlfbReversed(integratedOrderItems).ToList();
			try
			{
				string cartFilePath = _commercialService.GetCartFilePath();
				string catalogMode = _commercialService.GetCatalogMode();
				// The cart file is opened afterwards only outside CA01 mode, while directory
				// validation runs only inside it.
				bool openCartFile = ShouldOpenCartFile(catalogMode);

				if (catalogMode == "CA01")
				{
					ValidateCartDirectory(cartFilePath);
				}

				string cartContent = CreateCartContents(catalogMode, orderItemsList);
				// WriteAllText overwrites any earlier cart file at that path.
				File.WriteAllText(cartFilePath, cartContent);

				// Items sharing an mlfb are merged by summing ExportQuantity. For example, two
				// items with quantities 2 and 3 become one entry of 5.
				Dictionary<string, int> orderItemDictionary = orderItemsList.GroupBy(orderItem => orderItem.ArticleMlfb)
					.ToDictionary(groupedItem => groupedItem.Key, groupedItem => groupedItem.Sum(item => item.ExportQuantity));

				_commercialService.AddToCartOffline(cartFilePath, orderItemDictionary, openCartFile);
			}
			catch (Exception exception)
			{
				// Any failure, including directory validation, is logged and passed on to the
				// caller.
				GLog.Error(this, exception);
				throw;
			}
		}

		/// <summary>Creates order in the mode of the commercial portal</summary>
		/// <param name="orderItems">Articles of the order with quantity</param>
		/// <param name="multiplier">Parameter to imitate that several devices are ordered.</param>
		/// <param name="optimized">Optimization optimizes the amount of wire (e.g. 100m, 305m) is exported for the order.</param>
		/// <returns>Stream with commercial mall export.</returns>
		public Stream? CreateOrderAsCommercialMallStream(IEnumerable<OrderItem> orderItems, int multiplier = 1, bool optimized = true)
		{
			List<OrderItem> integratedOrderItems = _orderItemsService.IntegrateOrderItems(orderItems.ToList(), multiplier, optimized);
			List<OrderItem> orderItemsList = _orderItemsService.SortOrderItemsByMlfbReversed(integratedOrderItems).ToList();
			try
			{
				// CA01 mode has no stream form and yields null. An empty export text and any
				// exception also yield null, and the exception is logged rather than rethrown.
				if (_commercialService.GetCatalogMode() == "CA01")
				{
					return null;
				}

				string exportContent = _orderItemsService.CreateOrderAsCommercialMall(orderItemsList);

				return string.IsNullOrEmpty(exportContent) ? null : exportContent.ToStream();
			}
			catch (Exception exception)
			{
				GLog.Error(this, exception);
				return null;
			}
		}

		/// <summary>
		/// Creates the Csv file.
		/// </summary>
		/// <param name="orderItems">List of key value pairs with grouping and the items</param>
		/// <param name="fileName">Path and name of the resulting file.</param>
		/// <param name="grouping">User choice decide if order group by</param>
		/// <param name="openFile">Optional parameter if the file should be opened after creation.</param>
		public void CreateOrderAsCsvFile(List<KeyValuePair<string, List<OrderItem>>> orderItems, string fileName, string grouping, bool openFile = true)
		{
			DataTable dataTable = CreateOrderAsDataTable(orderItems, grouping);
			CsvOrderExport.CreateCvsFile(_csvService, dataTable, fileName, openFile);
		}

		/// <summary>
		/// Creates the Csv file.
		/// </summary>
		/// <param name="orderItems">List of key value pairs with grouping and the items</param>
		/// <param name="grouping">User choice decide if order group by</param>
		/// <returns>Stream with csv export</returns>
		public Stream CreateOrderAsCsvStream(List<KeyValuePair<string, List<OrderItem>>> orderItems, string grouping)
		{
			DataTable dataTable = CreateOrderAsDataTable(orderItems, grouping);
			return CsvOrderExport.CreateCvsStream(_csvService, dataTable);
		}

		/// <summary>
		/// turn the orderItems into a dataTable
		/// </summary>
		/// <param name="orderItems">List of key value pairs with grouping and the items</param>
		/// <param name="grouping">User choice decide if order group by</param>
		/// <returns>DataTable with order items</returns>
		public DataTable CreateOrderAsDataTable(List<KeyValuePair<string, List<OrderItem>>> orderItems, string grouping)
		{
			DataTable dataTable = new();
			CultureInfo currentCulture = _localeAppComponent.CurrentCulture;
			bool isMember = _commercialService.IsMember();
			// Only the exact value "SummarizedGrouping" drops the group captions and the device
			// and project columns.
			bool isSummarized = grouping == "SummarizedGrouping";
			// The foreign column is added for the whole table as soon as any item in any group is
			// foreign.
			bool hasForeignProducts = orderItems.SelectMany(kvp => kvp.Value).Any(oi => oi.IsForeignProduct);
			AddColumnHeadersToTable(dataTable, _textAppComponent, isMember, isSummarized, hasForeignProducts);
			foreach (KeyValuePair<string, List<OrderItem>> orderItemGroup in orderItems)
			{
				AddGroupingToTable(dataTable, orderItemGroup, _textAppComponent, isSummarized, hasForeignProducts, isMember, currentCulture, _productService);
			}

			return dataTable;
		}

		/// <summary>Creates dictionary with manufacturing number and quantity as items.</summary>
		/// <param name="orderItems">List of order items</param>
		/// <param name="multiplier">Parameter to imitate that several devices are ordered.</param>
		/// <param name="optimized">Optimization optimizes the amount of wire (e.g. 100m, 305m) is exported for the order.</param>
		public Dictionary<string, int> CreateOrderDictionary(IEnumerable<OrderItem> orderItems, int multiplier = 1, bool optimized = true)
		{
			List<OrderItem> integratedOrderItems = _orderItemsService.IntegrateOrderItems(orderItems.ToList(), multiplier, optimized);
			List<OrderItem> sortedOrderItems = _orderItemsService.SortOrderItemsByMlfb(integratedOrderItems).ToList();
			// This relies on the integrated list holding one item per mlfb, because ToDictionary
			// throws ArgumentException on a repeated key.
			return sortedOrderItems.ToDictionary(key => key.ArticleMlfb, value => value.ExportQuantity);
		}
	}
}
