/*
 * Hands out the order list presenter as an IOrderListModernPresenter, so callers depend only on
 * the interface while this factory picks the concrete view model.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Model;
using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Model.Interface;
using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.ViewModels;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern
{
	public static class OrderListPresenterFactory
	{
		public static IOrderListModernPresenter GetOrderListPresenter(OrderListModernModel orderListModel, ISolutionGraph graph, IPopupService popupService, IExtendedExchangeOptionStatisticService eeoStatisticService, IProductService productService)
		{
			// All five arguments are passed unchanged and in the same order to
			// OrderListModernMasterViewModel; no null checks happen here.
			return new OrderListModernMasterViewModel(orderListModel, graph, popupService, eeoStatisticService, productService);
		}
	}
}
