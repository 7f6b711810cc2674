// PluginModuleCommandViewModel: the tree entry that opens a plug-in's module (missing from the first commit; NavigationViewModelFactory
// creates it for a PluginModuleNavigationCommand). It is a CommandViewModel titled by the module in the current culture.
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.ComponentModel;
using Cyravex.SelectionTool.Program.Navigation.SolutionNavigation.Model;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.SelectionTool.Program.Navigation.SolutionNavigation.ViewModel
{
    internal class PluginModuleCommandViewModel : CommandViewModel
    {
        private readonly PluginModuleNavigationCommand _moduleCommand;

        public PluginModuleCommandViewModel(ISolutionGraph graph, PluginModuleNavigationCommand navigationObject,
            IProjectNavigationServices projectNavigationServices, IKeyboardService keyboardService, IPopupService popupService,
            ItemViewModelBase parent, INavigationViewModelFactory navigationViewModelFactory, IChangeTrackingService changeTrackingService)
            : base(graph, navigationObject, projectNavigationServices, keyboardService, popupService, parent,
                navigationViewModelFactory, changeTrackingService)
        {
            _moduleCommand = navigationObject;
        }

        public override string Name => _moduleCommand.Module.GetTitle(ProjectNavigationServices.LocaleAppComponent.CurrentCulture);

        public override string AutomationId => _moduleCommand.Module.ModuleId;
    }
}
