// SelectorViewModel: the order list's product selector dialog (which devices and article groups are ordered),
// written from HeaderViewModel and the selector item and manufacturer selector view models beside it.
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Model;
using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Model.Interface;
using Cyravex.Base.Prism.SelectionTool.Commands.Business;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ServiceLocation;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.ViewModels.Dialog
{
    /// <summary>
    /// Tree of the solution's projects, devices and article groups with their order state; accepting writes the
    /// changed order states back to the graph.
    /// </summary>
    public class SelectorViewModel : BasePopupViewModel
    {
        public SelectorViewModel(OrderListModernModel orderListModel, ISolutionGraph graph, IProductService productService)
        {
            var identifierService = ServiceLocator.Current.GetInstance<IEquipmentIdentifierService>();
            var content = new OrderListContentModel(graph, orderListModel, identifierService, productService);
            var root = content.GetSelectorRoot();
            SelectorTreeViewModels = new List<SelectorItemViewModel>();
            if (root != null)
            {
                SelectorTreeViewModels.Add(new SelectorItemViewModel(root, orderListModel));
            }

            // Leaves take their order state first, so the nodes above sum up the updated children.
            foreach (var item in SelectorTreeViewModels.SelectMany(tree => tree.GetAsFlatList()).Reverse())
            {
                item.UpdateSelectionStatus();
            }
        }

        public List<SelectorItemViewModel> SelectorTreeViewModels { get; }

        /// <summary>The order-state changes of the devices and article groups whose selection differs from the graph.</summary>
        internal IEnumerable<Cyravex.Base.Prism.SelectionTool.Commands.Business.ValueObjects.UpdateBusinessObjectProperty> GetOrderChanges()
        {
            return SelectorTreeViewModels
                .SelectMany(tree => tree.GetAsFlatList())
                .Where(item => item.Item != null && (item.Item.IsDevice || item.Item.IsArticleContainer)
                               && item.IsSelected.HasValue && item.IsSelected.Value != item.Item.IsOrder())
                .Select(item => item.Item.ChangeIsOrderPropertyData(item.IsSelected.Value))
                .ToList();
        }

        protected override void OnAcceptCommandExecute()
        {
            var changes = GetOrderChanges().ToList();
            if (changes.Any())
            {
                new UpdatePropertiesBusinessObjectsCommand { UpdateBusinessObjectsProperties = changes }.Execute(null);
            }

            base.OnAcceptCommandExecute();
        }

        public override void Dispose()
        {
            foreach (var tree in SelectorTreeViewModels)
            {
                tree.Dispose();
            }

            base.Dispose();
        }
    }
}
