/*
 * Turns a solution-graph item into the navigation object the project tree shows for it, and picks
 * the tree modifier that governs drag and drop for that item. Devices and extensible groups get a
 * plugin-backed modifier built from a group's type. Projects, and devices with no enclosing group,
 * get the default modifier. Article containers get no modifier, and any other item yields null, so
 * callers must handle a missing navigation object.
 */
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Base.Prism.SelectionTool.Plugin.ProjectView;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.ProjectTree;
using Cyravex.ComponentModel;
using Cyravex.Plugin;
using Cyravex.SelectionTool.Program.Navigation.SolutionNavigation.ViewModel;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.SelectionTool.Program.Navigation.SolutionNavigation.Model
{
    public class NavigationObjectFactory : INavigationObjectFactory
    {
        #region Fields

        /// <summary>
        /// Gives the group type whose execute handler decides which tree moves a group allows.
        /// </summary>
        private readonly IExtensibleGroupRepository _extensibleGroupRepository;
        private readonly ISolutionGraph _graph;
        /// <summary>
        /// Builds the accessor that a plugin handler receives in place of the live group.
        /// </summary>
        private readonly IPluginGraphAccessorFactory _graphAccessorFactory;

        /// <summary>
        /// Every modifier this factory builds shares the converter and the notifier, so all items
        /// are converted and their moves reported the same way.
        /// </summary>
        private readonly IProjectTreeItemConverter _itemConverter;
        private readonly IProjectTreeNotifier _projectTreeNotifier;

        #endregion

        #region Construction

        public NavigationObjectFactory(ISolutionGraph graph, IExtensibleGroupRepository extensibleGroupRepository,
            IPluginGraphAccessorFactory graphAccessorFactory, IProjectTreeItemConverter itemConverter,
            IProjectTreeNotifier projectTreeNotifier)
        {
            _graph = graph;
            _extensibleGroupRepository = extensibleGroupRepository;
            _graphAccessorFactory = graphAccessorFactory;
            _itemConverter = itemConverter;
            _projectTreeNotifier = projectTreeNotifier;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Pairs the group type's execute handler with the shared converter and notifier. The
        /// accessor comes from an as cast, so if the factory returns something that is not an
        /// IReadOnlyExtensibleGroup, the handler is requested with null.
        /// </summary>
        private ITreeModifier GetTreeModifier(ExtensibleGroup extensibleGroup)
        {
            ExtensibleGroupType extensibleGroupType = _extensibleGroupRepository.GetGroupType(extensibleGroup);
            IReadOnlyExtensibleGroup accessor =
                _graphAccessorFactory.CreateAccessor(extensibleGroup) as IReadOnlyExtensibleGroup;
            return new PluginWrapperModifier(extensibleGroupType.GetTreeExecuteHandler(accessor), _itemConverter,
                _projectTreeNotifier);
        }

        #endregion

        #region Implementation of INavigationObjectFactory

        public IProjectNavigationObject Create(Identifiable identifiable)
        {
            // A device follows the rules of its enclosing extensible group. When the graph gives
            // no such parent, for example for a device placed straight in a project, it falls back
            // to the default modifier.
            if (identifiable is Device device)
            {
                ExtensibleGroup parent = _graph.GetParent<ExtensibleGroup>(device);
                ITreeModifier modifier = parent == null
                    ? new DefaultTreeModifier(_itemConverter, _projectTreeNotifier)
                    : GetTreeModifier(parent);
                return new ProjectNavigationDevice(_graph, device, modifier);
            }

            // A group is governed by its own type's handler, not by that of its parent.
            if (identifiable is ExtensibleGroup extensibleGroup)
            {
                ITreeModifier modifier = GetTreeModifier(extensibleGroup);
                return new ProjectNavigationExtensibleGroup(extensibleGroup, modifier, _graph);
            }

            if (identifiable is Project project)
            {
                return new ProjectNavigationProject(_graph, project,
                    new DefaultTreeModifier(_itemConverter, _projectTreeNotifier));
            }

            // Article containers are built without any modifier.
            if (identifiable is ArticleContainer articleContainer)
            {
                return new ProjectNavigationArticleContainer(_graph, articleContainer);
            }

            // Any other identifiable type has no navigation object.
            return null;
        }

        #endregion
    }
}
