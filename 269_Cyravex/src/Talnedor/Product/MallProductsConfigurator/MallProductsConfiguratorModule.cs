// Prism module of the external (mall) product configurators (missing from the tree; the shell adds it to its module
// catalog): registers the configurator's view model for its application module and refreshes it when the module is
// selected for a device.
using Cyravex.Base.Prism.SelectionTool.Services;
using Cyravex.Base.SelectionTool.Message;
using Cyravex.Base.SelectionTool.States;
using Cyravex.Base.Text;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.States;
using Cyravex.Messaging;
using Cyravex.State;
using Cyravex.Talnedor.Product.MallProductsConfigurator.Core.Configurator;
using Cyravex.Talnedor.Product.MallProductsConfigurator.ViewModels;
using Microsoft.Practices.Prism.Modularity;

namespace Cyravex.Talnedor.Product.MallProductsConfigurator
{
    /// <summary>
    /// The container builds the module with its services. Initialize must run before any
    /// subscription callback can fire, because every callback uses _masterViewModel, which only
    /// Initialize creates.
    /// </summary>
    public class MallProductsConfiguratorModule : IModule
    {
        private readonly IStateMachineClientBusiness _businessStateMachineClient;
        private readonly IExternalConfiguratorService _configuratorService;
        private readonly IMessenger _messenger;
        private readonly INavigationManager _navigationManager;
        private readonly ISolutionGraph _solutionGraph;
        private readonly IStateMachineClientApplication _stateMachineClientApplication;
        private readonly ITextAppComponent _textAppComponent;
        /// <summary>
        /// Null until Initialize runs. After that, the navigation registration and all three
        /// subscriptions share this one instance.
        /// </summary>
        private MasterViewModel _masterViewModel;

        public MallProductsConfiguratorModule(INavigationManager navigationManager, IMessenger messenger, ISolutionGraph solutionGraph,
                                              ITextAppComponent textAppComponent, IExternalConfiguratorService configuratorService,
                                              IStateMachineClientApplication stateMachineClientApplication,
                                              IStateMachineClientBusiness stateMachineClientBusiness)
        {
            _navigationManager = navigationManager;
            _messenger = messenger;
            _solutionGraph = solutionGraph;
            _textAppComponent = textAppComponent;
            _configuratorService = configuratorService;
            _stateMachineClientApplication = stateMachineClientApplication;
            _businessStateMachineClient = stateMachineClientBusiness;
        }

        /// <summary>
        /// Handed to the view model as a delegate rather than a value, so each call reads the
        /// business state machine's current state. Any state other than DevicesSelectedState yields
        /// null.
        /// </summary>
        private Device GetSelectedDevice() => (_businessStateMachineClient.GetCurrentState() as DevicesSelectedState)?.Device;

        /// <summary>
        /// Filters state and message traffic by the application module name. Selecting or
        /// unselecting other modules never touches this view model.
        /// </summary>
        private static bool IsThisModule(string appModule) => appModule == MasterViewModel.ApplicationModuleName;

        public void Initialize()
        {
            _masterViewModel = new MasterViewModel(_configuratorService, GetSelectedDevice, _solutionGraph, _textAppComponent);
            _navigationManager.RegisterModule(MasterViewModel.ApplicationModuleName, _masterViewModel);

            // Selection in a project and selection in the portal both lead to a refresh. Both go
            // through one handler that takes the common base ApplicationModuleSelectedState.
            _stateMachineClientApplication.Subscribe<ModuleInProjectSelectedState>(OnModuleSelectedState, state => IsThisModule(state.AppModule));
            _stateMachineClientApplication.Subscribe<ModuleInPortalSelectedState>(OnModuleSelectedState, state => IsThisModule(state.AppModule));
            // Unselecting the module resets the view model instead of refreshing it. The message
            // is filtered by the same name check.
            _messenger.Subscribe<AppModuleUnselectedTechMessage>(message => _masterViewModel.Reset(), message => IsThisModule(message.AppModule));
        }

        /// <summary>
        /// The state's contents are ignored. The view model fetches the device itself through the
        /// GetSelectedDevice delegate.
        /// </summary>
        private void OnModuleSelectedState(ApplicationModuleSelectedState state) => _masterViewModel.Refresh();
    }
}
