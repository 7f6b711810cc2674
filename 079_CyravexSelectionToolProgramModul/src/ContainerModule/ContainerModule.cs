/*
 * Plugs the container area into the Prism module system. Initialize builds one
 * ContainerModuleViewModel from the injected navigation, product, graph-factory and business state
 * services, and registers it with the navigation manager under its module name. It then wires two
 * subscriptions that drive that view model: a ModuleInPortalSelectedState for that name makes it
 * refresh, and an AppModuleUnselectedTechMessage for that name makes it reset. The application
 * state client and the messenger serve only these subscriptions and are not handed to the view
 * model. Initialize must run before either event arrives, because both handlers dereference the
 * view model field it assigns.
 */
using Cyravex.Base.Prism.SelectionTool;
using Cyravex.Base.SelectionTool.Message;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.Windows.SelectionTool;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.Factories;
using Cyravex.SelectionTool.Program.Modules.ContainerModule.ViewModels;
using Cyravex.Messaging;
using Microsoft.Practices.Prism.Modularity;
using Cyravex.Base.SelectionTool.States;
using Cyravex.Base.Prism.SelectionTool.Services;

namespace Cyravex.SelectionTool.Program.Modules.ContainerModule
{
    public class ContainerModule : IModule
    {
        #region Fields

        /// <summary>
        /// Assigned in Initialize rather than the constructor, so it stays null until Prism
        /// initializes the module.
        /// </summary>
        private ContainerModuleViewModel _containerModuleViewModel;
        private readonly INavigationManager _navigationManager;
        private readonly IProductApplicationService _productApplicationService;
        private readonly IProductService _productService;
        private readonly IFactory<ISolutionGraph> _solutionGraphFactory;
        private readonly IStateMachineClientBusiness _stateMachineClientBusiness;
        private readonly IStateMachineClientApplication _stateMachineClientApplication;
        private readonly IMessenger _messenger;

        #endregion Fields

        #region Constructors

        public ContainerModule(INavigationManager navigationManager, IProductApplicationService productApplicationService,
            IProductService productService, IFactory<ISolutionGraph> solutionGraphFactory,
            IStateMachineClientBusiness stateMachineClientBusiness,
            IStateMachineClientApplication stateMachineClientApplication, IMessenger messenger)
        {
            _navigationManager = navigationManager;
            _productApplicationService = productApplicationService;
            _productService = productService;
            _solutionGraphFactory = solutionGraphFactory;
            _stateMachineClientBusiness = stateMachineClientBusiness;
            _stateMachineClientApplication = stateMachineClientApplication;
            _messenger = messenger;
        }

        #endregion Constructors

        #region Methods

        #region Public

        public void Initialize()
        {
            _containerModuleViewModel = new ContainerModuleViewModel(_navigationManager, _productApplicationService,
                _productService, _solutionGraphFactory, _stateMachineClientBusiness);

            _navigationManager.RegisterModule(ContainerModuleViewModel.ApplikationModuleName, _containerModuleViewModel);

            _stateMachineClientApplication.Subscribe<ModuleInPortalSelectedState>(OnDeviceOverviewModuleSelectedState,
                state => state.AppModule == ContainerModuleViewModel.ApplikationModuleName);
            _messenger.Subscribe<AppModuleUnselectedTechMessage>(OnAppModuleUnselectedTechMessage,
                message => message.AppModule == ContainerModuleViewModel.ApplikationModuleName);
        }

        #endregion Public

        #region Private

        /// <summary>
        /// Lets the hosted application module release its state when the container is deselected;
        /// the view model resets its inner module and drops it.
        /// </summary>
        private void OnAppModuleUnselectedTechMessage(AppModuleUnselectedTechMessage message)
        {
            // Repeats the filter given at subscription, so a direct call with another module's
            // message does nothing.
            if (message.AppModule == ContainerModuleViewModel.ApplikationModuleName)
            {
                _containerModuleViewModel.Reset();
            }
        }

        /// <summary>
        /// Runs when the portal selects the container module; Refresh works out again which inner
        /// application module to show for the current device.
        /// </summary>
        private void OnDeviceOverviewModuleSelectedState(ModuleInPortalSelectedState state)
        {
            if (state.AppModule == ContainerModuleViewModel.ApplikationModuleName)
            {
                _containerModuleViewModel.Refresh();
            }
        }

        #endregion Private

        #endregion Methods
    }
}
