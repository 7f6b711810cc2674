/*
 * Returns null when the located editions service reports an enabled edition that is the EGH
 * edition, and otherwise a new MasterViewModel bound to the given popup service, so callers must
 * handle null.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.MallLogin.ViewModels;
using Cyravex.Business.SelectionTool.Services.Editions;
using Cyravex.ServiceLocation;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.MallLogin;

public static class MallLoginFactory
{
	public static IMallLoginPresenter GetMallLoginPresenter(IPopupService popupService)
	{
		IEditionsService instance = ServiceLocator.Current.GetInstance<IEditionsService>();
		if (instance != null && instance.IsSomeEditionEnable && instance.IsEghEdition)
		{
			return null;
		}
		return new MasterViewModel(popupService);
	}
}
