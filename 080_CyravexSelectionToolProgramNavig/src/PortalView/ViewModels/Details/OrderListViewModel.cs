/*
 * Portal entry for the order list that observes the change-tracking manager and re-announces its
 * order count on every update.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Model.Interface;
using Cyravex.ServiceLocation;
using Cyravex.ComponentModel;
using Cyravex.DesignPatterns;

namespace Cyravex.SelectionTool.Program.Navigation.PortalView.ViewModels.Details;

internal class OrderListViewModel : AppItemViewModel, IObserver
{
	private readonly IOrderListService _orderListService;

	public OrderListViewModel() : base("OrderList")
	{
		_orderListService = ServiceLocator.Current.GetInstance<IOrderListService>();
		var changeTrackingService = ServiceLocator.Current.GetInstance<IChangeTrackingService>();

		ShowSave = true;
		// Attached once in the constructor; every notification from the manager arrives in
		// ObserverSubjectUpdated.
		changeTrackingService.Manager.Attach(this);
	}

	public string AllExportQuantity
	{
		get
		{
			var orderCount = _orderListService.GetOrderCount();

			// Counts up to 99 show as digits; 100 or more show as ">99".
			return orderCount <= 99
				? orderCount.ToString()
				: ">99";
		}
	}

	public void ObserverSubjectUpdated(object sender, object arg)
	{
		RaisePropertyChanged(nameof(AllExportQuantity));
	}
}
