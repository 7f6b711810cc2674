/*
 * Popup shown after a successful mall login unless HidePriceModeNotification is set. Closing it
 * opens the options at the price settings header and then runs OkCommand.
 */
using System.Windows.Input;
using Cyravex.Base.Prism.SelectionTool.Commands.Applications;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.ServiceLocation;
using Cyravex.Windows.Prism.Popup;
using Microsoft.Practices.Prism.Commands;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.MallLogin.ViewModels;

public class PriceModeNotificationViewModel : BasePopupViewModel
{
	private readonly IAppSettings _appSettings;

	public PriceModeNotificationViewModel()
	{
		_appSettings = ServiceLocator.Current.GetInstance<IAppSettings>();
		ClosePopupCommand = new DelegateCommand(() =>
		{
			new ShowOptionsCommand().Execute("Settings.Headers.PriceSettings");
			OkCommand.Execute();
		});
	}

	public ICommand ClosePopupCommand { get; }

	/// <summary>
	/// Has no local state. Each toggle writes directly to the app settings, which MasterViewModel
	/// checks before showing this popup.
	/// </summary>
	public bool HidePriceModeNotification
	{
		get => _appSettings.HidePriceModeNotification;
		set => _appSettings.HidePriceModeNotification = value;
	}
}
