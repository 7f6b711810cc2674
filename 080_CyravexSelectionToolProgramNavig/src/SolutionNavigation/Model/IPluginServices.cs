/*
 * Groups six plugin-related services behind one interface: the plugin and extensible group
 * repositories, the graph accessor factory, the tree item converter, the tree notifier and status
 * calculation.
 */
using Cyravex.Base.Prism.SelectionTool;
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Base.Prism.SelectionTool.Plugin.ProjectView;
using Cyravex.Plugin;

namespace Cyravex.SelectionTool.Program.Navigation.SolutionNavigation.Model
{
    public interface IPluginServices
    {
        IPluginRepository PluginRepository { get; }

        IPluginGraphAccessorFactory PluginGraphAccessorFactory { get; }

        IExtensibleGroupRepository ExtensibleGroupRepository { get; }

        IProjectTreeItemConverter ProjectTreeItemConverter { get; }

        IProjectTreeNotifier ProjectTreeNotifier { get; }

        IStatusCalculationService StatusCalculation { get; }
    }
}
