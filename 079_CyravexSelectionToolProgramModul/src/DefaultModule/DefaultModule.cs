/*
 * Registers the placeholder view model named "EmptyAppModule" with the navigation manager.
 * Following the same pattern as the container module, it subscribes to portal-selected states and
 * unselected messages carrying that name, and refreshes or resets the view model in response. Both
 * calls reach DefaultModuleViewModel, whose Refresh and Reset do nothing. Initialize must run
 * before any event arrives, because the handlers use the view model field it assigns.
 */
using Cyravex.Base.Prism.SelectionTool;
using Cyravex.Base.SelectionTool.Message;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.SelectionTool.Program.Modules.DefaultModule.ViewModels;
using Cyravex.Messaging;
using Microsoft.Practices.Prism.Modularity;
using Cyravex.Base.SelectionTool.States;
using Cyravex.Base.Prism.SelectionTool.Services;

namespace Cyravex.SelectionTool.Program.Modules.DefaultModule
{
    public class DefaultModule : IModule
    {
        #region Fields

        private readonly IMessenger _messenger;
        private readonly INavigationManager _navigationManager;
        private readonly IStateMachineClientApplication _stateMachineClientApplication;
        /// <summary>
        /// Null until Initialize creates the single view model instance that this module registers.
        /// </summary>
        private DefaultModuleViewModel _defaultModuleViewModel;

        #endregion Fields

        #region Constructors

        public DefaultModule(INavigationManager navigationManager, IMessenger messenger,
            IStateMachineClientApplication stateMachineClientApplication)
        {
            _navigationManager = navigationManager;
            _messenger = messenger;
            _stateMachineClientApplication = stateMachineClientApplication;
        }

        #endregion Constructors

        #region Methods

        #region Private

        private void OnAppModuleUnselectedTechMessage(AppModuleUnselectedTechMessage message)
        {
            // Repeats the name check already applied by the subscription filter in Initialize.
            if (message.AppModule == DefaultModuleViewModel.ApplikationModuleName)
            {
                _defaultModuleViewModel.Reset();
            }
        }

        private void OnDeviceOverviewModuleSelectedState(ModuleInPortalSelectedState state)
        {
            if (state.AppModule == DefaultModuleViewModel.ApplikationModuleName)
            {
                _defaultModuleViewModel.Refresh();
            }
        }

        #endregion Private

        #region Public

        public void Initialize()
        {
            _defaultModuleViewModel = new DefaultModuleViewModel();

            // The container module's view model looks up this name when it has no application
            // module to show for the current selection.
            _navigationManager.RegisterModule(DefaultModuleViewModel.ApplikationModuleName, _defaultModuleViewModel);

            _stateMachineClientApplication.Subscribe<ModuleInPortalSelectedState>(OnDeviceOverviewModuleSelectedState,
                state => state.AppModule == DefaultModuleViewModel.ApplikationModuleName);
            _messenger.Subscribe<AppModuleUnselectedTechMessage>(OnAppModuleUnselectedTechMessage,
                message => message.AppModule == DefaultModuleViewModel.ApplikationModuleName);
        }

        #endregion Public

        #endregion Methods
    }
}
