/*
 * Builds one MasterViewModel for the "GlobalSettings" app module, registers it with the navigation
 * manager, and keeps it in step with that module being selected and unselected. The constructor
 * only stores the injected services. Initialize creates the view model from those services and
 * registers it under "GlobalSettings". It then subscribes to the project and portal selection
 * states, which call Refresh, and to the unselection message, which calls Reset. Each subscription
 * filters on the same "GlobalSettings" key, so other modules' events never reach the view model.
 */
using System;

using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool;
using Cyravex.Base.Prism.SelectionTool.Plugin.Product.LoadFeeder;
using Cyravex.Base.SelectionTool;
using Cyravex.Base.SelectionTool.Message;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.SelectionTool.States;
using Cyravex.Base.Text;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ComponentModel;
using Cyravex.DesignPatterns;
using Cyravex.Messaging;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Product.Dalrilin.GlobalSettings.ViewModels;
using Cyravex.Windows.Prism.Popup;

using Microsoft.Practices.Prism.Modularity;
using Cyravex.Base.Prism.SelectionTool.Services;

namespace Cyravex.Talnedor.Product.Dalrilin
{
    public class GlobalSettingsModule : IModule
    {
        private readonly IChangeTrackingService _changeTracking;

        private readonly IInternalMainCircuitEnvironment _environment;

        private readonly ILocaleAppComponent _localeAppComponent;

        private readonly IMessenger _messenger;

        private readonly INavigationManager _navigationManager;

        private readonly IStateMachineClientApplication _stateMachineClientApplication;

        private readonly ITextAppComponent _textAppComponent;

        private readonly ICommercialService _commercialService;

        private readonly IDialogService _dialogService;

        private readonly IInfoWaitingPopUpService _infoWaitingPopupService;

        private readonly IPopupService _popupService;

        /// <summary>
        /// Stays null until Initialize runs; the handlers below dereference it, and they are only
        /// subscribed after it has been set.
        /// </summary>
        private MasterViewModel _mainViewModel;

        private readonly IUserSelectionService _userSelectionService;

        public GlobalSettingsModule(
            ITextAppComponent textAppComponent,
            INavigationManager navigationManager,
            IStateMachineClientApplication stateMachineClientApplication,
            IMessenger messenger,
            IInternalMainCircuitEnvironment environment,
            IChangeTrackingService changeTracking,
            ICommercialService commercialService,
            ILocaleAppComponent localeAppComponent,
            IUserSelectionService userSelectionService,
            IDialogService dialogService,
            IInfoWaitingPopUpService infoWaitingPopupService,
            IPopupService popupService)
        {
            _textAppComponent = textAppComponent;
            _navigationManager = navigationManager;
            _stateMachineClientApplication = stateMachineClientApplication;
            _messenger = messenger;
            _environment = environment;
            _changeTracking = changeTracking;
            _localeAppComponent = localeAppComponent;
            _userSelectionService = userSelectionService;
            _commercialService = commercialService;
            _dialogService = dialogService;
            _infoWaitingPopupService = infoWaitingPopupService;
            _popupService = popupService;
        }

        /// <summary>
        /// Clears the view model when the module is left. The name check repeats the subscription
        /// filter, so a direct call with another module name does nothing.
        /// </summary>
        private void OnAppModuleUnselectedTechMessage(AppModuleUnselectedTechMessage message)
        {
            if (message.AppModule == "GlobalSettings")
            {
                _mainViewModel.Reset();
            }
        }

        /// <summary>
        /// Shared handler for both the project and the portal selection states, so either way of
        /// entering the module refreshes the same view model.
        /// </summary>
        private void OnViewModelSelectedState(ApplicationModuleSelectedState state)
        {
            if (state.AppModule == "GlobalSettings")
            {
                _mainViewModel.Refresh();
            }
        }

        #region Implementation of IModule

        public void Initialize()
        {
            // The null check makes a second Initialize call reuse the existing view model. The
            // registration and the three subscriptions below still run again on every call.
            if (_mainViewModel == null)
            {
                _mainViewModel = new MasterViewModel(_userSelectionService, _environment, _changeTracking, _textAppComponent, _commercialService, _dialogService, _infoWaitingPopupService, _localeAppComponent, _popupService);
            }

            // The key must equal the literal used in the filters and handlers, or navigation and
            // event handling would refer to different modules.
            _navigationManager.RegisterModule("GlobalSettings", _mainViewModel);

            // The filter casts the state to ApplicationModuleSelectedState to read its AppModule,
            // so the state must be of that type or the cast throws.
            _stateMachineClientApplication.Subscribe<ModuleInProjectSelectedState>(
                OnViewModelSelectedState,
                state => ((ApplicationModuleSelectedState)state).AppModule == "GlobalSettings");

            _stateMachineClientApplication.Subscribe<ModuleInPortalSelectedState>(
                OnViewModelSelectedState,
                state => ((ApplicationModuleSelectedState)state).AppModule == "GlobalSettings");

            // Unselection arrives over the messenger rather than the state machine, and it
            // triggers Reset instead of Refresh.
            _messenger.Subscribe<AppModuleUnselectedTechMessage>(
                OnAppModuleUnselectedTechMessage,
                message => message.AppModule == "GlobalSettings");
        }

        #endregion Implementation of IModule
    }
}
