/*
 * Ties a MainViewModel to a popup and closes that popup whenever the application state machine
 * reports any state change; the subscription made during construction is removed again in Dispose.
 */
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Logging;
using Cyravex.ServiceLocation;
using Cyravex.State;
using Cyravex.SelectionTool.Product.ProductSearch;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.SelectionTool.Product.ProductSearch.ViewModels;

internal class PopupWrapperViewModel : BasePopupViewModel
{
	private readonly IStateMachineClientApplication _applicationStateClient;

	public MainViewModel ProductSearchPresenter { get; }

	public PopupWrapperViewModel(MainViewModel productSearchPresenter)
	{
		ProductSearchPresenter = productSearchPresenter;
		_applicationStateClient = ServiceLocator.Current.GetInstance<IStateMachineClientApplication>();
		Init();
	}

	public override void Dispose()
	{
		base.Dispose();
		_applicationStateClient.Unsubscribe<IState>(OnApplicationStateChanged);
	}

	private void Init()
	{
		// With no presenter the error is only logged and no state subscription is made, so state
		// changes never close this popup.
		if (ProductSearchPresenter == null)
		{
			GLog.Error(this, new ProductSearchException("product serach area is null or empty."));
		}
		else
		{
			_applicationStateClient.Subscribe<IState>(OnApplicationStateChanged);
		}
	}

	private void OnApplicationStateChanged(IState state)
	{
		ClosePopup(PopupCloseStates.None);
	}
}
