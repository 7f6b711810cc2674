/*
 * Builds the ordered items shown for a project: one ghost item first, then one view model per
 * device or sub-project child, in the order the sort service returns. The ghost item is the plugin
 * variant when the business state's selected project is an ExtensibleGroup, and the default
 * variant otherwise. All collaborators are injected once and reused for every item created.
 */
using System.Collections.Generic;
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.ProjectTree;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Program.Modules.Projects.ViewModels.Details;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Text;

namespace Cyravex.SelectionTool.Program.Modules.Projects.Model
{
    internal class ProjectsItemsFactory
    {
        private readonly IStateMachineClientBusiness _businessStateClient;
        private readonly INavigationObjectFactory _factory;
        private readonly ISolutionGraph _solutionGraph;
        private readonly IProjectTreeSortService _sorter;
        private readonly IExtensibleGroupRepository _repository;
        private readonly IPluginGraphAccessorFactory _graphAccessorFactory;
        private readonly IPopupService _popupService;
        private readonly ITextProvider<string> _textProvider;

        public ProjectsItemsFactory(ISolutionGraph solutionGraph, IStateMachineClientBusiness businessStateClient, INavigationObjectFactory factory, IProjectTreeSortService sorter, IExtensibleGroupRepository repository, IPluginGraphAccessorFactory graphAccessorFactory, IPopupService popupService, ITextProvider<string> textProvider)
        {
            _solutionGraph = solutionGraph;
            _businessStateClient = businessStateClient;
            _factory = factory;
            _sorter = sorter;
            _repository = repository;
            _graphAccessorFactory = graphAccessorFactory;
            _popupService = popupService;
            _textProvider = textProvider;
        }


        private static ProjectItemViewModelBase CreateDefaultGhostItem(IPopupService popupService)
        {
            return new GhostItemViewModel(popupService);
        }

        private ProjectItemViewModelBase CreateExtensibleGroupGhostItem(ExtensibleGroup group)
        {
            return new PluginGhostItemViewModel(group, _repository, _graphAccessorFactory, _popupService);
        }

        /// <summary>
        /// Checks the project selected in the business state, not the argument passed to
        /// CreateItems. Refresh runs here so the ghost item is populated before it is yielded. The
        /// device and group items get no such call from this factory.
        /// </summary>
        private ProjectItemViewModelBase CreateGhostItem()
        {
            var extensibleGroup = GetSelectetProject() as ExtensibleGroup;
            var result = extensibleGroup != null ? CreateExtensibleGroupGhostItem(extensibleGroup) : CreateDefaultGhostItem(_popupService);
            result.Refresh();
            return result;
        }

        /// <summary>
        /// This is an iterator method, so nothing runs until the caller enumerates, including the
        /// ghost item lookup. Enumerating twice builds new view models each time.
        /// </summary>
        public IEnumerable<ProjectItemViewModelBase> CreateItems(Project selectedProject)
        {
            var ghostItem = CreateGhostItem();
            yield return ghostItem;


            // Wraps the project as a navigation node so the sort service can read its children
            // from the solution graph.
            var node = _factory.Create(selectedProject);
            var sortedChildren = _sorter.GetSortedChildren(_solutionGraph, node);
            foreach (var item in sortedChildren)
            {
                // A child that is neither a navigation device nor a navigation project produces no
                // item.
                if (item is IProjectNavigationDevice dev)
                {
                    yield return new DeviceItemViewModel(dev.Device, _popupService, _textProvider);
                }

                if (item is IProjectNavigationProject group)
                {
                    yield return new GroupItemViewModel(group.Project, _popupService);
                }
            }
        }

        private Project GetSelectetProject()
        {
            return _businessStateClient.GetSelectedProject();
        }
    }
}
