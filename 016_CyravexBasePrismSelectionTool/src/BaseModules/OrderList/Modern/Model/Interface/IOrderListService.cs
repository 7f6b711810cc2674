/*
 * Defines the order list operations behind the modern order list. These cover reading configured
 * and ordered counts per article number and grouping, changing order counts, building device and
 * solution trees of view models, and listing groupings and optimization items. Counts come in
 * overloads: with an OrderGrouping for one container, without one across all groupings, and an
 * ExceptOptimized variant that leaves out optimized containers.
 */
namespace Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Model.Interface
{
    using System.Collections.Generic;
    using System.Linq;

    using Business.SelectionTool.Model;
    using Commands;
    using Cyravex.Base.Prism.SelectionTool.Commands.Business.ValueObjects;
    using ViewModels.Miscellaneous;
    using Graph;
    using Business.SelectionTool.Model.ValueObjects;
    using OptimizeOrderList.Models;

    public interface IOrderListService
    {
        void ClearMlfbOrderGroupingDictionary();

        /// <summary>
        /// Returns a command for changing an article's order count by a delta, whereas
        /// SetOrderCount below sets an absolute count directly.
        /// </summary>
        ChangeOrderDeltaCommandBase GetChangeOrderDeltaCommand(Mlfb mlfb, int delta);

        OrderQuantities GetQuantities(OrderListModernModel model, OrderListItem item);

        /// <summary>
        /// Looks up an order delta either by article, grouping and uid, or by article and container
        /// name.
        /// </summary>
        int GetOrderDelta(string mlfb, OrderGrouping orderGrouping, string uid);

        int GetOrderDelta(string mlfb, string container);

        IEnumerable<Mlfb> GetOrderedMlfbs();

        IEnumerable<HierarchicalOrderItemViewModel> GetTreeOfDevices(OrderListModernModel model, List<OrderItemViewModel> orderItemViewModels);

        IEnumerable<HierarchicalOrderItemViewModel> GetTreeOfSolution(OrderListModernModel model, List<OrderItemViewModel> orderItemViewModels);

        bool IsConfigureOptionActive();

        bool IsOptimizedContainerType(string uid);

        /// <summary>
        /// Sets the order count of an article.
        /// NOTE: This method may be useful for specific use cases only. Otherwise use together with the UI action ChangeOrderCount.
        /// </summary>
        void SetOrderCount(int count, Mlfb mlfb, OrderGrouping orderGrouping);

        int GetOrderCount(Mlfb mlfb, OrderGrouping orderGrouping);
        int GetOrderCount(Mlfb mlfb);
        int GetOrderCountExceptOptimized(Mlfb mlfb);

        int GetConfiguredCount(Mlfb mlfb, OrderGrouping orderGrouping);

        /// <summary>
        /// Gets the configured count accross all devices
        /// </summary>
        int GetConfiguredCount(Mlfb mlfb);

        /// <summary>
        /// The overload without arguments gives a count for the whole order list rather than for
        /// one article.
        /// </summary>
        int GetOrderCount();

        IEnumerable<IGrouping<OrderGrouping, Mlfb>> GetOrderedArticlesGroupedByContainer();
        IEnumerable<IGrouping<OrderGrouping, Mlfb>> GetOrderedArticlesGroupedByContainer(OrderGrouping orderGrouping);
        IEnumerable<Mlfb> GetOrderedMlfbs(OrderGrouping orderGrouping);

        IEnumerable<OrderGrouping> GetAllOrderGroupings();

        IEnumerable<OrderGrouping> GetOrderGroupingsExceptOptimized();

        IEnumerable<UpdateBusinessObjectProperty> GetUpdateObjectsFromConfigurationOptions();

        OrderGrouping GetOrderGrouping(string id);

        /// <summary>
        /// The flag selects whether EAN values are used as article numbers in the returned items.
        /// </summary>
        IEnumerable<OptimizationItem> GetOptimizationItems(bool eanAsArticleNumber);
        bool HasThirdPartyManufacturer();
    }
}
