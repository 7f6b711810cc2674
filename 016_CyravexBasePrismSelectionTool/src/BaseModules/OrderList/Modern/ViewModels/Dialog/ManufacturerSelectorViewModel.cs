/*
 * Backs a popup in which the user chooses which manufacturers to include. It builds a single root
 * ManufacturerSelectorItemViewModel with no manufacturer info, whose lazily created children are
 * the manufacturers. Their selection is seeded from the choices already stored under the
 * solution's selector root. Accept is always allowed and saves each manufacturer's selection state
 * and count back to the graph.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Helpers;
using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Model;
using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Model.Interface;
using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.SolutionGraphAbstraction;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ServiceLocation;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.ViewModels.Dialog
{
    public class ManufacturerSelectorViewModel : BasePopupViewModel
    {
        private List<ManufacturerSelectorItemViewModel> _selectorTreeViewModels;
        private readonly ISolutionGraph _graph;

        public ManufacturerSelectorViewModel(OrderListModernModel orderListModel, ISolutionGraph graph, IProductService productService)
        {
            _graph = graph;
            // A null ManufacturerInfo marks the root, and only such a node produces manufacturer
            // children.
            SelectorTreeViewModels.Add(new ManufacturerSelectorItemViewModel(null, 0, orderListModel, graph));

            var identifierService = ServiceLocator.Current.GetInstance<IEquipmentIdentifierService>();
            var orderListContentModel = new OrderListContentModel(graph, orderListModel, identifierService, productService);
            // Stored statuses are keyed by manufacturer name.
            IReadOnlyDictionary<string, bool> manufacturerSelectionStatuses = ManufacturerSelectionHelper.GetManufacturerSelections(orderListContentModel.GetSelectorRoot());

            var orderListSelectorRoot = SelectorTreeViewModels.FirstOrDefault();
            if (orderListSelectorRoot == null)
            {
                return;
            }

            // Manufacturers missing from the stored statuses count as selected: with {"A": false},
            // A is cleared and every other manufacturer is selected.
            if (manufacturerSelectionStatuses.Any())
            {
                foreach (var manufacturerViewModel in orderListSelectorRoot.Children)
                {
                    // Each assignment raises IsSelected on the child, so the root's OnChildChanged
                    // updates its tri-state.
                    manufacturerViewModel.IsSelected = !manufacturerSelectionStatuses.ContainsKey(manufacturerViewModel.ManufacturerInfo.Name) || manufacturerSelectionStatuses[manufacturerViewModel.ManufacturerInfo.Name];
                }
            }
            else
            {
                // With nothing stored yet, every manufacturer starts selected.
                foreach (var manufacturerViewModel in orderListSelectorRoot.Children)
                {
                    manufacturerViewModel.IsSelected = true;
                }
            }
        }

        /// <summary>
        /// The list is created on first access, so the constructor can add the root through this
        /// property.
        /// </summary>
        public List<ManufacturerSelectorItemViewModel> SelectorTreeViewModels => _selectorTreeViewModels ??= new List<ManufacturerSelectorItemViewModel>();

        protected override bool OnAcceptCommandCanExecute()
        {
            return true;
        }

        protected override void OnAcceptCommandExecute()
        {
            var orderListSelectorRoot = SelectorTreeViewModels.FirstOrDefault();
            if (orderListSelectorRoot == null)
            {
                return;
            }

            if (orderListSelectorRoot.ManufacturerInfo == null)
            {
              // Only the direct children are saved, each with its possibly null IsSelected and its
              // Count.
              var manufacturerSelections = orderListSelectorRoot.Children.Select(c => new ManufacturerSelection(c.ManufacturerInfo, c.IsSelected, c.Count));
              ManufacturerSelectionHelper.SaveManufacturerSelection(_graph, manufacturerSelections);
            }

            base.OnAcceptCommandExecute();
        }
    }
}
