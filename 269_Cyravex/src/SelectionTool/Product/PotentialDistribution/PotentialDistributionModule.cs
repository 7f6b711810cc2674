/*
 * Wires the potential distribution screen into the application. The constructor stores the
 * services and at once attaches a print provider to the print manager. Initialize then builds the
 * single PotentialDistributionViewModel and registers it with the navigation manager under its
 * module name. It also subscribes to two module-selected states, which refresh the view model, and
 * to a module-unselected message, which resets it. Every subscription is filtered to this module's
 * name. Initialize must run before any of these callbacks fire, because the handlers use the view
 * model field that Initialize assigns.
 */
using Cyravex.Base.Prism.SelectionTool.Services;
namespace Cyravex.SelectionTool.Product.PotentialDistribution
{
    using System;
    using Base.Locale;
    using Base.Prism.SelectionTool;
    using Base.SelectionTool.Message;
    using Base.SelectionTool.Printing;
    using Base.SelectionTool.Services;
    using Base.SelectionTool.States;
    using Base.Services;
    using Base.Text;
    using Base.Tracking;
    using Base.Windows.SelectionTool;
    using Cyravex.Business.Configuration;
    using Cyravex.Business.SelectionTool.Model;
    using Cyravex.Business.SelectionTool.Services;
    using ComponentModel;
    using Cyravex.Messaging;
    using Microsoft.Practices.Prism.Modularity;
    using Windows.Clipboard;
    using ViewModel;

    /// <summary>
    /// Prism module entry point; it only connects services, and all screen logic stays in the view
    /// model.
    /// </summary>
    public class PotentialDistributionModule : IModule
    {
        #region private

        private readonly IChangeTrackingService _changeTrackingService;
        private readonly ILocaleAppComponent _localeAppComponent;
        private readonly IMessenger _messenger;
        private readonly INavigationManager _navigationManager;
        private readonly IStateMachineClientApplication _stateMachineClientApplication;
        private readonly IStatisticsService _statisticsService;
        /// <summary>
        /// Not readonly because it is assigned in Initialize rather than in the constructor; it
        /// stays null until then.
        /// </summary>
        private PotentialDistributionViewModel _potentialDistributionViewModel;
        private readonly IClipboard _clipboard;

        #endregion

        /// <summary>
        /// The solution graph, product services, text component and configuration are not stored;
        /// they are passed straight into the print provider.
        /// </summary>
        public PotentialDistributionModule(IChangeTrackingService changeTrackingService,
                                           INavigationManager navigationManager,
                                           IMessenger messenger,
                                           IStatisticsService statisticsService,
                                           ILocaleAppComponent localeAppComponent,
                                           IPrintManager printManager,
                                           IStateMachineClientApplication stateMachineClientApplication,
                                           IClipboard clipboard,
                                           ISolutionGraph solutionGraph,
                                           IProductService productService,
                                           IProductApplicationService productApplicationService,
                                           ITextAppComponent textAppComponent,
                                           IConfiguration configuration)
        {
            _changeTrackingService = changeTrackingService;
            _navigationManager = navigationManager;
            _messenger = messenger;
            _statisticsService = statisticsService;
            _localeAppComponent = localeAppComponent;
            _stateMachineClientApplication = stateMachineClientApplication;
            _clipboard = clipboard;
            // Printing is registered during construction, so it is in place independently of
            // whether Initialize has run yet.
            printManager.Attach(new Cyravex.Talnedor.Product.PotentialDistribution.Printing.PotentialDistributionPrintProvider(solutionGraph,
                                                                                productService,
                                                                                productApplicationService,
                                                                                textAppComponent, configuration)
            );

          
        }
        #region private
        /// <summary>
        /// The subscription filter already passes only this module's name; the switch repeats that
        /// check, so any other module name leaves the view model untouched.
        /// </summary>
        private void OnAppModuleUnselectedTechMessage(AppModuleUnselectedTechMessage message)
        {
            switch (message.AppModule)
            {
            case PotentialDistributionViewModel.ApplikationModuleName:
                _potentialDistributionViewModel.Reset();
                break;
            }
        }

        /// <summary>
        /// Portal and project selection are handled the same way; both states are passed on as the
        /// shared ApplicationModuleSelectedState.
        /// </summary>
        private void OnModuleInPortalSelectedState(ModuleInPortalSelectedState state)
        {
            RefreshViewModel(state);
        }

        private void OnModuleInProjectSelectedState(ModuleInProjectSelectedState state)
        {
            RefreshViewModel(state);
        }

        /// <summary>
        /// Refreshes only when the state names this module; other module names fall through the
        /// switch and do nothing.
        /// </summary>
        private void RefreshViewModel(ApplicationModuleSelectedState state)
        {
            switch (state.AppModule)
            {
                case PotentialDistributionViewModel.ApplikationModuleName:
                    _potentialDistributionViewModel.Refresh();
                    break;
            }
        }
        #endregion
        #region public

        /// <summary>
        /// The view model must exist before RegisterModule and before the subscriptions, because
        /// their handlers call Refresh and Reset on it.
        /// </summary>
        public void Initialize()
        {
            _potentialDistributionViewModel = new PotentialDistributionViewModel(_changeTrackingService,
                                                                          _statisticsService,
                                                                          _localeAppComponent,
                                                                          _clipboard);

            _navigationManager.RegisterModule(PotentialDistributionViewModel.ApplikationModuleName,
                                              _potentialDistributionViewModel
            );
            // The predicate limits delivery to states whose AppModule equals this module's name,
            // so selecting another module does not rebuild this view.
            _stateMachineClientApplication.Subscribe<ModuleInProjectSelectedState>(OnModuleInProjectSelectedState,
                                                                                   state =>
                                                                                       state.AppModule ==
                                                                                       PotentialDistributionViewModel
                                                                                           .
                                                                                           ApplikationModuleName
            );

            // The same filter is applied when the module is selected from the portal rather than
            // from a project.
            _stateMachineClientApplication.Subscribe<ModuleInPortalSelectedState>(OnModuleInPortalSelectedState,
                                                                                  state =>
                                                                                      state.AppModule ==
                                                                                      PotentialDistributionViewModel
                                                                                          .
                                                                                          ApplikationModuleName
            );

            // Leaving the module calls Reset, which detaches change tracking and disposes the rack
            // view models that Refresh built.
            _messenger.Subscribe<AppModuleUnselectedTechMessage>(OnAppModuleUnselectedTechMessage,
                                                                 message => message.AppModule ==
                                                                            PotentialDistributionViewModel
                                                                                .
                                                                                ApplikationModuleName
            );
        
     

    }
#endregion
    }
}
