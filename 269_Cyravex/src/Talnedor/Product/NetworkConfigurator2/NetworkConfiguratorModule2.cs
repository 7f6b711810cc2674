/*
 * Prism module that wires up the second logical network configurator. Initialize builds a Services
 * bundle from the injected product service and solution graph, creates the logical plugin and its
 * configurator view model, and registers that view model with the navigation manager under a
 * module key. It then listens for two events matched on the same key. Selecting the module in a
 * project refreshes the view model, and unselecting it resets it. The constructor only stores
 * dependencies, so the handlers rely on Initialize having set the view model field first.
 */
using System;
using Cyravex.Base.Prism.SelectionTool;
using Cyravex.Base.SelectionTool.Message;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.SelectionTool.States;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Messaging;
using Cyravex.State;
using Cyravex.Talnedor.Product.NetworkConfigurator2.Plugins;
using Cyravex.Talnedor.Product.NetworkConfigurator2.Plugins.Logical;
using Cyravex.Talnedor.Product.NetworkConfigurator2.ViewModels;
using Cyravex.Windows.Prism;
using Cyravex.Base.Prism.SelectionTool.Services;

namespace Cyravex.Talnedor.Product.NetworkConfigurator2
{
    public class NetworkConfiguratorModule2 : Microsoft.Practices.Prism.Modularity.IModule
    {
        #region FIELDS

        private readonly INavigationManager _navigationManager;
        private readonly IMessenger _messenger;
        private readonly IStateMachineClientApplication _stateMachineClientApplication;
        private readonly ISolutionGraph _solutionGraph;
        private readonly IProductService _productService;

        /// <summary>
        /// Null until Initialize runs, and both handlers dereference it.
        /// </summary>
        private ViewModelBase _logical;

        #endregion

        #region CTOR

        public NetworkConfiguratorModule2(INavigationManager navigationManager, IMessenger messenger, IStateMachineClientApplication stateMachineClientApplication, ISolutionGraph solutionGraph, IProductService productService)
        {
            _navigationManager = navigationManager;
            _messenger = messenger;
            _stateMachineClientApplication = stateMachineClientApplication;
            _solutionGraph = solutionGraph;
            _productService = productService;
        }

        #endregion

        /// <summary>
        /// Get-only with no initialiser and never assigned, so it always reads false.
        /// </summary>
        public bool Active { get; }

        public void Initialize()
        {
            var services = new Services(_productService, _solutionGraph);
            var logicalNetworkPlugin = new LogicalNetworkPlugin(services);
            _logical = new Cyravex.Talnedor.Product.NetworkConfigurator2.ViewModels.ConfiguratorViewModel(logicalNetworkPlugin);
            // The same key string is compared in both handlers below. Changing it here without
            // changing it there stops the events from reaching the view model.
            _navigationManager.RegisterModule("LogicalNetworkConfigurator2", _logical);

            // Subscriptions are made after the view model exists, so no handler can see a null
            // view model once Initialize has finished.
            _stateMachineClientApplication.Subscribe<ModuleInProjectSelectedState>(OnModuleInProjectSelectedState);
            _messenger.Subscribe<AppModuleUnselectedTechMessage>(OnAppModuleUnselectedTechMessage);
        }

        private void OnAppModuleUnselectedTechMessage(AppModuleUnselectedTechMessage state)
        {
            if (state.AppModule == "LogicalNetworkConfigurator2")
            {
                _logical.Reset();
            }
        }

        private void OnModuleInProjectSelectedState(ModuleInProjectSelectedState state)
        {
            if (state.AppModule == "LogicalNetworkConfigurator2")
            {
                _logical.Refresh();
            }
        }
    }
}
