/*
 * Supplies the UI-layer service registrations for a BootstrapperBase built from an IAppLaunch.
 */
using Cyravex.Base.Prism.SelectionTool.Popups.Presenter;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.Services;
using Cyravex.Base.Tracking.Services;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Logging;
using Cyravex.SelectionTool.Platform.Siemens.Statistics;
using Cyravex.SelectionTool.Platform.Siemens.Update;
using Cyravex.Windows.Prism.Popup;
using Microsoft.Practices.Unity;


// ReSharper disable once CheckNamespace
namespace Cyravex.SelectionTool.MainUIModule
{
    internal class UiBootstrapper : BootstrapperBase
    {
        public UiBootstrapper(IAppLaunch appLaunch) : base(appLaunch) { }


        /// <summary>
        /// Pairs each UI service interface with its implementation through the base's
        /// RegisterContainerLifetime. The keyboard, dialog and popup services registered here are
        /// also among the parameters of Shell's constructor.
        /// </summary>
        protected override void ConfigureUiServices()
        {
            RegisterContainerLifetime<IKeyboardService, UiKeyboardService>();
            RegisterContainerLifetime<IInfoWaitingPopUpService, InfoWaitingPopUpService>();
            RegisterContainerLifetime<IStatisticsService, StatisticsService>();
            RegisterContainerLifetime<IDialogService, DialogService>();
            RegisterContainerLifetime<IPopupService, PopupService>();
            RegisterContainerLifetime<ITrackingService, TstTrackingService>();
            RegisterContainerLifetime<Base.Windows.Prism.IDispatcher, Base.Windows.Prism.Dispatcher>();
            RegisterContainerLifetime<IPostponeUpdateService, PostponeUpdateService>();
            RegisterContainerLifetime<IDesktopNewsPopUpPresenter, DesktopNewsPopUpPresenter>();
        }
    }
}
