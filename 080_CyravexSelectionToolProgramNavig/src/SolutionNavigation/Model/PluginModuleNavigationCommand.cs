/*
 * Represents a plugin module as a project-tree command whose parameter and name are both the
 * module's id, and takes its icon and its visibility from the module itself.
 */
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Base.Prism.SelectionTool.Plugin.ProjectView;
using Cyravex.Business;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Plugin;
using Cyravex.ServiceLocation;

namespace Cyravex.SelectionTool.Program.Navigation.SolutionNavigation.Model
{
    internal class PluginModuleNavigationCommand : ProjectNavigationCommand
    {
        private readonly IPluginGraphAccessorFactory _pluginGraphAccessorFactory;

        /// <summary>
        /// The base receives a default tree modifier and no icon name, and the module's own id
        /// starts the base module-id list. The accessor factory may be left out, in which case it
        /// is resolved each time visibility is checked.
        /// </summary>
        public PluginModuleNavigationCommand(Project container, ITstCommand navigateToModuleCommand,
            GeneralPluginModule module, IProjectTreeItemConverter _itemConverter, IProjectTreeNotifier _notifier,
            IPluginGraphAccessorFactory pluginGraphAccessorFactory = null)
            : base(container, navigateToModuleCommand, module.GetId(), module.GetId(),
                new DefaultTreeModifier(_itemConverter, _notifier), null, [module.ModuleId])
        {
            _pluginGraphAccessorFactory = pluginGraphAccessorFactory;
            Module = module;
        }

        /// <summary>
        /// Sub-module ids come first, then the base list: a module M with sub-modules A and B
        /// yields [A, B, M]. The array is rebuilt on every read.
        /// </summary>
        public override string[] ModuleIds => [..Module.SubModules.Select(m => m.ModuleId), ..base.ModuleIds];

        public GeneralPluginModule Module { get; }

        #region Overrides of ProjectNavigationCommand

        public override object Icon => Module.Icon;

        #endregion

        #region Implementation of IProjectNavigationCommand

        /// <summary>
        /// The graph argument is not used. The module judges visibility against a fresh read-only
        /// graph from the accessor factory.
        /// </summary>
        public override bool IsVisible(ISolutionGraph graph)
        {
            IReadOnlyGraph readonlyGraph =
                (_pluginGraphAccessorFactory ?? ServiceLocator.Current.GetInstance<IPluginGraphAccessorFactory>())
                .CreateReadOnlyGraph();
            return Module.IsVisible(readonlyGraph);
        }

        #endregion
    }
}
