/*
 * Creates one LimitsViewModel when the module is constructed and gives that same instance to two
 * print providers attached to the print manager, so printing is available before Initialize runs.
 * Initialize registers the view model with navigation under "Limits". It also subscribes to the
 * project- and portal-level module-selected states and to the module-unselected message, each
 * filtered to "Limits". A selected state makes the view model refresh, and the unselected message
 * makes it reset. The constructor must run first; Initialize builds a new view model only if the
 * field is null.
 */
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool;
using Cyravex.Base.SelectionTool.Message;
using Cyravex.Base.SelectionTool.Printing;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.SelectionTool.States;
using Cyravex.Base.Services;
using Cyravex.Base.Text;
using Cyravex.Base.Windows.SelectionTool;
using Cyravex.Business.Configuration;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ComponentModel;
using Cyravex.SelectionTool.Product.Limits.ViewModel;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Talnedor.Product.Limits.Printing;
using Cyravex.Messaging;
using Microsoft.Practices.Prism.Modularity;
using System;
using Cyravex.Base.Prism.SelectionTool.Services;

namespace Cyravex.Talnedor.Product.Limits
{
    public class LimitsModule : IModule
    {
        private readonly ICalculationServiceLocator _calculationServiceLocator;
        private readonly IChangeTrackingService _changeTrackingService;
        private readonly IMessenger _messenger;
        private readonly INavigationManager _navigationManager;
        private readonly IProductService _productService;
        private readonly ISolutionGraph _solutionGraph;
        private readonly IStateMachineClientApplication _stateMachineClientApplication;
        private readonly IPopupService _popupService;
        private readonly IStateMachineClientBusiness _stateMachineClientBusiness;
        private readonly IStatisticsService _statisticsService;
        /// <summary>
        /// Not readonly because Initialize may assign it; the print providers keep the instance
        /// passed at construction, so a replacement here would not reach them.
        /// </summary>
        private LimitsViewModel _limitsViewModel;

        public LimitsModule(
            INavigationManager navigationManager,
            IMessenger messenger,
            IProductService productService,
            ISolutionGraph solutionGraph,
            IChangeTrackingService changeTracking,
            ICalculationServiceLocator calculationServiceLocator,
            IPrintManager printManager,
            IStatisticsService statisticsService, IStateMachineClientBusiness stateMachineClientBusiness, IStateMachineClientApplication stateMachineClientApplication, IPopupService popupService, ITextAppComponent textAppComponent, IProductApplicationService productApplicationService, ILocaleAppComponent localeAppComponent, IConfiguration configuration)
        {
            _changeTrackingService = changeTracking;
            _calculationServiceLocator = calculationServiceLocator;
            _statisticsService = statisticsService;
            _navigationManager = navigationManager;
            _messenger = messenger;
            _productService = productService;
            _stateMachineClientBusiness = stateMachineClientBusiness;
            _stateMachineClientApplication = stateMachineClientApplication;
            _popupService = popupService;
            _calculationServiceLocator = calculationServiceLocator;
            _solutionGraph = solutionGraph;

            // Built in the constructor rather than in Initialize so the print providers below can
            // receive it; both providers and navigation share this one instance.
            _limitsViewModel = new LimitsViewModel(_productService, _stateMachineClientBusiness, _calculationServiceLocator, _solutionGraph, _changeTrackingService, _statisticsService, popupService);

            var limitsprint = new LimitsPrintProvider(_limitsViewModel, textAppComponent, productApplicationService, solutionGraph, localeAppComponent, configuration);
            // Both providers are built over the same view model, so printing and the on-screen
            // module read and refresh one shared instance.
            printManager.Attach(limitsprint);

            var limitDetailsPrintProvider = new LimitsDetailsPrintProvider(_limitsViewModel, textAppComponent, productApplicationService, solutionGraph, localeAppComponent, configuration);
            printManager.Attach(limitDetailsPrintProvider);
        }

        /// <summary>
        /// Resets the view model when the messenger reports that Limits was left; the name check
        /// repeats the subscription filter, so the handler stays correct even if subscribed without
        /// one.
        /// </summary>
        private void OnAppModuleUnselectedTechMessage(AppModuleUnselectedTechMessage message)
        {
            if (message.AppModule == "Limits")
            {
                _limitsViewModel.Reset();
            }
        }

        /// <summary>
        /// Serves both the project and portal selected-state subscriptions, so both state types
        /// must be assignable to ApplicationModuleSelectedState; each time Limits is selected, the
        /// view model refreshes.
        /// </summary>
        private void OnLimitsViewModelSelectedState(ApplicationModuleSelectedState state)
        {
            if (state.AppModule == "Limits")
            {
                _limitsViewModel.Refresh();
            }
        }

        public void Initialize()
        {
            if (_limitsViewModel == null)
            {
                // Uses the same arguments as the constructor's instance, but a view model created
                // here is not the one the print providers hold.
                _limitsViewModel = new LimitsViewModel(_productService, _stateMachineClientBusiness, _calculationServiceLocator, _solutionGraph, _changeTrackingService, _statisticsService, _popupService);
            }

            _navigationManager.RegisterModule("Limits", _limitsViewModel);
            // The filters, the handlers and the navigation registration all compare against the
            // literal "Limits", so renaming the module means changing every one of them together.
            _stateMachineClientApplication.Subscribe<ModuleInProjectSelectedState>(OnLimitsViewModelSelectedState, state => state.AppModule == "Limits");
            _stateMachineClientApplication.Subscribe<ModuleInPortalSelectedState>(OnLimitsViewModelSelectedState, state => state.AppModule == "Limits");
            _messenger.Subscribe<AppModuleUnselectedTechMessage>(OnAppModuleUnselectedTechMessage, message => message.AppModule == "Limits");
        }
    }
}
