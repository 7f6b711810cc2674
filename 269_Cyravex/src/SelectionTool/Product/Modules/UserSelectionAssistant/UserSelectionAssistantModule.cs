/*
 * Prism module for the "UserSelectionAssistant" application module. Initialize builds its master
 * view model and registers it with the navigation manager under that name. It then wires the
 * model's lifecycle: a project-selected or portal-selected state for this module refreshes it, and
 * an unselected message for this module resets it. The subscriptions are made only after the view
 * model exists, so the handlers always find it set.
 */
using System;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool;
using Cyravex.Base.SelectionTool.Message;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.SelectionTool.States;
using Cyravex.Base.Text;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ComponentModel;
using Cyravex.Messaging;
using Cyravex.SelectionTool.Product.Modules.UserSelectionAssistant.ViewModels;
using Cyravex.State;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Microsoft.Practices.Prism.Modularity;
using Cyravex.Base.Prism.SelectionTool.Services;

namespace Cyravex.SelectionTool.Product.Modules.UserSelectionAssistant
{
    /// <summary>
    /// Module class for the user selection assistant module
    /// </summary>
    public class UserSelectionAssistantModule : IModule
    {
        private readonly IMessenger _messenger;
        private readonly INavigationManager _navigationManager;
        private readonly IStateMachineClientApplication _stateMachineClientApplication;
        private readonly ISolutionGraph _solutionGraph;
        /// <summary>
        /// Not readonly because it is assigned in Initialize rather than in the constructor.
        /// </summary>
        private MasterViewModel _masterViewModel;
        private readonly ITextAppComponent _textApp;
        private readonly ICommercialService _commercialService;
        private readonly IInfoWaitingPopUpService _waitingPopupService;
        private readonly IProductService _productService;
        private readonly ILocaleAppComponent _localeAppComponent;
        private readonly IDialogService _dialogService;
        private readonly IChangeTrackingService _changeTracking;
        private readonly IUserSelectionService _userSelectionService;
        private readonly IDeviceFactoryService _deviceFactoryService;

        /// <summary>
        /// Default constructor. Will be called by the system.
        /// </summary>
        /// <param name="navigationManager">Navigation service</param>
        /// <param name="messenger">Messaging service</param>
        /// <param name="stateMachineClientApplication">State machine application client. Dependency will be inject by the system.</param>
        /// <param name="solutionGraph">Solution graph</param>
        /// <param name="textApp">Provides the text strings of the application.</param>
        public UserSelectionAssistantModule(
            INavigationManager navigationManager,
            IMessenger messenger,
            IStateMachineClientApplication stateMachineClientApplication,
            ISolutionGraph solutionGraph,
            ITextAppComponent textApp,
            ICommercialService commercialService,
            IInfoWaitingPopUpService waitingPopupService,
            IProductService productService,
            ILocaleAppComponent localeAppComponent,
            IDialogService dialogService,
            IChangeTrackingService changeTracking,
            IUserSelectionService userSelectionService,
            IDeviceFactoryService deviceFactoryService)
        {
            _navigationManager = navigationManager;
            _messenger = messenger;
            _stateMachineClientApplication = stateMachineClientApplication;
            _solutionGraph = solutionGraph;
            _textApp = textApp;
            _commercialService = commercialService;
            _waitingPopupService = waitingPopupService;
            _productService = productService;
            _localeAppComponent = localeAppComponent;
            _dialogService = dialogService;
            _changeTracking = changeTracking;
            _userSelectionService = userSelectionService;
            _deviceFactoryService = deviceFactoryService;
        }

        /// <summary>
        /// Check whether the module is responsible.
        /// </summary>
        private static bool IsThisModule(string appModuleName)
        {
            // The same literal is used for registration in Initialize, so the two must stay
            // identical or the handlers ignore this module.
            return appModuleName == "UserSelectionAssistant";
        }

        private void OnAppModuleUnselectedTechMessage(AppModuleUnselectedTechMessage message)
        {
            // The predicate passed to Subscribe already filters on the module name; the handler
            // checks it again before resetting.
            if (IsThisModule(message.AppModule))
            {
                _masterViewModel.Reset();
            }
        }

        /// <summary>
        /// Portal and project selection both lead to the same RefreshViewModel path.
        /// </summary>
        private void OnModuleInPortalSelectedState(ModuleInPortalSelectedState state)
        {
            RefreshViewModel(state.AppModule);
        }

        private void OnModuleInProjectSelectedState(ApplicationModuleSelectedState state)
        {
            RefreshViewModel(state.AppModule);
        }

        private void RefreshViewModel(string appModule)
        {
            if (IsThisModule(appModule))
            {
                _masterViewModel.Refresh();
            }
        }

        /// <summary>
        /// Initialization method (for the prism Module interface)
        /// </summary>
        public void Initialize()
        {
            // The MasterViewModel here comes from this module's own ViewModels namespace and
            // receives the services injected into the constructor.
            _masterViewModel = new MasterViewModel(_navigationManager, _messenger, _solutionGraph, _textApp,
                _commercialService, _waitingPopupService, _productService, _localeAppComponent, _changeTracking,
                _dialogService, _userSelectionService, _deviceFactoryService);

            // The registration name must match IsThisModule so that state changes and messages
            // reach this view model.
            _navigationManager.RegisterModule("UserSelectionAssistant", _masterViewModel);

            // Each subscription filters by module name so the handlers only run for this module.
            _stateMachineClientApplication
                .Subscribe<ModuleInProjectSelectedState>(OnModuleInProjectSelectedState,
                    state => IsThisModule(state.AppModule));
            _stateMachineClientApplication
                .Subscribe<ModuleInPortalSelectedState>(OnModuleInPortalSelectedState,
                    state => IsThisModule(state.AppModule));

            // When this module is deselected, the view model is reset rather than refreshed.
            _messenger.Subscribe<AppModuleUnselectedTechMessage>(OnAppModuleUnselectedTechMessage,
                message => IsThisModule(message.AppModule));
        }
    }
}
