// OptimizeOrderListPopupViewModel: the order optimization dialog (ten-pack articles offered for the order items),
// written from OrderOptimizationManager and the ten-pack optimization helper.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.OptimizeOrderList.Models;
using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Helpers;
using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Model.Interface;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.ViewModels.Dialog
{
    /// <summary>
    /// Lists the packaging optimizations that apply to the order items; the user switches each on or off, and the
    /// optimized items replace the originals of the switched-on ones.
    /// </summary>
    internal class OptimizeOrderListPopupViewModel : BasePopupViewModel
    {
        private readonly OrderListModernModel _model;
        private readonly List<OrderListItem> _orderItems;
        private readonly ISolutionGraph _graph;

        public OptimizeOrderListPopupViewModel(OrderListModernModel model, IEnumerable<OrderListItem> orderItems, ISolutionGraph graph)
        {
            _model = model;
            _orderItems = orderItems?.ToList() ?? new List<OrderListItem>();
            _graph = graph;
            OptimizationItems = new ObservableCollection<OptimizationItem>();
        }

        public ObservableCollection<OptimizationItem> OptimizationItems { get; }

        /// <summary>The order items with the switched-on optimizations applied.</summary>
        public IEnumerable<OrderListItem> OptimizedOrderItems =>
            TenPackOptimizationHelper.ApplyOptimizationToOrderItems(OptimizationItems, _orderItems, _model.ProductService);

        /// <summary>Offers the optimizations of the order items' order numbers again, all switched on.</summary>
        public override void Refresh()
        {
            base.Refresh();
            OptimizationItems.Clear();
            var mlfbs = _orderItems.Select(item => item.Mlfb).Where(mlfb => !string.IsNullOrEmpty(mlfb)).Distinct();
            foreach (var optimizationItem in TenPackOptimizationHelper.GetTenPackOptimizationForMlfbs(mlfbs, _model.ProductService, false))
            {
                OptimizationItems.Add(optimizationItem);
            }
        }

        protected override bool OnOkCommandCanExecute()
        {
            return OptimizationItems.Any(item => item.ShouldOptimize);
        }

        /// <summary>Forgets the offered optimizations once the result is taken.</summary>
        public void Reset()
        {
            OptimizationItems.Clear();
        }
    }
}
