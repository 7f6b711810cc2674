/*
 * Maps a plugin project-tree item to the navigation object that wraps it. The item is tested
 * against command, device, extensible-group and group interfaces in a fixed order. The matching
 * wrapper is built with whichever parent accessor, parent modifier, graph, converter or notifier
 * it needs.
 */
using System;
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Base.Prism.SelectionTool.Plugin.ProjectView;
using Cyravex.Base.Prism.SelectionTool.Plugin.SolutionGraph;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.ProjectTree;
using Cyravex.Plugin;

namespace Cyravex.SelectionTool.Program.Navigation.SolutionNavigation.Model
{
	static class ProjectNavigationObjectFactory
	{
		public static IProjectNavigationObject CreateFrom(IProjectTreeItem pluginItem,
			IReadOnlyExtensibleGroup parentAccessor,
			ITreeModifier parentModifier,
			ISolutionGraph graph,
			IPluginRepository pluginRepository,
			IProjectTreeItemConverter itemConverter,
			IProjectTreeNotifier projectTreeNotifier)
		{
			// Type tests run top to bottom and the first match returns, so an item implementing
			// more than one of these interfaces gets the wrapper of the earliest test.
			if (pluginItem is IPredefinedProjectTreeCommand predefinedProjectTreeCommand)
				return new PluginPredefinedProjectNavigationCommand(predefinedProjectTreeCommand,
					parentAccessor,
					parentModifier);
			if (pluginItem is IProjectTreeCommand projectTreeCommand)
				return new PluginProjectNavigationCommand(projectTreeCommand,
					parentAccessor,
					parentModifier);
			if (pluginItem is ISolutionTreeCommand solutionTreeCommand)
				return new PluginSolutionTreeCommand(solutionTreeCommand,
					parentAccessor,
					parentModifier);

			if (pluginItem is IProjectTreeDevice projectTreeDevice)
				return new ProjectNavigationDevice(
					graph, projectTreeDevice.Device.GetDevice(),
					parentModifier);

			if (pluginItem is IProjectTreeExtensibleGroup projectTreeExtensibleGroup)
			{
				var accessor = projectTreeExtensibleGroup.ExtensibleGroup;
				// An extensible group gets its own modifier, built from the group type's execute
				// handler, in place of the parent modifier passed in.
				var substitutionHandler = new PluginWrapperModifier(
					accessor.Type.GetTreeExecuteHandler(accessor),
					itemConverter, projectTreeNotifier);
				return new ProjectNavigationExtensibleGroup(accessor.GetExtensibleGroup(),
					substitutionHandler, graph, null, null);
			}

			if (pluginItem is IProjectTreeGroup projectGroup)
				return new ProjectNavigationProject(graph, projectGroup.Group.GetProject(), parentModifier);

			// Any item matching none of the tests above is rejected.
			throw new ArgumentException();
		}
	}
}
