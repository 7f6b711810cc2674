/*
 * Prism module that builds the article selector's master view model and connects it to navigation,
 * application state changes and messages. Initialize creates one MasterViewModel from the injected
 * services plus a fresh solution graph from the factory. It registers that view model with the
 * navigation manager under its module name and then subscribes three handlers. Entering the module
 * from a project or from the portal makes the view model rebuild through Refresh, while an
 * AppModuleUnselectedTechMessage for the same module makes it Reset. Every handler reads
 * _masterViewModel, so all of them depend on Initialize having run first.
 */
#region Using

using System;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool;
using Cyravex.Base.SelectionTool.Message;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.SelectionTool.States;
using Cyravex.Base.Services;
using Cyravex.Base.Text;
using static Cyravex.Business.GlobalConstants;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ComponentModel;
using Cyravex.SelectionTool.Platform.Factories;
using Cyravex.Messaging;
using Cyravex.State;
using Cyravex.Talnedor.Product.ArticleSelector.ViewModels;
using Microsoft.Practices.Prism.Modularity;
using Cyravex.Base.Prism.SelectionTool.Services;
using IMessenger = Cyravex.Messaging.IMessenger;

#endregion

namespace Cyravex.Talnedor.Product.ArticleSelector
{
    public class ArticleSelectorModule : IModule
    {
        #region Fields

        private readonly IMessenger _messenger;

        private readonly IProductService _productService;

        private readonly IFactory<ISolutionGraph> _solutionGraphFactory;

        private readonly ITextAppComponent _textAppComponent;
        private readonly IStatisticsService _statisticsService;

        private readonly IStateMachineClientBusiness _stateMachineClientBusiness;

        private readonly IStateMachineClientApplication _stateMachineClientApplication;

        private readonly IIpcService _ipcService;

        private readonly IChangeTrackingService _changeTracking;

        private readonly ICommercialService _commercialService;

        private readonly ILocaleAppComponent _localeAppComponent;

        private readonly INavigationManager _navigationManager;

        private readonly IGroupService _groupService;

        #endregion Fields

        /// <summary>
        /// Assigned only in Initialize and kept for the life of the module; it is null until then,
        /// and every handler below dereferences it.
        /// </summary>
        private MasterViewModel _masterViewModel;

        #region Constructors

        /// <summary>
        /// Only stores the injected services; the view model is built later in Initialize, which
        /// also takes a new solution graph from _solutionGraphFactory.
        /// </summary>
        public ArticleSelectorModule(IStateMachineClientBusiness stateMachineClientBusiness, IStateMachineClientApplication stateMachineClientApplication,
            IIpcService ipcService, IChangeTrackingService changeTracking, ICommercialService commercialService,
            ILocaleAppComponent localeAppComponent, IMessenger messenger, IProductService productService, IFactory<ISolutionGraph> solutionGraphFactory,
            ITextAppComponent textAppComponent, IStatisticsService statisticsService, INavigationManager navigationManager, IGroupService groupService)
        {
            _navigationManager = navigationManager;
            _groupService = groupService;
            _messenger = messenger;
            _productService = productService;
            _solutionGraphFactory = solutionGraphFactory;
            _textAppComponent = textAppComponent;
            _statisticsService = statisticsService;
            _stateMachineClientBusiness = stateMachineClientBusiness;
            _stateMachineClientApplication = stateMachineClientApplication;
            _ipcService = ipcService;
            _changeTracking = changeTracking;
            _commercialService = commercialService;
            _localeAppComponent = localeAppComponent;
        }

        #endregion

        #region Global

        /// <summary>
        /// Leaving the module resets the view model instead of rebuilding it. The name check
        /// repeats the subscription filter in Initialize, so a message for another module does
        /// nothing even if delivered.
        /// </summary>
        private void OnAppModuleUnselectedTechMessage(AppModuleUnselectedTechMessage message)
        {
            if (message.AppModule == MasterViewModel.ApplikationModuleName)
            {
                _masterViewModel.Reset();
            }
        }

        /// <summary>
        /// Subscribed for ModuleInPortalSelectedState but typed on ApplicationModuleSelectedState,
        /// since it only needs the AppModule name; it shares RefreshViewModel with the
        /// project-selected handler, so both paths end in the same full Refresh.
        /// </summary>
        private void OnModuleInPortalSelectedState(ApplicationModuleSelectedState state)
        {
            RefreshViewModel(state.AppModule);
        }

        private void OnModuleInProjectSelectedState(ApplicationModuleSelectedState state)
        {
            RefreshViewModel(state.AppModule);
        }

        /// <summary>
        /// Single guard for both state handlers: only the name held in
        /// MasterViewModel.ApplikationModuleName triggers a Refresh, which recreates the article
        /// selector presenter.
        /// </summary>
        private void RefreshViewModel(string appModule)
        {
            if (appModule == MasterViewModel.ApplikationModuleName)
            {
                _masterViewModel.Refresh();
            }
        }

        #endregion Global

        #region IModule

        /// <summary>
        /// Called when a module is initialized.
        /// </summary>
        public void Initialize()
        {
            // Create() is called once here, so the view model keeps one solution graph for as long
            // as the module lives.
            _masterViewModel = new MasterViewModel(_stateMachineClientBusiness, _stateMachineClientApplication, _ipcService,
                _changeTracking, _commercialService, _localeAppComponent, _messenger, _productService, _solutionGraphFactory.Create(),
                _textAppComponent, _statisticsService, _groupService);
            // Registered under the same name that the subscription filters below compare against.
            _navigationManager.RegisterModule(MasterViewModel.ApplikationModuleName, _masterViewModel);
            // The filter lambdas let the state machine client and messenger skip notifications for
            // other modules; the handlers check the name a second time.
            _stateMachineClientApplication.Subscribe<ModuleInProjectSelectedState>(
                OnModuleInProjectSelectedState, state => state.AppModule == MasterViewModel.ApplikationModuleName);
            _stateMachineClientApplication.Subscribe<ModuleInPortalSelectedState>(
                OnModuleInPortalSelectedState, state => state.AppModule == MasterViewModel.ApplikationModuleName);
            _messenger.Subscribe<AppModuleUnselectedTechMessage>(
                OnAppModuleUnselectedTechMessage, message => message.AppModule == MasterViewModel.ApplikationModuleName);
        }

        #endregion
    }
}
