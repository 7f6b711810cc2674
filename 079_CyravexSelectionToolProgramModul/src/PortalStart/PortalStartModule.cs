/*
 * Plugs a start page into a Prism host. Initialize creates the MasterViewModel, registers it with
 * the navigation manager under the name "PortalStartModule", then subscribes two handlers filtered
 * on that same name. A ModuleInPortalSelectedState from the application state machine refreshes
 * the view model, and an AppModuleUnselectedTechMessage from the messenger resets it. Both
 * handlers use _master, which exists only once Initialize has run.
 */
using System.Windows;
using Cyravex.Base.Prism.SelectionTool;
using Cyravex.SelectionTool.Program.Modules.PortalStart.View;
using Cyravex.SelectionTool.Program.Modules.PortalStart.ViewModels;
using Microsoft.Practices.Prism.Modularity;
using Cyravex.Messaging;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Base.SelectionTool.States;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.SelectionTool.Message;
using Cyravex.Base.Prism.SelectionTool.Services;


namespace Cyravex.SelectionTool.Program.Modules.PortalStart
{
    public class PortalStartModule : IModule
    {
        private readonly INavigationManager _navigationManager;
        private readonly IMessenger _messenger;
        private readonly IStateMachineClientApplication _stateMachineClientApplication;
        /// <summary>
        /// Not readonly because it is created in Initialize rather than in the constructor; it
        /// stays null until then.
        /// </summary>
        private MasterViewModel _master;
        private readonly IPopupService _popupService;

        public PortalStartModule(INavigationManager navigationManager, IMessenger messenger,
            IStateMachineClientApplication stateMachineClientApplication, IPopupService popupService)
        {
            _navigationManager = navigationManager;
            _messenger = messenger;
            _stateMachineClientApplication = stateMachineClientApplication;
            _popupService = popupService;
        }

        private void OnAppModuleUnselectedTechMessage(AppModuleUnselectedTechMessage message)
        {
            // Same name test as the subscription filter in Initialize; only a message for this
            // module resets the view model.
            if (message.AppModule == "PortalStartModule")
            {
                _master.Reset();
            }
        }

        private void OnPortalStartModuleSelectedState(ModuleInPortalSelectedState state)
        {
            if (state.AppModule == "PortalStartModule")
            {
                _master.Refresh();
            }
        }

        public void Initialize()
        {
            _master = new MasterViewModel(_popupService);
            _navigationManager.RegisterModule("PortalStartModule", _master);

            // Subscribing after _master is assigned means neither handler can run against a null
            // view model through these subscriptions.
            _stateMachineClientApplication.Subscribe<ModuleInPortalSelectedState>(OnPortalStartModuleSelectedState,
                state => state.AppModule == "PortalStartModule");

            _messenger.Subscribe<AppModuleUnselectedTechMessage>(OnAppModuleUnselectedTechMessage,
                message => message.AppModule == "PortalStartModule");
        }
    }
}
