/*
 * Backs a popup that asks the user to log in. LoginCommand opens a modal login dialog with a fresh
 * view model and listens to its events only while the dialog is shown. It then detaches, disposes
 * the view model and refreshes the mall login presenter. A successful login that delivers cookies
 * connects the commercial service to the mall under that login name.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.MallLogin.ValueObjects;
using System.Net;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.BaseModules.MallLogin;
using Cyravex.Base.Prism.SelectionTool.BaseModules.MallLogin.ViewModels;
using Cyravex.Base.Prism.SelectionTool.BaseModules.MallLogin.Views;
using Cyravex.Base.Services;
using static Cyravex.Business.GlobalConstants;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Windows.Prism.Popup;
using Microsoft.Practices.Prism.Commands;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.TstEcadExport.ViewModel
{
    internal class LoginInfoViewModel : BasePopupViewModel
    {
        private readonly ILocaleAppComponent _localeAppComponent;
        private readonly ICommercialService _commercialService;
        private readonly IPopupService _popupService;
        private readonly IStatisticsService _statisticsService;
        private readonly IMallLoginPresenter _mallLogin;
        
        public DelegateCommand LoginCommand { get; }

        public LoginInfoViewModel(ILocaleAppComponent localeAppComponent, ICommercialService commercialService, IPopupService popupService, IStatisticsService statisticsService)
        {
            _localeAppComponent = localeAppComponent;
            _commercialService = commercialService;
            _popupService = popupService;
            _statisticsService = statisticsService;
            _mallLogin = MallLoginFactory.GetMallLoginPresenter(popupService);

            LoginCommand = new DelegateCommand(OnLoginCommandExecute);
        }

        private void OnLoginCommandExecute()
        {
            var vm = new LoginMaskViewModel();
            vm.LoginLogoutChanged += OnLoginChanged;
            vm.Closed += OnLoginClosed;

            // The event handlers are attached only around this modal call and detached before
            // Dispose, so the short-lived login view model keeps no reference back to this popup.
            _popupService?.ShowModal<LoginBrowserDialog>(vm);

            // RecordAsync is not awaited, so recording the click does not hold up the cleanup that
            // follows.
            _statisticsService.RecordAsync(StatisticsEventIds.EcadExportLoginPopupLoginButtonClicked);
            
            vm.LoginLogoutChanged -= OnLoginChanged;
            vm.Closed -= OnLoginClosed;
            vm.Dispose();
            
            _mallLogin.Refresh();
        }

        private void OnLoginClosed(BasePopupViewModel sender, PopupCloseStates state, object args)
        {
            // Closing the login dialog also closes this popup with Ok and passes the dialog's view
            // model as the sender.
            ClosePopup(PopupCloseStates.Ok, sender);
        }

        private void OnLoginChanged(LoginStatus status, string loginName, CookieCollection cookies)
        {
            if (status != LoginStatus.Success) return;
            // Only a successful login that delivers cookies leads to a mall connection. Any other
            // status, or null cookies, is ignored.
            if (cookies is null) return;

            // The last argument prefixes the login name with "LOCAL-UID-", so the login name "abc"
            // becomes "LOCAL-UID-abc".
            _commercialService.ConnectWithMall(cookies, _localeAppComponent.CurrentCulture, loginName, $"LOCAL-UID-{loginName}");
        }
    }
}
