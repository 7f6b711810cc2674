/*
 * Serves as the project-tree node for an extensible group. It behaves like a project node but
 * takes its icon from the group's type. The repository and the accessor factory can be injected;
 * otherwise they are resolved from the service locator in the constructor. The group type is
 * looked up only at construction, while a new accessor is made each time the icon is read.
 */
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Base.Prism.SelectionTool.Plugin.SolutionGraph;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.ProjectTree;
using Cyravex.Plugin;
using Cyravex.ServiceLocation;

namespace Cyravex.SelectionTool.Program.Navigation.SolutionNavigation.Model
{
    internal class ProjectNavigationExtensibleGroup : ProjectNavigationProject
    {
        private readonly ExtensibleGroupType _extensibleGroupType;
        private readonly IPluginGraphAccessorFactory _accessorFactory;

        public ProjectNavigationExtensibleGroup(ExtensibleGroup identifiable, ITreeModifier modifier, ISolutionGraph graph,
            IExtensibleGroupRepository extensibleGroupRepository = null, IPluginGraphAccessorFactory accessorFactory = null) : base(
            graph, identifiable, modifier)
        {
            ExtensibleGroup = identifiable;
            // Resolved from the service locator only when no repository was passed in.
            IExtensibleGroupRepository repository = extensibleGroupRepository ?? ServiceLocator.Current.GetInstance<IExtensibleGroupRepository>();
            _extensibleGroupType = repository.GetGroupType(ExtensibleGroup);
            _accessorFactory = accessorFactory ?? ServiceLocator.Current.GetInstance<IPluginGraphAccessorFactory>();
        }

        public ExtensibleGroup ExtensibleGroup { get; }

        #region Overrides of ProjectNavigationProject

        /// <summary>
        /// Null when the repository returned no group type. The accessor is cast directly, so it
        /// must implement IReadOnlyExtensibleGroup.
        /// </summary>
        public override object Icon => _extensibleGroupType?.GetIcon((IReadOnlyExtensibleGroup)_accessorFactory.CreateAccessor(ExtensibleGroup));

        #endregion
    }
}
