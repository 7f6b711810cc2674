/*
 * Bundles the plugin-related services into one object so they can be passed around together. It
 * stores what it is given and does no work of its own.
 */
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Base.Prism.SelectionTool.Plugin.ProjectView;
using Cyravex.Plugin;

namespace Cyravex.SelectionTool.Program.Navigation.SolutionNavigation.Model
{
    public class PluginServices : IPluginServices
    {
        /// <summary>
        /// Arguments are stored as given, with no null checks, so a missing service shows up only
        /// when a consumer reads it from the matching property and uses it.
        /// </summary>
        public PluginServices(IPluginRepository pluginRepository, IExtensibleGroupRepository extensibleGroupRepository,
            IPluginGraphAccessorFactory pluginGraphAccessorFactory, IProjectTreeItemConverter projectTreeItemConverter,
            IProjectTreeNotifier projectTreeNotifier, IStatusCalculationService statusCalculation)
        {
            PluginRepository = pluginRepository;
            ExtensibleGroupRepository = extensibleGroupRepository;
            PluginGraphAccessorFactory = pluginGraphAccessorFactory;
            ProjectTreeItemConverter = projectTreeItemConverter;
            ProjectTreeNotifier = projectTreeNotifier;
            StatusCalculation = statusCalculation;
        }

        public IExtensibleGroupRepository ExtensibleGroupRepository { get; }

        public IPluginGraphAccessorFactory PluginGraphAccessorFactory { get; }

        public IPluginRepository PluginRepository { get; }

        public IProjectTreeItemConverter ProjectTreeItemConverter { get; }

        public IProjectTreeNotifier ProjectTreeNotifier { get; }

        public IStatusCalculationService StatusCalculation { get; }
    }
}
