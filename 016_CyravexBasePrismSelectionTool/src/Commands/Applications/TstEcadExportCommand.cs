/*
 * Starts the online ECAD export. CanExecute needs a solution graph with a Solution node and an
 * internet connection. ExecuteAsync then requires a login and shows a waiting popup while it asks
 * the export service whether it is available at the current location. It ends by showing either a
 * geo-blocking message or the modal export popup on the solution graph. All services are resolved
 * from the service locator when the command is constructed.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.MallLogin.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.BaseModules.MallLogin;
using Cyravex.Base.Prism.SelectionTool.BaseModules.MallLogin.ViewModels;
using Cyravex.Base.Prism.SelectionTool.BaseModules.TstEcadExport;
using Cyravex.Base.Prism.SelectionTool.BaseModules.TstEcadExport.View;
using Cyravex.Base.Prism.SelectionTool.BaseModules.TstEcadExport.ViewModel;
using Cyravex.Base.Prism.SelectionTool.Commands.Helpers;
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Logging;
using Cyravex.ServiceLocation;
using Cyravex.Text;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Windows.Prism.Popup.Controls;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Applications;

public class TstEcadExportCommand : ApplicationCommand
{
    private readonly ITstEcadExportService _exportService = global::Cyravex.ServiceLocation.ServiceLocator.Current.GetInstance<ITstEcadExportService>();
    private readonly ICommercialService _commercialService = global::Cyravex.ServiceLocation.ServiceLocator.Current.GetInstance<ICommercialService>();
    private readonly IPopupService _popupService = global::Cyravex.ServiceLocation.ServiceLocator.Current.GetInstance<IPopupService>();
    private readonly IProductService _productService = global::Cyravex.ServiceLocation.ServiceLocator.Current.GetInstance<IProductService>();
    private readonly IPluginGraphAccessorFactory _pluginGraphAccessorFactory = global::Cyravex.ServiceLocation.ServiceLocator.Current.GetInstance<IPluginGraphAccessorFactory>();
    private readonly IPluginRepository _pluginRepository = global::Cyravex.ServiceLocation.ServiceLocator.Current.GetInstance<IPluginRepository>();
    private readonly ITextProvider<string> _textProvider = global::Cyravex.ServiceLocation.ServiceLocator.Current.GetInstance<ITextProvider<string>>();

    public override bool CanExecute(object parameter)
    {
        return SolutionGraph != null && SolutionGraph.Nodes.OfType<Solution>().Any() && _commercialService.CheckInternetConnection();
    }

    /// <summary>
    /// Because this is async void, exceptions from ExecuteAsync are caught and logged here instead
    /// of reaching the caller.
    /// </summary>
    public override async void Execute(object parameter)
    {
        try
        {
            await ExecuteAsync();
        }
        catch (Exception e)
        {
            GLog.Error(e);
        }
    }

    public async Task ExecuteAsync()
    {
        // Stops before any waiting popup appears if the service is not available and the login
        // popup does not report success.
        if (!CheckLogin())
            return;

        var waitingPopup = global::Cyravex.ServiceLocation.ServiceLocator.Current.GetInstance<IInfoWaitingPopUpService>();
        waitingPopup.StartWaitingPopUp("Dt.WebClient.Waiting", _textProvider, null);

        bool hasServiceAvailability;
        // The waiting popup is closed on every path: before rethrowing an availability failure,
        // before the geo-blocking message, and before the export popup opens.
        try
        {
            hasServiceAvailability = await _exportService.IsAvailableInCurrentLocation();
        }
        catch
        {
            waitingPopup.StopWaitingPopUp();
            throw;
        }
        if(!hasServiceAvailability)
        {
            waitingPopup.StopWaitingPopUp();
            ShowGeoBlockingMessage();
            return;
        }
        waitingPopup.StopWaitingPopUp();
        
        var exportPopUpViewModel = new ExportPopupViewModel(_popupService, _productService, _pluginGraphAccessorFactory, _pluginRepository, _textProvider, _exportService, SolutionGraph);
        _popupService?.ShowModal<ExportPopup>(exportPopUpViewModel);
    }

    private void ShowGeoBlockingMessage()
    {
        _popupService.ShowMessage(TextProvider.GetText("InformationPopup.Title"),
            TextProvider.GetText("TstEcadExport.GeoBlockingPopup.Message"), PopupButtons.OK, PopupIcon.None);
    }

    private bool CheckLogin()
    {
        // An available export service counts as logged in, so the login popup is skipped.
        if (_exportService.IsServiceAvailable())
            return true;
        
        var loginInfoViewModel = new LoginInfoViewModel(LocaleAppComponent, _commercialService, _popupService, StatisticsService);
        var result = _popupService?.ShowModal<LoginInfoPopup>(loginInfoViewModel);
        // Only a LoginMaskViewModel reporting LoginStatus.Success counts as success. A null
        // result, which includes the case of a missing popup service, gives false, as does any
        // other result type or status.
        return result?.ResultInfos is LoginMaskViewModel { CurrentLoginStatus: LoginStatus.Success };
    }
}
