// PluginCommandViewModel: the tree entry of a plug-in's project tree command (missing from the first commit; NavigationViewModelFactory
// creates it for a PluginProjectNavigationCommand). It is a CommandViewModel whose text comes from the plug-in's own texts.
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.ComponentModel;
using Cyravex.SelectionTool.Program.Navigation.SolutionNavigation.Model;
using Cyravex.ServiceLocation;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.SelectionTool.Program.Navigation.SolutionNavigation.ViewModel
{
    internal class PluginCommandViewModel : CommandViewModel
    {
        private readonly string _textId;

        public PluginCommandViewModel(ISolutionGraph graph, PluginProjectNavigationCommand navigationObject,
            IProjectNavigationServices projectNavigationServices, IKeyboardService keyboardService, IPopupService popupService,
            ItemViewModelBase parent, INavigationViewModelFactory navigationViewModelFactory, IChangeTrackingService changeTrackingService)
            : base(graph, navigationObject, projectNavigationServices, keyboardService, popupService, parent,
                navigationViewModelFactory, changeTrackingService)
        {
            _textId = navigationObject.Name;
        }

        /// <summary>
        /// The plug-in's text of the command's text id in the current culture.
        /// </summary>
        public override string Name => ServiceLocator.Current.GetInstance<IPluginRepository>()
            .GetText(_textId, ProjectNavigationServices.LocaleAppComponent.CurrentCulture);
    }
}
