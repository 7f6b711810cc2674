/*
 * Turns the model's order list into external outputs: CSV and Excel tables, an online mall cart or
 * a CA01 cart file, a CAx HTML page, a specification-text web page, a slot-list workbook,
 * drive-train XML files and mail attachments. StartExport picks one of these from a format string
 * and records a statistics event only when the chosen path finishes without throwing. Table
 * exports follow one path. Items are fetched from the model, drive trains are priced and
 * registered or removed, package quantities are optimized according to _model.Grouping, and a
 * DataTable is built whose column order must match the value order written by the row fillers.
 * RegisterDriveTrains and GetDirectOrderItems change the OrderListItem objects and lists passed to
 * them, so callers see those changes afterwards.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Views.Dialog;
using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Model;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using Cyravex.Base.Globalization;
using Cyravex.Base.Text;
using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Helpers;
using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Model.Interface;
using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Model.SpecificationTexts;
using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.ViewModels.Dialog;
using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.ViewModels.Miscellaneous;
using Cyravex.Base.Prism.SelectionTool.BaseModules.SlotList;
using Cyravex.Base.Prism.SelectionTool.BaseModules.SlotList.Exporters;
using Cyravex.Base.Prism.SelectionTool.BaseModules.SlotList.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.Commands.Applications;
using Cyravex.Base.Prism.SelectionTool.Plugin.Popups;
using Cyravex.Base.Prism.SelectionTool.Plugin.Tasks;
using Cyravex.Business;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.IO;
using Cyravex.IO.Excel;
using Cyravex.IO.Excel.Styles;
using Cyravex.Logging;
using Cyravex.MailInfo;
using Cyravex.ServiceLocation;
using Cyravex.Windows.ApplicationTermination;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Windows.Prism.Popup.Controls;
using Cyravex.Business.Services;
using Cyravex.Collections;
using Cyravex.TstCloud.Business.DriveTrain;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Manager
{
    public class OrderListExportManager
    {
        private readonly ICsvService _csvService;
        private readonly ISolutionGraph _graph;
        /// <summary>
        /// Built in the constructor over the same model and graph, so its package optimizations
        /// work on the same order items this class exports.
        /// </summary>
        private readonly OrderOptimizationManager _optimizationManager;
        private readonly IPendingOperationsService _pendingOperationsService;

        /// <summary>
        /// Supplies every service and setting used here, such as commercial, product, drive-train,
        /// popup, dialog and statistics services, locale text, grouping and price mode.
        /// </summary>
        private readonly OrderListModernModel _model;
        /// <summary>
        /// Endpoint that receives the specification-text POST in GetSpecificationTextUrl.
        /// </summary>
        private const string SpecificationTextUrl = "https://ausschreibungstexte.siemens.com/tiplv/api/v1/importcart";

        // Excel styles
        private const string NameColumnStyleName = "nameColumn";
        /// <summary>
        /// Style names act as keys that link the column and cell associations built in
        /// CreateOrderAsDataTable to the style definitions created in ExportExcelAs.
        /// </summary>
        private const string MlfbShortColumnStyleName = "mlfbShortColumn";
        private const string MlfbLargeColumnStyleName = "mlfbLargeColumn";
        private const string CommentColumnStyleName = "commentColumn";
        private const string TableHeaderCellStyleName = "tableHeader";
        private const string GroupHeaderCellStyleName = "groupHeader";
        private const string NameCellStyleName = "nameCell";
        private const string MlfbCellStyleName = "mlfbCell";

        /// <summary>
        /// Resolves the pending-operations and CSV services from the service locator, so the
        /// container must be set up before this constructor runs.
        /// </summary>
        public OrderListExportManager(OrderListModernModel model, ISolutionGraph graph) : this(model, graph, ServiceLocator.Current.GetInstance<IPendingOperationsService>(), ServiceLocator.Current.GetInstance<ICsvService>())
        {
        }

        public OrderListExportManager(OrderListModernModel model, ISolutionGraph graph, IPendingOperationsService pendingOperationsService, ICsvService csvService)
        {
            _model = model;
            _graph = graph;
            _pendingOperationsService = pendingOperationsService;
            _optimizationManager = new OrderOptimizationManager(model, _graph);
            _csvService = csvService;
        }

        /// <summary>
        /// Puts exportItemLevel level columns before the shared columns, named from the localized
        /// level text plus a zero-based index. For example, a depth of 2 gives "&lt;Level&gt; 0"
        /// and "&lt;Level&gt; 1". FillDataTableRow writes one value per level column in the same
        /// order.
        /// </summary>
        private void AddDataTableColumns(ITextAppComponent textAppComponent, DataTable dataTable, int exportItemLevel, bool isMember, bool hasForeignProducts)
        {
            string levelText = textAppComponent.GetText("OrderListExport.CSV.Level");

            for (int index = 0; index < exportItemLevel; index++)
            {
                string levelTextWithIndex = $"{levelText} {index}";
                dataTable.Columns.Add(levelTextWithIndex);

            }

            AddDataTableColumnsInternal(textAppComponent, dataTable, isMember, hasForeignProducts);
        }

        /// <summary>
        /// Puts an int Position column first. Its values come from FillDataTableRowHierarchical.
        /// Group rows leave it empty.
        /// </summary>
        private void AddDataTableColumnsHierarchical(ITextAppComponent textAppComponent, DataTable dataTable, List<CellStyleAssociation> cellStyles, bool isMember, bool hasForeignProducts)
        {
            dataTable.Columns.Add(textAppComponent.GetText("OrderListExport.Excel.Position"), typeof(int));
            AddDataTableColumnsInternal(textAppComponent, dataTable, isMember, hasForeignProducts);

            // Header cells are styled at row 0. Data and group rows are later styled at Rows.Count
            // taken after the add, so the first table row is at 1, just below the header.
            for (int i = 0; i < dataTable.Columns.Count; i++)
            {
                cellStyles.Add(new CellStyleAssociation(i, 0, TableHeaderCellStyleName));
            }
        }

        /// <summary>
        /// The column order here must match the value order in FillRowContentFields: name, article
        /// number, pieces, order unit and export quantity. Members then get a price, a total and a
        /// currency, and the comment column comes last when any product is foreign. Values are
        /// placed by position through ItemArray, so both lists must be changed together.
        /// </summary>
        private void AddDataTableColumnsInternal(ITextAppComponent textAppComponent, DataTable dataTable, bool isMember, bool hasForeignProducts)
        {
            dataTable.Columns.Add(textAppComponent.GetText("CA.EC.1"));
            dataTable.Columns.Add(textAppComponent.GetText("CA.EC.2"));
            dataTable.Columns.Add(textAppComponent.GetText("CA.AL.Pieces"), typeof(int));
            dataTable.Columns.Add(textAppComponent.GetText("CA.AL.OrderUnits"));
            dataTable.Columns.Add(textAppComponent.GetText("CA.AL.ExportQuantity"), typeof(int));

            if (isMember)
            {
                // A null price mode gets the list-price heading. FillRowContentFields shows drive
                // trains as "price on request" only when the mode is exactly List.
                if (_model.PriceMode is null or PriceMode.List)
                    dataTable.Columns.Add(textAppComponent.GetText("OrderList.ListHeaders.ListPrice"), typeof(object));
                else
                    dataTable.Columns.Add(textAppComponent.GetText("OrderList.ListHeaders.CustomerPrice"), typeof(object));

                dataTable.Columns.Add(textAppComponent.GetText("CA.EC.8"), typeof(object));
                dataTable.Columns.Add(textAppComponent.GetText("OrderListExport.CurrencyColumn"));
            }

            if (hasForeignProducts)
            {
                dataTable.Columns.Add(textAppComponent.GetText("CA.EC.10"));
            }
        }

        /// <summary>
        /// Nine fixed columns. FillEeoDataTableRow writes nine values in this same order.
        /// </summary>
        private static void AddEeoDataTableColumns(DataTable dataTable)
        {
            //Note: Values are deduced from the expected table columns from MTMS and Commercial whitepaper
            // from MALL ("OL_Export_CCO_Csv.xpage")
            dataTable.Columns.Add("CCO_ID");
            dataTable.Columns.Add("CCO_Item_ID");
            dataTable.Columns.Add("Product_Number");
            dataTable.Columns.Add("Option");
            dataTable.Columns.Add("Serial_Number");
            dataTable.Columns.Add("Customer_Price_per_Item");
            dataTable.Columns.Add("Currency_ISO_Code");
            dataTable.Columns.Add("Quantity");
            dataTable.Columns.Add("Active");
        }

        /// <summary>
        /// Recurses through the export tree and carries the group names seen so far in
        /// structureLevels. Order items are written only when exportStructure is empty, which is
        /// the case for a leaf container or for a flat list with no tree. Leaf containers pass on
        /// only the items whose Container.Id equals their own Id.
        /// </summary>
        private void AddDataTableRows(DataTable exportTable, ICollection<OrderListItem> orderItems, ICollection<HierarchicalOrderItemViewModel> exportStructure, List<string> structureLevels, bool isLoggedIn, bool isEeo)
        {
            if (!exportStructure.Any())
            {
                // no-containers mode
                foreach (OrderListItem orderItem in orderItems)
                {
                    DataRow row = exportTable.NewRow();

                    if (isEeo)
                    {
                        FillEeoDataTableRow(row, orderItem);
                    }
                    else
                    {
                        FillDataTableRow(row, orderItem, isLoggedIn, structureLevels);
                    }

                    exportTable.Rows.Add(row);
                }
            }

            foreach (HierarchicalOrderItemViewModel exportItem in exportStructure)
            {
                // The copy keeps the parent's Capacity, because FillDataTableRow uses Capacity,
                // not Count, as the number of level columns to fill. Siblings each get their own
                // copy, so one branch's names never leak into another branch.
                List<string> exportItemLevels = new List<string>(structureLevels.Capacity);
                exportItemLevels.AddRange(structureLevels);

                exportItemLevels.Add(GetExportName(exportItem.OrderGrouping));

                if (exportItem.Children.Any())
                {
                    // Inner nodes write no rows of their own and only add their name to the path
                    // passed down.
                    AddDataTableRows(exportTable, orderItems, exportItem.Children, exportItemLevels, isLoggedIn, isEeo);
                }
                else
                {
                    List<OrderListItem> childOrderItems = orderItems.Where(item => item.Container.Id == exportItem.Id).ToList();
                    // Container-less mode is represented by a hierarchical item without children.
                    AddDataTableRows(exportTable, childOrderItems, new List<HierarchicalOrderItemViewModel>(), exportItemLevels, isLoggedIn, isEeo);
                }
            }
        }

        /// <summary>
        /// Writes a bold group row for each tree node, then recurses into children or writes the
        /// leaf container's items. position is passed by ref so numbering continues across groups.
        /// Only item rows consume a number: 10, 20, 30 and so on.
        /// </summary>
        private void AddDataTableRowsHierarchical(DataTable exportTable, List<CellStyleAssociation> cellStyles, ICollection<OrderListItem> orderItems, ICollection<HierarchicalOrderItemViewModel> exportStructure, ref int position, bool isLoggedIn)
        {
            foreach (HierarchicalOrderItemViewModel exportItem in exportStructure)
            {
                AddDataTableGroupRow(exportTable, cellStyles, exportItem);

                if (exportItem.Children.Any())
                {
                    AddDataTableRowsHierarchical(exportTable, cellStyles, orderItems, exportItem.Children, ref position, isLoggedIn);
                }
                else
                {
                    List<OrderListItem> childOrderItems = orderItems.Where(item => item.Container.Id == exportItem.Id).ToList();

                    // Column indexes are found by localized heading text, the same text
                    // AddDataTableColumnsInternal used, so both must read the same locale text.
                    int name_ColumnIndex = exportTable.Columns.IndexOf(_model.LocaleText.GetText("CA.EC.1"));
                    int mlfb_ColumnIndex = exportTable.Columns.IndexOf(_model.LocaleText.GetText("CA.EC.2"));

                    // Container-less mode is represented by a hierarchical item without children.
                    foreach (OrderListItem childItem in childOrderItems)
                    {
                        DataRow row = exportTable.NewRow();
                        FillDataTableRowHierarchical(row, childItem, ref position, isLoggedIn);

                        exportTable.Rows.Add(row);

                        // Name and article-number cells are set to wrap because
                        // FillRowContentFields may add a line break and the EC string to them.
                        cellStyles.Add(new CellStyleAssociation(name_ColumnIndex, exportTable.Rows.Count, NameCellStyleName));
                        cellStyles.Add(new CellStyleAssociation(mlfb_ColumnIndex, exportTable.Rows.Count, MlfbCellStyleName));
                    }
                }
            }
        }

        /// <summary>
        /// Writes only the group name, into column 1. In the hierarchical table that is the name
        /// column, because Position is column 0. Every other cell stays DBNull.
        /// </summary>
        private void AddDataTableGroupRow(DataTable exportTable, List<CellStyleAssociation> cellStyles, HierarchicalOrderItemViewModel exportItem)
        {
            DataRow row = exportTable.NewRow();

            string structureText = GetExportName(exportItem.OrderGrouping);

            row[1] = structureText;

            exportTable.Rows.Add(row);

            cellStyles.Add(new CellStyleAssociation(1, exportTable.Rows.Count, GroupHeaderCellStyleName));
        }

        /// <summary>
        /// DataRowCollection is only non-generic IEnumerable, so rows are cast through object. The
        /// result is lazy and reads the collection when enumerated.
        /// </summary>
        public IEnumerable<DataRow> ConvertDataRowCollectionToDataRows(DataRowCollection rowCollection)
        {
            return rowCollection.Cast<object>().Select(row => row as DataRow);
        }

        /// <summary>
        /// Uses the full, non-summarized order items and the flat table layout, so the CSV gets
        /// level columns instead of group rows.
        /// </summary>
        public async Task<Stream> CreateCsvStream()
        {
            var containerlessOrderItems = _model.GetOrderListItems().ToList();

            DataTable orderDataTable = (await CreateOrderAsDataTable(containerlessOrderItems.ToList(),false)).Item1;

            CsvWriter<DataRow> csvWriter = GetBaseCsvContainer(_csvService, orderDataTable);

            return _csvService.WriteCsvStream(csvWriter, ConvertDataRowCollectionToDataRows(orderDataTable.Rows));
        }

        /// <summary>
        /// Builds the EEO table from the model's items for the given articles and writes it with
        /// the same tab-separated column setup as the normal CSV.
        /// </summary>
        public Stream CreateEeoCsvStream(IEnumerable<Article> articles, int eeoDuration)
        {
            List<OrderListItem> containerlessOrderItems = _model.GetOrderListItemsForEeo(articles).ToList();

            DataTable orderDataTable = CreateOrderAsDataTableForEeo(containerlessOrderItems);

            CsvWriter<DataRow> csvWriter = GetBaseCsvContainer(_csvService, orderDataTable);

            return _csvService.WriteCsvStream(csvWriter, ConvertDataRowCollectionToDataRows(orderDataTable.Rows));
        }

        /// <summary>
        /// One line per item: article number, order quantity and raw EC string, separated by tabs.
        /// An item with no EC string still ends its line with a tab.
        /// </summary>
        private string CreateOrderAsCommercialCa01(IEnumerable<OrderListItem> orderItems)
        {
            var groupedOrderItems = orderItems.ToList();

            StringBuilder stringBuilder = new StringBuilder();
            foreach (OrderListItem item in groupedOrderItems)
            {
                string ecString = item.EcRawString;
                stringBuilder.AppendLine(string.Format("{0}\t{1}\t{2}", item.Mlfb, item.OrderQuantity, ecString));
            }
            return stringBuilder.ToString();
        }
        
        /// <summary>
        /// Sends only items with positive quantity that are not foreign products. In CA01 catalog
        /// mode it writes a cart file and reports "CA01" as the cart id. Otherwise it asks for a
        /// mall URL, opens it and reads the cart id back from that URL. Returns false with an empty
        /// id if no URL comes back or anything throws. A missing cart id after opening the URL is
        /// only logged, and the method still returns true.
        /// </summary>
        public bool CreateOrderAsCommercialMall(IEnumerable<OrderListItem> orderItems, out string cartId)
        {
            var groupedOrderItems = orderItems.Where(oi => oi.OrderQuantity > 0 && !oi.IsForeignProduct).ToList();
            // Lazy query sorted by article number in descending order. It is enumerated only
            // inside GetMallCartUrl.
            var mlfbOrderedItems = groupedOrderItems.OrderByDescending(x => x.Mlfb);
            
            try
            {
                if ("CA01" == _model.CommercialService.GetCatalogMode())
                {
                    // Items go in quantity-filter order, not the descending order used for the
                    // mall URL.
                    WriteCa01Order(groupedOrderItems);
                    cartId = "CA01";
                }
                else
                {
                    string url = _model.CommercialService.GetMallCartUrl(mlfbOrderedItems);

                    if (string.IsNullOrEmpty(url))
                    {
                        cartId = string.Empty;
                        GLog.Warning(this, "The order list could not be transferred to the mall.");
                        return false;
                    }
                    
                    ProcessHelper.StartProcess(url);
                    
                    cartId = _model.CommercialService.GetCartId(url);

                    if (string.IsNullOrEmpty(cartId))
                    {
                        GLog.Error(this, "Cart ID could not be determined. (source: " + url + ")");
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                GLog.Error(this, ex);

                cartId = string.Empty;
                return false;
            }
        }

        /// <summary>
        /// Returns the table plus column and cell styles. The style lists are empty in flat mode.
        /// Non-members never see drive trains, because they are removed before grouping. For
        /// members, RegisterDriveTrains may set prices or remove drive-train items from orderItems,
        /// and its bool result is not used here. Any grouping key other than the three handled
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        public async Task<(DataTable, List<ColumnStyleAssociation>, List<CellStyleAssociation>)> CreateOrderAsDataTable(List<OrderListItem> orderItems, bool isHierarchical)
        {
            bool isLoggedIn = _model.CommercialService.IsMember();

            if (isLoggedIn)
            {
                await _model.GetPricesAsync(orderItems);
                await RegisterDriveTrains(orderItems);
            }
            else
            {
                // force excluding drive trains if user is not signed in
                orderItems.RemoveAll(item => (item.FullMlfb?.IsDriveTrain ?? false) || _model.DriveTrainService.IsDriveTrainMlfb(item.Mlfb));
            }

            var rootComponents = new List<HierarchicalOrderItemViewModel>();
            switch (_model.Grouping)
            {
                case "HierachicalGrouping":
                    // only optimize items in single container and don't optimize items grouped in multiple containers
                    orderItems = orderItems.Select(_optimizationManager.OptimizePackagesInSingleOrderItem).ToList();
                    rootComponents = _model.GetTreeOfSolution().ToList();
                    RemoveEmptyExportItems(rootComponents, orderItems);
                    break;
                case "DeviceName":
                    // only optimize items in single container and don't optimize items grouped in multiple containers
                    orderItems = orderItems.Select(_optimizationManager.OptimizePackagesInSingleOrderItem).ToList();
                    rootComponents = _model.GetTreeOfDevices().ToList();
                    RemoveEmptyExportItems(rootComponents, orderItems);
                    break;
                // Optimizes across all items at once. rootComponents stays empty, so the table has
                // no level columns and the rows come out flat.
                case "SummarizedGrouping":
                    orderItems = _optimizationManager.OptimizePackagesInOrderItems(orderItems).ToList();
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(_model.Grouping), _model.Grouping, $"Unspecified grouping key (VALUE: {_model.Grouping})");
            }

            // Setting Locale to the UI culture makes the table format its values in that culture.
            DataTable exportTable = new DataTable
            {
                Locale = _model.LocaleAppComponent.CurrentCulture
            };

            var columnStyles = new List<ColumnStyleAssociation>();
            var cellStyles = new List<CellStyleAssociation>();

            if (!isHierarchical)
            {
                int maxDepth = rootComponents.GetMaxDepth(item => item.Children);
                AddDataTableColumns(_model.LocaleText, exportTable, maxDepth, isLoggedIn, orderItems.Any(x => x.IsForeignProduct));
                AddDataTableRows(exportTable, orderItems, rootComponents, new List<string>(maxDepth), isLoggedIn, false);
            }
            else
            {

                AddDataTableColumnsHierarchical(_model.LocaleText, exportTable, cellStyles, isLoggedIn, orderItems.Any(x => x.IsForeignProduct));
                // Positions start at 10 and step by 10 for each item row.
                int currentPosition = 10;
                AddDataTableRowsHierarchical(exportTable, cellStyles, orderItems, rootComponents, ref currentPosition, isLoggedIn);

                // Add hierarchical per-cell styles.
                int name_ColumnIndex = exportTable.Columns.IndexOf(_model.LocaleText.GetText("CA.EC.1"));
                columnStyles.Add(new ColumnStyleAssociation(name_ColumnIndex, NameColumnStyleName));

                int articleNumberIndex = exportTable.Columns.IndexOf(_model.LocaleText.GetText("CA.EC.2"));

                // Group rows hold text only in column 1, so their article-number cell is DBNull
                // and is filtered out by the "as string" check. A table with no article rows
                // gives a length of 0.
                int maxMlfbLength = exportTable.Rows.Cast<DataRow>()
                    .Where(row =>
                    {
                        string mlfb = row[articleNumberIndex] as string;

                        return mlfb != null && !string.IsNullOrEmpty(mlfb);
                    })
                    .Select(row =>
                    {
                        string mlfb = row[articleNumberIndex] as string;

                        return mlfb ?? string.Empty;
                    })
                    .Max(mlfb => (int?)mlfb.Length) ?? 0;

                // Article numbers up to 18 characters get the 160-wide column style. Longer ones
                // get the 300-wide style. The length includes any line break and braced EC string
                // added by FillRowContentFields, so "X" plus an EC string can cross the limit.
                columnStyles.Add(new ColumnStyleAssociation(articleNumberIndex, (maxMlfbLength <= 18) ? MlfbShortColumnStyleName : MlfbLargeColumnStyleName));

                int commentExportIndex = exportTable.Columns.IndexOf(_model.LocaleText.GetText("CA.EC.10"));

                // The comment column exists only when some item is a foreign product, so IndexOf
                // returns -1 otherwise and no style is added.
                if (commentExportIndex >= 0)
                {
                    columnStyles.Add(new ColumnStyleAssociation(commentExportIndex, CommentColumnStyleName));
                }
            }
            return (exportTable, columnStyles, cellStyles);
        }

        /// <summary>
        /// Treats the EEO list as flat: packages are optimized across all items, no tree is used
        /// and rows are written without login data.
        /// </summary>
        private DataTable CreateOrderAsDataTableForEeo(List<OrderListItem> orderItems)
        {
            var rootComponents = new List<HierarchicalOrderItemViewModel>();
            orderItems = _optimizationManager.OptimizePackagesInOrderItems(orderItems).ToList();

            DataTable exportTable = new DataTable();

            // rootComponents is empty here, so maxDepth comes from an empty tree, and that sets
            // the capacity passed to AddDataTableRows.
            var maxDepth = rootComponents.GetMaxDepth(item => item.Children);

            AddEeoDataTableColumns(exportTable);
            AddDataTableRows(exportTable, orderItems, rootComponents, new List<string>(maxDepth), false, true);

            return exportTable;
        }

        /// <summary>
        /// Builds the table for the chosen layout, names it after the solution, adds the style
        /// definitions keyed by the class's style names and writes the file through the model's
        /// Excel service. The settings are returned so callers can read the path and styles used.
        /// </summary>
        public async Task<WriteExcelSettings> ExportExcelAs(string fileName, FileType fileType, bool isHierarchical)
        {
            List<OrderListItem> order = _model.GetOrderListItems().ToList();

            var (orderDataTable, orderColumnStyles, orderCellStyles) = await CreateOrderAsDataTable(order.ToList(), isHierarchical);

            string name = _graph.GetSolution().Name;
            orderDataTable.TableName = name;

            List<AdditionalColumnStyle> additionalColumnStyles = new List<AdditionalColumnStyle>
            {
                new AdditionalColumnStyle(NameColumnStyleName)
                {
                    // Widths are passed to the Excel writer as given. Name and comment columns get
                    // the widest value, and the two article-number styles are picked in
                    // CreateOrderAsDataTable.
                    ColumnWidth = 400
                },
                new AdditionalColumnStyle(MlfbShortColumnStyleName)
                {
                    ColumnWidth = 160
                },
                new AdditionalColumnStyle(MlfbLargeColumnStyleName)
                {
                    ColumnWidth = 300
                },
                new AdditionalColumnStyle(CommentColumnStyleName)
                {
                    ColumnWidth = 400
                }
            };

            List<AdditionalCellStyle> additionalCellStyles = new List<AdditionalCellStyle>
            {
                new AdditionalCellStyle(TableHeaderCellStyleName)
                {
                    // Header and group rows are both bold, so group names stand out from item rows
                    // in the hierarchical layout.
                    FontBold = true
                },
                new AdditionalCellStyle(GroupHeaderCellStyleName)
                {
                    FontBold = true
                },
                new AdditionalCellStyle(NameCellStyleName)
                {
                    WordWrap = true
                },
                new AdditionalCellStyle(MlfbCellStyleName)
                {
                    WordWrap = true
                }
            };

            // The style associations list only indexes. The names inside them must match the
            // Additional* definitions above to take effect.
            var writeExcelSettings = new WriteExcelSettings(fileType, orderDataTable)
            {
                TargetPath = fileName,
                ColumnStyleAssociations = orderColumnStyles,
                CellStyleAssociations = orderCellStyles,
                AdditionalColumnStyles = additionalColumnStyles,
                AdditionalCellStyles = additionalCellStyles
            };

            _model.ExcelFile.Write(writeExcelSettings);

            return writeExcelSettings;
        }

        /// <summary>
        /// Returns null when drive-train handling stops the export or the mall transfer fails.
        /// Otherwise it returns the cart id, which may be empty when it could not be read from the
        /// mall URL. Callers check with IsNullOrEmpty.
        /// </summary>
        private async Task<string> ExportIndustryMall(IEnumerable<OrderListItem> orderItems)
        {
            var orderItemsToExport = orderItems.ToList();


            // Runs before any optimization, because registration may remove drive-train items from
            // orderItemsToExport.
            if (!await RegisterDriveTrains(orderItemsToExport))
            {
                return null;
            }

            // optimize all orders to 10 pack before optimizing for industry mall
            if (TenPackOptimizationHelper.CanOptimizeAsTenPack(orderItemsToExport, _model.ProductService, false))
            {
                // Ten-pack optimization runs first, then general package optimization runs on its
                // result.
                orderItemsToExport = _optimizationManager.GetOptimizedOrderItems(orderItemsToExport).ToList();
            }

            orderItems = _optimizationManager.OptimizePackagesInOrderItems(orderItemsToExport);

            var exportSuccess = CreateOrderAsCommercialMall(orderItems, out var cartId);

            // The CA01 popup appears only after a successful export in CA01 catalog mode.
            if (exportSuccess && _model.CommercialService.GetCatalogMode() == "CA01")
            {
                ShowCa01Popup();
            }

            return exportSuccess ? cartId : null;
        }

        /// <summary>
        /// Checks drive trains in list and registers them if necessary (shows error popup if any registration fails) 
        /// </summary>
        /// <param name="orderItemsToExport">Items to be exported, where unconfigurable drive train items will be removed if registration fails or user doesn't want to export without drive trains</param>
        /// <returns>True if export can continue, false if user shouldn't leave the export page</returns>
        private async Task<bool> RegisterDriveTrains(List<OrderListItem> orderItemsToExport)
        {
            // driveTrainItems is a separate list. Removing items from orderItemsToExport later
            // does not change it.
            List<OrderListItem> driveTrainItems = orderItemsToExport.Where(item => item.FullMlfb?.IsDriveTrain ?? false).ToList();
            if (driveTrainItems.Any())
            {
                // Without a mall sign-in, drive trains cannot be priced or registered, so the user
                // must either drop them or cancel. A null PopupService shows nothing, leaves the
                // selection unset and so cancels.
                if (!_model.CommercialService.IsSignedInToMall())
                {
                    DriveTrainViewModel model = new DriveTrainViewModel { IsExportWithoutDriveTrainsVisible = true };
                    _model.PopupService?.ShowModal<ExportWithDriveTrainNoticeView>(model);
                    if (model.IsExportWithoutDriveTrainSelected)
                    {
                        orderItemsToExport.RemoveAll(item => item.FullMlfb?.IsDriveTrain ?? false);
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    // The try/finally makes sure the busy popup is hidden even if fetching the
                    // commercial data throws.
                    BusyPopupWrapper busyPopup = new BusyPopupWrapper(_model.PopupService);

                    busyPopup.Show(_model.LocaleText.GetText("DriveTrainPriceNotReady.FetchingPrices"));
                    try
                    {

                    // FullMlfb is assumed non-null here because driveTrainItems was filtered on
                    // FullMlfb.IsDriveTrain.
                    List<CommercialData> commercialData = (await _model.CommercialService.GetCommercialDataAsync(driveTrainItems.Select(item => item.FullMlfb!.OrderNumber))).ToList();

                    foreach (OrderListItem driveTrainItem in driveTrainItems)
                    {
                        // Prices are matched by order number. Items with no matching entry keep
                        // their current price.
                        CommercialData driveTrainPriceInfo = commercialData.FirstOrDefault(item => item.Mlfb == driveTrainItem.FullMlfb!.OrderNumber);
                        if (driveTrainPriceInfo is not null)
                        {
                            driveTrainItem.SingleUnitPrice = driveTrainPriceInfo.Price;
                            driveTrainItem.Currency = driveTrainPriceInfo.Currency;
                        }
                    }

                    // Checks at most three times and waits one second after each check that finds
                    // a zero price, so the wait adds up to about three seconds.
                    for (int i = 0; i < 3; i++)
                    {
                        if (driveTrainItems.All(item => !item.IsSingleUnitPriceZero))
                        {
                            break;
                        }
                        
                        await Task.Delay(TimeSpan.FromSeconds(1));
                    }
                    
                    }
                    finally
                    {
                        busyPopup.Hide();
                    }

                    // Any drive train still at zero price stops registration for all of them. The
                    // user then either exports without drive trains or cancels.
                    if (driveTrainItems.Any(item => item.IsSingleUnitPriceZero))
                    {
                        DriveTrainViewModel model = new DriveTrainViewModel { IsExportWithoutDriveTrainsVisible = true };
                        _model.PopupService?.ShowModal<DriveTrainPriceNotReadyView>(model);
                        if (model.IsExportWithoutDriveTrainSelected)
                        {
                            orderItemsToExport.RemoveAll(item => item.FullMlfb?.IsDriveTrain ?? false);
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        foreach (OrderListItem driveTrainItem in driveTrainItems)
                        {
                            // Registers drive trains one at a time. A null response only logs an
                            // error, and the item keeps no cart-item mapping.
                            DriveTrainRegisterResponse response = await _model.DriveTrainService.StartDriveTrainRegistrationAsync(driveTrainItem.FullMlfb!.OrderNumber);
                            if (response is not null)
                            {
                                driveTrainItem.UnknownCartItem = MapRegistrationResponse(response);
                            }
                            else
                            {
                                GLog.Error($"Registration of Drive Train {driveTrainItem.FullMlfb!.OrderNumber} was not successful.", this);
                            }
                        }
                    }

                    if (driveTrainItems.Any())
                    {
                        _model.OnDriveTrainsRegistered();
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Builds a language-to-text map from the response. TryAdd keeps the first text for each
        /// language and skips later duplicates.
        /// </summary>
        private UnknownCartItem MapRegistrationResponse(DriveTrainRegisterResponse response)
        {
            Dictionary<string, string> registrationDescriptions = new Dictionary<string, string>();
            foreach (DriveTrainDescriptionText descriptionText in response.DescriptionTexts)
            {
                registrationDescriptions.TryAdd(descriptionText.Language, descriptionText.Text);
            }

            return new UnknownCartItem(response.DriveTrainMlfb, _model.DriveTrainService.ShouldShowPrice(),
                response.CustomerPrice, response.PriceGroup, registrationDescriptions);
        }

        /// <summary>
        /// Returns without doing anything if there is no dialog service or the user cancels the
        /// folder dialog. Each drive train is exported in turn, and the call blocks until each one
        /// finishes. The target folder is opened at the end, even if some drive trains were
        /// skipped.
        /// </summary>
        private void ExportDriveTrains()
        {
            IEnumerable<DriveTrain> driveTrains = _model.DriveTrainService.GetAllDriveTrainsInGraph(_graph);

            FolderBrowserDialog folderBrowserDialog = _model.DialogService?.CreateFolderBrowserDialog(string.Empty);
            if (folderBrowserDialog is null || folderBrowserDialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            string targetFolder = folderBrowserDialog.SelectedPath;
            foreach (DriveTrain driveTrain in driveTrains)
            {
                Task.Run(() => ExportDriveTrainAsync(driveTrain, targetFolder)).GetAwaiter().GetResult();
            }

            ProcessHelper.StartProcess(targetFolder);
        }

        /// <summary>
        /// Does nothing without a primary token. Polls the status up to ten times, one second
        /// apart, and stops early on Finished or Cancelled. Only Cancelled stops the download, so a
        /// status still reported as Processing after the last poll also goes on to
        /// DownloadDriveTrain.
        /// </summary>
        private async Task ExportDriveTrainAsync(DriveTrain driveTrain, string targetFolder)
        {
            string? token = _model.DriveTrainService.GetContextContainerValue(driveTrain, DriveTrainContextContainerKey.PrimaryToken);
            if (String.IsNullOrEmpty(token))
            {
                return;
            }

            DriveTrainState status = DriveTrainState.Processing;
            for (int i = 0; i < 10; i++)
            {
                status = await _model.DriveTrainTstCloudCommunicationService.GetDriveTrainStatus(token);
                if (status is DriveTrainState.Finished or DriveTrainState.Cancelled)
                {
                    break;
                }

                await Task.Delay(1000);
            }

            if (status == DriveTrainState.Cancelled)
            {
                return;
            }

            DriveTrainDownloadResponse? response = await _model.DriveTrainTstCloudCommunicationService.DownloadDriveTrain(token);
            if (response is null)
            {
                return;
            }

            // Files are named gearbox article number, underscore, motor article number, with an
            // .xml extension. File.WriteAllTextAsync overwrites any existing file with the same
            // name.
            await File.WriteAllTextAsync(Path.Combine(targetFolder, $"{response.GearboxMlfb}_{response.MotorMlfb}.xml"), response.XmlContent);
        }

        /// <summary>
        /// Returns quietly when there is no slot data, no dialog service or the user cancels.
        /// Errors while writing are rethrown as OrderListException, which StartExport logs.
        /// </summary>
        private void ExportSlotList()
        {
            IEnumerable<Device> devices = _model.GetConfiguredDevices();
            SlotListFactory slotListFactory = new SlotListFactory(ServiceLocator.Current.GetInstance<IEquipmentIdentifierService>());

            List<SlotSummary> summaries = slotListFactory.GetSlotList(devices, _graph, _model.ProductService).ToList();

            if (!summaries.Any())
            {
                return;
            }

            Solution solution = _graph.GetSolution();
            FileDialog saveFileDialog = _model.DialogService?.CreateSaveFileDialog("xlsx", string.Empty);
            if (saveFileDialog is null)
            {
                return;
            }

            // The default name is the localized slot-list name plus the solution name. If solution
            // is null, the part after the underscore is empty.
            saveFileDialog.FileName = $"{_model.LocaleText.GetText("MDC.SlotList.ExportName")}_{solution?.Name}";
            if (saveFileDialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            SlotListVisibilities slotListVisibilities = slotListFactory.GetSlotListVisibilities(summaries, _graph);

            SlotList.ValueObjects.SlotList slotList = new SlotList.ValueObjects.SlotList
            {
                Summaries = summaries,
                Visibilities = slotListVisibilities,
                LocaleAppComponent = _model.LocaleAppComponent,
                ProductService = _model.ProductService,
                TextProvider = _model.LocaleText,
                SolutionGraph = _graph,
                ExcelService = _model.ExcelFile
            };

            try
            {
                // The using block disposes the export stream before the saved file is opened.
                using (Stream slotListStream = new SlotListExporterXlsx().GetExportStream(slotList))
                {
                    slotListStream.ToFile(saveFileDialog.FileName);
                }

                ProcessHelper.StartProcess(saveFileDialog.FileName);
            }
            catch (Exception ex)
            {
                throw new OrderListException($"slot list could not save.look at inner exception.", ex);
            }
        }

        /// <summary>
        /// Opens the URL only when one is returned. The static overload returns a fallback address
        /// instead of throwing, so a failed request still opens a page.
        /// </summary>
        public async Task ExportSpecificationTexts()
        {
            string url = await GetSpecificationTextUrl();

            if (!string.IsNullOrEmpty(url))
            {
                ProcessHelper.StartProcess(url);
            }
        }

        /// <summary>
        /// Sends only summarized items with positive quantity that are not foreign products. A null
        /// content stream ends the export without an error.
        /// </summary>
        public void ExportToCax()
        {
            //Remove zero QTY or CofC
            IEnumerable<string> mlfbs = _model.GetOrderListItemsInSummarizedMode().Where(x => x.OrderQuantity > 0 && !x.IsForeignProduct).Select(x => x.Mlfb);
            Stream caxContentStream = _model.CommercialService.GetCaxContentStream(mlfbs, _model.LocaleAppComponent.CurrentCulture);

            if (caxContentStream is null)
            {
                return;
            }

            try
            {
                // The relative file name resolves against the current working directory.
                // FileMode.Create overwrites an earlier export there.
                using (FileStream fileStream = new FileStream("CAxExport.html", FileMode.Create, FileAccess.Write))
                {
                    caxContentStream.CopyTo(fileStream);
                }

                ProcessHelper.StartProcess("CAxExport.html");
            }
            catch (Exception ex)
            {
                throw new OrderListException($"CAX export failed. Details: {ex}", ex);
            }
        }

        /// <summary>
        /// Default file name is the solution name plus .csv. The file is opened after the using
        /// blocks dispose both streams, so the content is fully written by then.
        /// </summary>
        public async Task ExportToCsv()
        {
            string orderListFileName = $"{_model.SolutionGraph.GetSolution().Name}.csv";
            FileDialog saveFileDialog = _model.DialogService?.CreateSaveFileDialog("csv", "CSV-File", null, orderListFileName);
            if (saveFileDialog is null || saveFileDialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            using (Stream exportStream = await CreateCsvStream())
                using (FileStream fileStream = new FileStream(saveFileDialog.FileName, FileMode.Create))                    
                    exportStream?.CopyTo(fileStream);

            ProcessHelper.StartProcess(saveFileDialog.FileName);
        }

        /// <summary>
        /// Opens the saved workbook with the shell only if the file exists after writing.
        /// </summary>
        public async Task ExportToExcel(bool isHierarchical)
        {
            string orderListFileName = $"{_model.SolutionGraph.GetSolution().Name}.xlsx";
            FileDialog saveFileDialog = _model.DialogService?.CreateSaveFileDialog("xlsx", "Excel-File", null, orderListFileName);
            if (saveFileDialog is null || saveFileDialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            WriteExcelSettings excelSettings = await ExportExcelAs(saveFileDialog.FileName, FileType.Excel, isHierarchical);

            if (File.Exists(saveFileDialog.FileName))
            {
                Process openFileProcess = new Process()
                {
                    StartInfo = new ProcessStartInfo(saveFileDialog.FileName)
                    {
                        UseShellExecute = true
                    }
                };
                openFileProcess.Start();
            }
        }

        /// <summary>
        /// Writes one cell for each level column, counted by structureLevels.Capacity, then the
        /// shared fields. Levels deeper than the path get empty strings. For example, with Capacity
        /// 3 and path ["A","B"] the row starts "A", "B", "" and then continues with the name and
        /// article number.
        /// </summary>
        private void FillDataTableRow(DataRow row, OrderListItem orderItem, bool isLoggedIn, List<string> structureLevels)
        {
            List<object> rowContent = new List<object>();

            for (int index = 0; index < structureLevels.Capacity; index++)
            {
                rowContent.Add(structureLevels.Count > index ? structureLevels[index] : string.Empty);
            }

            FillRowContentFields(rowContent, orderItem, isLoggedIn);

            row.ItemArray = rowContent.ToArray();
        }

        /// <summary>
        /// Writes the current position, then moves the shared counter on by 10 for the next item
        /// row.
        /// </summary>
        private void FillDataTableRowHierarchical(DataRow row, OrderListItem orderItem, ref int position, bool isLoggedIn)
        {
            List<object> rowContent = new List<object>();

            rowContent.Add(position);
            position += 10;

            FillRowContentFields(rowContent, orderItem, isLoggedIn);

            row.ItemArray = rowContent.ToArray();
        }

        /// <summary>
        /// Adds values in the column order set by AddDataTableColumnsInternal. Members get two
        /// price values: a rounded unit price and a total, e.g. 3 pieces at 1.5 give 1.5 and 4.5.
        /// Items with a zero unit price, and drive trains in List price mode, get the "price on
        /// request" text in both cells. In the drive-train case no currency is added.
        /// </summary>
        private void FillRowContentFields(ICollection<object> rowContent, OrderListItem orderItem, bool isLoggedIn)
        {
            string articleText = _model.GetProductText(orderItem.Mlfb);

            string mlfb = _model.MlfbFormatterProvider.Get().Format(orderItem.Mlfb);
            // The EC string goes under the product text and, in braces, under the formatted
            // article number. These line breaks are why those cells wrap in Excel.
            if (!string.IsNullOrEmpty(orderItem.EcRawString))
            {
                articleText += Environment.NewLine + orderItem.EcRawString;
                mlfb += Environment.NewLine + $"{{{orderItem.EcRawString}}}";
            }

            rowContent.Add(articleText);
            rowContent.Add(mlfb);
            rowContent.Add(orderItem.OrderQuantity);
            rowContent.Add(_model.GetOrderQuantityUnitText(orderItem.Mlfb));
            rowContent.Add(orderItem.MallOrderQuantity);

            if (isLoggedIn)
            {
                if ((orderItem.FullMlfb?.IsDriveTrain ?? false) && _model.PriceMode == PriceMode.List)
                {
                    rowContent.Add(_model.LocaleText.GetText("Order.MasterView.PrizeOnRequest"));
                    rowContent.Add(_model.LocaleText.GetText("Order.MasterView.PrizeOnRequest"));
                }
                else
                {
                    if (orderItem.IsSingleUnitPriceZero)
                    {
                        rowContent.Add(_model.LocaleText.GetText("Order.MasterView.PrizeOnRequest"));
                        rowContent.Add(_model.LocaleText.GetText("Order.MasterView.PrizeOnRequest"));
                    }
                    else
                    {
                        rowContent.Add(Math.Round(orderItem.SingleUnitPrice, 2));
                        rowContent.Add(Math.Round(orderItem.OrderQuantity * orderItem.SingleUnitPrice, 2));
                    }
                    rowContent.Add(orderItem.Currency);
                }
            }
            // The vendor text is added only for foreign products, so non-foreign rows leave the
            // comment cell empty.
            if (orderItem.IsForeignProduct)
                rowContent.Add(_model.LocaleText.GetText("CA.ThirdPartyVendor"));
        }

        /// <summary>
        /// Only the product number, option and quantity are filled. The other six EEO fields are
        /// written as empty strings, in the order of AddEeoDataTableColumns.
        /// </summary>
        private void FillEeoDataTableRow(DataRow row, OrderListItem orderItem)
        {
            //Note: Values are deduced from the expected table columns from MTMS and Commercial whitepaper
            //      from MALL ("OL_Export_CCO_Csv.xpage")
            var rowContent = new List<object>();

            rowContent.Add(string.Empty);
            rowContent.Add(string.Empty);
            rowContent.Add(GetArticleNumber(orderItem));
            rowContent.Add(GetZOptionsWithEcString(orderItem));
            rowContent.Add(string.Empty);
            rowContent.Add(string.Empty);
            rowContent.Add(string.Empty);
            rowContent.Add(orderItem.MallOrderQuantity);
            rowContent.Add(string.Empty);

            row.ItemArray = rowContent.ToArray();
        }

        /// <summary>
        /// Integrated foreign products return null, which leaves the cell empty. Editions that use
        /// the EAN as article number give the EAN when present and the article number otherwise.
        /// Otherwise the part after the last "-Z" is cut off and "-Z" itself is kept, e.g. "ABC-Z
        /// X01" gives index 3 and "ABC-Z".
        /// </summary>
        private object GetArticleNumber(OrderListItem orderItem)
        {
            if (_model.ProductService.IsMemberOfArticleGroup(orderItem.Mlfb, "IntegratedForeignProduct"))
                return null;

            if (_model.EditionService.GetArticleNumberSourceForCurrentEdition() == "EAN als Artikelnummer")
            {
                if (!string.IsNullOrEmpty(orderItem.Ean))
                    return orderItem.Ean;

                return orderItem.Mlfb;
            }

            int zOptionIndex = GetZOptionIndex(orderItem.Mlfb);
            if (zOptionIndex == -1)
            {
                return orderItem.Mlfb;
            }
            else
            {
                return orderItem.Mlfb.Substring(0, zOptionIndex + 2);
            }
        }

        /// <summary>
        /// Creates a new CSVContainer class and adds the given <paramref name="dataTable"/>'s columns
        /// plus a ToString() getter for each column.
        /// </summary>
        /// <param name="csvService">New CSV container will be created from this.</param>
        /// <param name="dataTable">Table to export.</param>
        /// <returns>CSV Container only containing the columns names of the passed in <paramref name="dataTable"/>.</returns>
        private CsvWriter<DataRow> GetBaseCsvContainer(ICsvService csvService, DataTable dataTable, string fileName = null)
        {
            // Columns are separated by tabs. Each column reads its value by position from
            // ItemArray and calls ToString, so DBNull cells become empty text.
            CsvWriter<DataRow> csvContainer = csvService.CreateCsvWriter<DataRow>(fileName, true, "\t");

            int columnCount = dataTable.Columns.Count;
            for (int index = 0; index < columnCount; index++)
            {
                // A for-loop variable is shared across iterations. Capturing it directly would
                // make every lambda read the final value, columnCount, which is past the end of
                // ItemArray.
                int localIndex = index; //don't access for-loop variable from lambda directly
                csvService.CreateCsvColumn<DataRow>(csvContainer, dataTable.Columns[index].ColumnName, row => row.ItemArray[localIndex].ToString());
            }

            return csvContainer;
        }

        /// <summary>
        /// Changes the given items in place and returns the same list. A multiplier of 1 returns
        /// them untouched, without package rounding. Otherwise, when not optimizing, each quantity
        /// is first rounded up to a whole package, then multiplied. For example, quantity 7 with
        /// package size 5 becomes 10, and with multiplier 3 it becomes 30. A multiplier of 0 sets
        /// every quantity to 0.
        /// </summary>
        public IEnumerable<OrderListItem> GetDirectOrderItems(List<OrderListItem> items, bool optimize, int multiplier)
        {
            if (multiplier == 1)
                return items;

            if (!optimize)
            {
                foreach (OrderListItem orderItem in items)
                {
                    int packageSize = _model.GetPackageSize(orderItem.Mlfb);
                    if (packageSize > 1 && orderItem.OrderQuantity % packageSize != 0)
                    {
                        orderItem.OrderQuantity += packageSize - orderItem.OrderQuantity % packageSize;
                    }
                }
            }

            foreach (OrderListItem orderItem in items)
            {
                orderItem.OrderQuantity *= multiplier;
            }

            return items;
        }

        /// <summary>
        /// With null items it falls back to the summarized order list. An empty list gives an empty
        /// string without calling the commercial service. Foreign and zero-quantity items are
        /// filtered out after optional optimization, and the rest go in ascending article-number
        /// order.
        /// </summary>
        public string GetExportIndustryMallUrl(IEnumerable<OrderListItem>? orderItems, string businessId, bool optimzedQuantity)
        {
            List<OrderListItem> orders = orderItems?.ToList() ?? _model.GetOrderListItemsInSummarizedMode().ToList();

            if (!orders.Any())
            {
                return string.Empty;
            }

            var itemsToExport = !optimzedQuantity ? orders : _optimizationManager.OptimizePackagesInOrderItems(orders);
            var mlfbOrderedItemsToExport = itemsToExport.Where(oi => oi.OrderQuantity > 0 && !oi.IsForeignProduct).ToList()
                .OrderBy(x => x.Mlfb);

            return _model.CommercialService.GetMallCartUrl(mlfbOrderedItemsToExport);
        }

        /// <summary>
        /// Article containers use the model's container text. Devices with a drive train in the
        /// solution use the shared drive-train device text. Any other grouping uses its own name.
        /// </summary>
        private string GetExportName(OrderGrouping grouping)
        {
            if (grouping.IsOfType<ArticleContainer>())
                return _model.GetContainerText(grouping);

            if (grouping.IsOfType<Device>() && _model.DriveTrainService.GetDriveTrain(grouping.GetTypedContainer<Device>(), _model.SolutionGraph) != null)
            {
                return _model.GetDriveTrainDeviceText();
            }

            return grouping.Name;
        }

        /// <summary>
        /// Groups items by a (container, label) tuple. The label is the device name, or a localized
        /// type name for order-count-change, optimized or other article containers. Every
        /// non-device container must be an ArticleContainer, or the cast throws. Groups whose items
        /// all have zero quantity are dropped, and the rest are sorted by label.
        /// </summary>
        public IEnumerable<KeyValuePair<Tuple<Identifiable, string>, List<OrderListItem>>> GetGroupedPrintingOrderItems(IEnumerable<OrderListItem> orderItem)
        {
            string localizedSingleArticlesType = _model.ProductService.GetIdText("Single_Network_Articles", _model.LocaleAppComponent.CurrentCulture, false);
            string localizedOrderCountChangesType = _model.ProductService.GetIdText("Order_Count_Changes", _model.LocaleAppComponent.CurrentCulture, false);
            string localizedOptimizedArticles = _model.LocaleText.GetText("OptimizedArticles");

            var groupedArticles = orderItem.GroupBy(item => // group by container to be safe: old drive trains may be grouped in regular containers
            {
                // Tuple keys compare their components with Equals, so items pointing to the same
                // container fall into the same group.
                if (item.Container is Device device)
                {
                    return Tuple.Create<Identifiable, string>(device, device.Name);
                }

                ArticleContainer container = (ArticleContainer)item.Container;
                if (container.ContainerType == "OrderCountChanges")
                {
                    return Tuple.Create<Identifiable, string>(container, localizedOrderCountChangesType);
                }
                else if (container.ContainerType == "OptimizedArticles")
                {
                    return Tuple.Create<Identifiable, string>(container, localizedOptimizedArticles);
                }
                else
                {
                    return Tuple.Create<Identifiable, string>(container, localizedSingleArticlesType);
                }
            });

            List<KeyValuePair<Tuple<Identifiable, string>, List<OrderListItem>>> items = new List<KeyValuePair<Tuple<Identifiable, string>, List<OrderListItem>>>();

            foreach (var articleItem in groupedArticles)
            {
                Tuple<Identifiable, string> identifyingInformation = articleItem.Key;

                List<OrderListItem> orderedItems = articleItem.Where(item => item.OrderQuantity != 0).ToList();

                if (orderedItems.Any())
                {
                    items.Add(new KeyValuePair<Tuple<Identifiable, string>, List<OrderListItem>>(identifyingInformation, orderedItems));
                }
            }

            return items.OrderBy(x => x.Key.Item2).ToList();
        }

        /// <summary>
        /// Returns the full cart file path, not the directory. It throws when the path has no
        /// directory part, when an existing folder fails the write-permission check, or when the
        /// folder cannot be created. The last case keeps the original exception as the inner
        /// exception.
        /// </summary>
        private string GetOrCreateCa01Directory()
        {
            string fullFileName = _model.CommercialService.GetCartFilePath();
            string? directoryName = Path.GetDirectoryName(_model.CommercialService.GetCartFilePath());

            if (directoryName is null)
            {
                throw new Exception(string.Format("The cart content could not be transferred. The cart file path '{0}' is invalid.", fullFileName));
            }

            bool isDirectoryExisting = Directory.Exists(directoryName);
            if (isDirectoryExisting && !DirectoryHelper.HasWritePermission(directoryName))
            {
                throw new Exception(string.Format("The cart content could not be transferred. The destination folder '{0}' may not have the necessary write permissions.", directoryName));
            }

            if (isDirectoryExisting)
            {
                return fullFileName;
            }

            try
            {
                Directory.CreateDirectory(directoryName);
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("The cart content could not be transferred. The destination folder '{0}' may not have the necessary write permissions.", directoryName), ex);
            }

            return fullFileName;
        }

        /// <summary>
        /// Builds one entry per order item: article number, localized article text and order
        /// quantity. Items are not merged or filtered, so zero quantities are included too.
        /// </summary>
        private static IEnumerable<SpecificationTextDevice> GetSpecificationTextDevices(IEnumerable<OrderListItem> orderItems, CultureInfo currentCulture, IProductService productService)
        {
            List<SpecificationTextDevice> devices = new List<SpecificationTextDevice>();

            foreach (OrderListItem orderItem in orderItems)
            {
                string article = orderItem.Mlfb;
                string articleText = productService.GetArticleText(orderItem.Mlfb, currentCulture);
                devices.Add(new SpecificationTextDevice(article, articleText, orderItem.OrderQuantity));
            }
            return devices;
        }

        public Task<string> GetSpecificationTextUrl()
        {
            return GetSpecificationTextUrl(_model.GetOrderListItemsInSummarizedMode(), _model.LocaleAppComponent.CurrentCulture, _model.ProductService, _model.HttpService);
        }

        /// <summary>
        /// Posts the items with the language code for the current culture. A null response, a
        /// missing URL or any exception gives the fixed fallback address, so callers always get a
        /// non-empty string.
        /// </summary>
        private static async Task<string> GetSpecificationTextUrl(IEnumerable<OrderListItem> orderItems, CultureInfo currentCulture, IProductService productService, Base.Web.IHttpService httpService)
        {
            var devices = GetSpecificationTextDevices(orderItems, currentCulture, productService);

            SpecificationText specificationText = new SpecificationText
            {
                LanguageCode = SupportedCultures.GetLanguageIsoCode(currentCulture.TwoLetterISOLanguageName),
                Devices = devices
            };

            try
            {
                return (await httpService.PostAsync<SpecificationTextResponse, SpecificationText>(SpecificationTextUrl, specificationText))?.WebsiteUrl ?? "http://ausschreibungstexte.siemens.com";
            }
            catch
            {
                return "http://ausschreibungstexte.siemens.com";
            }
        }

        /// <summary>
        /// Uses ordinal comparison and the last match. Returns -1 when the text has no "-Z".
        /// </summary>
        private static int GetZOptionIndex(string mlfb)
        {
            return mlfb.LastIndexOf("-Z", StringComparison.Ordinal);
        }

        /// <summary>
        /// Takes the trimmed text after the last "-Z" and adds a space plus the EC string when that
        /// is not blank. For example, "ABC-Z X01" with EC "E1" gives "X01 E1". Without "-Z" only
        /// the EC string is left, with a leading space. A blank order number gives an empty string.
        /// </summary>
        private static string GetZOptionsWithEcString(OrderListItem orderItem)
        {
            if (string.IsNullOrWhiteSpace(orderItem.FullMlfb.OrderNumber))
            {
                return string.Empty;
            }

            int zOptionIndex = GetZOptionIndex(orderItem.FullMlfb.OrderNumber);
            string zOption = zOptionIndex == -1 ? string.Empty : orderItem.FullMlfb.OrderNumber.Substring(zOptionIndex + 2).Trim();
            string? ecString = string.IsNullOrWhiteSpace(orderItem.EcRawString) ? string.Empty : orderItem.EcRawString;

            if (!string.IsNullOrWhiteSpace(ecString))
            {
                return zOption + " " + ecString;
            }

            return zOption;
        }

        /// <summary>
        /// Prunes children first, so a parent whose children were all removed can be removed in the
        /// same pass. A node is removed when it has no children left and no order item with
        /// positive quantity points at its Id. Removals are collected and applied after the loop,
        /// because changing a List during foreach throws.
        /// </summary>
        private void RemoveEmptyExportItems(ICollection<HierarchicalOrderItemViewModel> exportStructure, List<OrderListItem> orderItems)
        {
            List<HierarchicalOrderItemViewModel> itemToRemove = new List<HierarchicalOrderItemViewModel>();

            foreach (HierarchicalOrderItemViewModel exportItem in exportStructure)
            {
                // Recurses only into container nodes. A non-container keeps its children, which
                // protects it from removal.
                if (exportItem.IsContainer && exportItem.Children != null)
                {
                    RemoveEmptyExportItems(exportItem.Children, orderItems);
                }
                var orderItemsToCheck = orderItems.Where(orderItem => orderItem.Container.Id == exportItem.Id && orderItem.OrderQuantity > 0);

                if (exportItem.Children?.Any() != true && !orderItemsToCheck.Any())
                {
                    itemToRemove.Add(exportItem);
                }
            }

            // Exclude empty containers
            itemToRemove.ForEach(item => exportStructure.Remove(item));
        }

        /// <summary>
        /// Runs the mail command straight away. The file object, e.g. the CSV stream, is handed
        /// over as additional information and is not disposed here.
        /// </summary>
        private void SendViaMail(SendMailInfo sendMailInfo, object file)
        {
            new SendMailViewerCommand
            {
                MailContext = MailContexts.OrderList,
                AdditionalInformations = file,
                SendMailInfo = sendMailInfo
            }.Execute(null);
        }

        /// <summary>
        /// The application closes only when the user answers Yes. With no popup service the result
        /// is null and nothing happens.
        /// </summary>
        private void ShowCa01Popup()
        {
            string popupMessage = _model.LocaleText.GetText("CommercialServiceCa01.OrderListSuccess") + "\n\n\n" + _model.LocaleText.GetText("CommercialServiceCa01.OrderListSuccessClose");

            PopupResult popupResult = _model.PopupService?.ShowMessage(_model.LocaleText.GetText("APP.Name"), popupMessage, PopupButtons.YesNo, PopupIcon.Question);

            if (popupResult is { ResultState: PopupCloseStates.Yes })
            {
                _model.TerminationService.Close();
            }
        }

        /// <summary>
        /// Runs the work on a thread pool task that is not awaited, so this method returns before
        /// the export finishes. Quantities are changed in place by GetDirectOrderItems, and
        /// statistics with mode "direct" are recorded only when a cart id comes back.
        /// </summary>
        public void StartDirectOrder(Identifiable container, IEnumerable<OrderListItem> items, bool optimize, int multiplier)
        {
            Task.Run(async () =>
            {
                var directOrderItems = GetDirectOrderItems(items.ToList(), optimize, multiplier);

                var cartId = await ExportIndustryMall(directOrderItems);
                if (string.IsNullOrEmpty(cartId))
                {
                    return;
                }

                var eventParameters = new Dictionary<string, string>
                {
                    { "MallCartId", cartId },
                    { "Mode", "direct" }
                };

                _model.StatisticsService.RecordOrderListExportAsync(GlobalConstants.StatisticsEventIds.OrderListOnlyIndustryShoppingCart, eventParameters, container, multiplier);
            });
        }

        /// <summary>
        /// Does nothing if pending operations are not finished. Each case sets eventId after its
        /// action succeeds. A return inside try still runs finally, which records the event. An
        /// exception is logged and clears eventId, so failed exports record nothing. The
        /// DriveTrains case never sets an event.
        /// </summary>
        public async Task StartExport(string format)
        {
            if (!_pendingOperationsService.WaitForPendingOperations(false))
            {
                return;
            }

            GlobalConstants.StatisticsEventIds? eventId = null;
            Dictionary<string, string> eventParameters = new Dictionary<string, string>();
            try
            {
                switch (format)
                {
                    case "IndustryMall":
                        {
                            // The statistics event is recorded only when a cart id comes back. A
                            // cancelled drive-train step or a failed transfer gives null, and
                            // nothing is recorded.
                            string cartId = await ExportIndustryMall(_model.GetOrderListItemsInSummarizedMode().ToList());

                            if (!string.IsNullOrEmpty(cartId))
                            {
                                eventId = GlobalConstants.StatisticsEventIds.OrderListOnlyIndustryShoppingCart;
                                eventParameters.Add("MallCartId", cartId);
                                eventParameters.Add("Mode", "full");
                            }

                            return;
                        }
                    case "SpecificationTexts":
                        await ExportSpecificationTexts();
                        eventId = GlobalConstants.StatisticsEventIds.OrderListSpecificationTexts;
                        return;
                    case "CSV":
                        await ExportToCsv();
                        eventId = GlobalConstants.StatisticsEventIds.OrderListCsv;
                        return;
                    case "EXCEL":
                        await ExportToExcel(isHierarchical: false);
                        eventId = GlobalConstants.StatisticsEventIds.OrderListExcel;
                        return;
                    case "EXCEL-HIERARCHICAL":
                        await ExportToExcel(isHierarchical: true);
                        eventId = GlobalConstants.StatisticsEventIds.OrderListExcel;
                        return;
                    case "CAX":
                        ExportToCax();
                        eventId = GlobalConstants.StatisticsEventIds.OrderListCAx;
                        return;
                    case "MailTia":
                        SendViaMail(new SendMailInfo(string.Empty, AttachmentTypes.None, "SendMailViewer.OrderList.Message.Subject",
                            "SendMailViewer.OrderList.Message.Body"), null);
                        eventId = GlobalConstants.StatisticsEventIds.OrderListOnlyTia;
                        return;
                    case "MailCsv":
                        Stream stream = await CreateCsvStream();
                        SendViaMail(
                            new SendMailInfo(string.Empty, AttachmentTypes.Csv, "SendMailViewer.OrderList.Message.Subject",
                                "SendMailViewer.OrderList.Message.Body"), stream);
                        eventId = GlobalConstants.StatisticsEventIds.OrderListOnlyTia;
                        return;
                    case "PDF":
                        // Drive trains are priced or registered before printing. The bool result
                        // is ignored, so printing goes ahead even if the user cancels the
                        // drive-train step.
                        await RegisterDriveTrains(_model.GetOrderListItems().ToList());
                        _model.OnPrintingRequested();
                        eventId = GlobalConstants.StatisticsEventIds.OrderListPdf;
                        return;
                    case "SlotList":
                        ExportSlotList();
                        // Explicitly register the statistics event here, because the parameter "Source" is needed.
                        eventId = GlobalConstants.StatisticsEventIds.OrderListSlotList;
                        eventParameters.Add("Source", "OrderList");
                        // eventParameters with the Source entry also reach the finally block,
                        // which records eventId through RecordOrderListExportAsync as well.
                        _model.StatisticsService.RecordAsync(eventId.Value, eventParameters);
                        return;
                    case "DriveTrains":
                        ExportDriveTrains();
                        return;
                    default:
                        throw new ArgumentOutOfRangeException(nameof(format), format, $"Invalid value of export format (VALUE: {format})");
                }
            }
            catch (Exception ex)
            {
                GLog.Error(this, new OrderListException($"order list export failed. Details: {ex}", ex));
                eventId = null;
            }
            finally
            {
                if (eventId != null)
                {
                    _model.StatisticsService.RecordOrderListExportAsync(eventId.Value, eventParameters);
                }
            }
        }

        /// <summary>
        /// The content is built first. GetOrCreateCa01Directory is then evaluated as an argument,
        /// so the folder checks run just before File.WriteAllText overwrites the cart file.
        /// </summary>
        private void WriteCa01Order(List<OrderListItem> items)
        {
            var ca01Content = CreateOrderAsCommercialCa01(items);

            File.WriteAllText(GetOrCreateCa01Directory(), ca01Content);
        }
    }
}
