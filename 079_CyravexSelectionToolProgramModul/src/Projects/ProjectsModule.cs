// ProjectsModule: the Prism module of the portal's projects page (missing from the first commit; 267 adds it to the
// module catalog). Written like PortalStartModule: registers the master view model under its module name and
// refreshes or resets it as that portal module is selected or left.
using Cyravex.Base.Prism.SelectionTool;
using Cyravex.Base.SelectionTool.Message;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.SelectionTool.States;
using Cyravex.Messaging;
using Cyravex.SelectionTool.Program.Modules.Projects.ViewModels;
using Cyravex.Text;
using Cyravex.Windows.Prism.Popup;
using Microsoft.Practices.Prism.Modularity;
using Cyravex.Base.Prism.SelectionTool.Services;

namespace Cyravex.SelectionTool.Program.Modules.Projects
{
    public class ProjectsModule : IModule
    {
        private readonly INavigationManager _navigationManager;
        private readonly IMessenger _messenger;
        private readonly IStateMachineClientApplication _stateMachineClientApplication;
        private readonly IPopupService _popupService;
        private readonly ITextProvider<string> _textProvider;
        private MasterViewModel _master;

        public ProjectsModule(INavigationManager navigationManager, IMessenger messenger,
            IStateMachineClientApplication stateMachineClientApplication, IPopupService popupService,
            ITextProvider<string> textProvider)
        {
            _navigationManager = navigationManager;
            _messenger = messenger;
            _stateMachineClientApplication = stateMachineClientApplication;
            _popupService = popupService;
            _textProvider = textProvider;
        }

        public void Initialize()
        {
            _master = new MasterViewModel(_popupService, _textProvider);
            _navigationManager.RegisterModule(MasterViewModel.ApplikationModuleName, _master);

            _stateMachineClientApplication.Subscribe<ModuleInPortalSelectedState>(state => _master.Refresh(),
                state => state.AppModule == MasterViewModel.ApplikationModuleName);
            _messenger.Subscribe<AppModuleUnselectedTechMessage>(message => _master.Reset(),
                message => message.AppModule == MasterViewModel.ApplikationModuleName);
        }
    }
}
