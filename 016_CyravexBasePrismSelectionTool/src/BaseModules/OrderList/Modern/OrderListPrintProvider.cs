/*
 * Builds the printable content for the order list. GetPrintDataAsync creates an order list model
 * and an export manager and an optimization manager that share it. GetPrintDataInternal then loads
 * the order items, prices them or filters them depending on membership, and picks a data shape
 * from the model's Grouping. It returns a PrintData holding the print object, a template type name
 * and the template path resolved from configuration for that name.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Manager;
using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Model.Interface;
using Cyravex.Base.Prism.SelectionTool.Printing.Utility;
using Cyravex.Base.Printing;
using Cyravex.Base.SelectionTool.Printing.ValueObjects.OrderListValueObjects;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Text;
using Cyravex.Business.Configuration;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Prism.SelectionTool.Printing.Helpers;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern
{
    public class OrderListPrintProvider : IMultiContentPrintProvider
    {
        private readonly ISolutionGraph _graph;
        private readonly IDialogService _dialogService;
        private readonly IPopupService _popupService;
        private readonly IAppSettings _appSettings;
        private readonly ICommercialService _commercialService;
        private readonly ILocaleAppComponent _localAppComponent;
        private readonly IProductService _productService;
        private readonly IDriveTrainService _driveTrainService;
        private readonly ITextAppComponent _textAppComponent;
        private readonly IConfiguration _configuration;

        public string DefaultReportNameTextId { get; } = "Cart";

        public OrderListPrintProvider(
            ISolutionGraph graph, IDialogService dialogService, IPopupService popupService, IAppSettings appSettings, IProductService productService, IDriveTrainService driveTrainService, ILocaleAppComponent localAppComponent, ITextAppComponent textAppComponent, ICommercialService commercialService, IConfiguration configuration)
        {
            _graph = graph;
            _dialogService = dialogService;
            _popupService = popupService;
            _appSettings = appSettings;
            _productService = productService;
            _driveTrainService = driveTrainService;
            _localAppComponent = localAppComponent;
            _textAppComponent = textAppComponent;
            _commercialService = commercialService;
            _configuration = configuration;
        }

        public string ProviderId => nameof(OrderList);
        public int Sorting => 10;

        /// <summary>
        /// Returns true when the sources hold no Identifiable, which includes empty sources.
        /// Otherwise it needs at least one Device among them, so a set of Identifiable items with
        /// no Device gives false.
        /// </summary>
        public bool CanPrint(IEnumerable<object> sources)
        {
            var enumerable = sources.OfType<Identifiable>().ToList();

            if (!enumerable.Any())
            {
                return true;
            }

            return enumerable.OfType<Device>().Any();
        }

        public async Task<PrintData> GetPrintDataAsync(IEnumerable<object> printTargets)
        {
            // Each call builds a fresh model, and both managers take that same instance along with
            // the graph, so nothing carries over from an earlier print.
            var orderListModernModel = new OrderListModernModel(_dialogService, _popupService);

            var exportManager = new OrderListExportManager(orderListModernModel, _graph);
            var optimizationManager = new OrderOptimizationManager(orderListModernModel, _graph);

            return await GetPrintDataInternal(orderListModernModel, exportManager, optimizationManager);
        }

        private async Task<PrintData> GetPrintDataInternal(
            OrderListModernModel orderListModernModel,
            OrderListExportManager exportManager,
            OrderOptimizationManager optimizationManager)
        {
            // The items are copied into a list so that RemoveAll and the later branches all work
            // on one materialized set.
            var orderItems = orderListModernModel.GetOrderListItems().ToList();

            if (_commercialService.IsMember())
            {
                await orderListModernModel.GetPricesAsync(orderItems);
            }
            else
            {
                // Non-members lose drive-train items. An item whose FullMlfb is null yields null
                // from ?., which is not equal to true, so the service's Mlfb check decides for it.
                orderItems.RemoveAll(item => item.FullMlfb?.IsDriveTrain == true ||
                    orderListModernModel.DriveTrainService.IsDriveTrainMlfb(item.Mlfb));
            }
            // A Grouping value that matches neither case, null included, falls through to the
            // summarized print data.
            switch (orderListModernModel.Grouping)
            {
                case "DeviceName":
                    // Each item is optimized on its own before grouping. Select is lazy, so the
                    // optimization runs only as the export manager enumerates the items.
                    var groupBasePrintedOrderItems = exportManager.GetGroupedPrintingOrderItems(orderItems.Select(optimizationManager.OptimizePackagesInSingleOrderItem));
                    var groupedPrintObject = OrderListProviderHelper.CreateGroupedPrintData(groupBasePrintedOrderItems, _textAppComponent, _commercialService, _productService, _localAppComponent, _appSettings, orderListModernModel);
                    var groupedTemplatePath = PrintingHelper.GetTemplatePath(_configuration, "OrderListPriceData");

                    return new PrintData(groupedPrintObject, "OrderListPriceData", groupedTemplatePath);
                case "HierachicalGrouping":
                    var treeViewModel = orderListModernModel.GetTreeOfSolution().ToList();
                    // Flattens the solution tree depth-first. The ?. and the empty fallback stop a
                    // null node or a null Children from breaking the walk.
                    var orders = treeViewModel.DepthFlatten(x => x?.Children ?? Enumerable.Empty<ViewModels.Miscellaneous.HierarchicalOrderItemViewModel>()).ToList();

                    var optimizedOrderItems = orderItems.Select(optimizationManager.OptimizePackagesInSingleOrderItem);

                    // Combines the grouped, per-item optimized items with the flattened tree nodes
                    // to produce the hierarchical layout.
                    var grouped = OrderListProviderHelper.CreateGroupedTreePrintData(exportManager.GetGroupedPrintingOrderItems(optimizedOrderItems).ToList(), orders, orderListModernModel, _appSettings);

                    var typeHierarchicalOrderItem = _commercialService.IsMember() ?
                                                        "HierarchicalOrderListPrice" :
                                                        "HierarchicalOrderListPrice";
                    var templatePathHierarchicalOrderItem = PrintingHelper.GetTemplatePath(_configuration, typeHierarchicalOrderItem);

                    return new PrintData(grouped, typeHierarchicalOrderItem, templatePathHierarchicalOrderItem);
                default:
                    // Unlike the grouped branches, here the optimization runs over the whole item
                    // list in one call rather than item by item.
                    var printObject = OrderListProviderHelper.CreateSummarizedPrintData(optimizationManager.OptimizePackagesInOrderItems(orderItems).ToList(),
                        _commercialService, _appSettings, _textAppComponent, _productService, _driveTrainService, _localAppComponent, orderListModernModel);

                    // The template name, and with it the template path, switches to the price
                    // variant for members.
                    var type = _commercialService.IsMember() ? "SummarizedOrderListPriceData" : "SummarizedOrderListData";
                    var templatePath = PrintingHelper.GetTemplatePath(_configuration, type);
                    return new PrintData(printObject, type, templatePath);
            }
        }

        public bool IsDefaultSelected(IEnumerable<object> sources)
        {
            return true;
        }
    }
}
