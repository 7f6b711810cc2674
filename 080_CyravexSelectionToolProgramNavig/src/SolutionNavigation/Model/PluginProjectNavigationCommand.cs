/*
 * Wraps a plugin project-tree command as a navigation command under an extensible group, using the
 * command's text id as the name and its icon as the icon. The plugin decides visibility. Any
 * exception it throws is logged as a warning and treated as hidden, so a throwing plugin hides its
 * own command instead of stopping the tree from being built.
 */
using System;
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Base.Prism.SelectionTool.Plugin.SolutionGraph;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.ProjectTree;
using Cyravex.Logging;
using Cyravex.Plugin;

namespace Cyravex.SelectionTool.Program.Navigation.SolutionNavigation.Model
{
    internal class PluginProjectNavigationCommand : ProjectNavigationCommand
    {
        private readonly IProjectTreeCommand _command;
        private readonly IReadOnlyExtensibleGroup _parentGroup;

        public PluginProjectNavigationCommand(IProjectTreeCommand command, IReadOnlyAccessor parentAccessor,
            ITreeModifier treeModifier) : base((parentAccessor as IReadOnlyExtensibleGroup).GetProject(),
            new CommandWrapper(command.Command), parentAccessor, command.TextId, treeModifier, null)
        {
            // Kept so that the plugin is asked about the same group the command belongs to.
            _parentGroup = parentAccessor as IReadOnlyExtensibleGroup;
            _command = command;
        }

        #region Overrides of ProjectNavigationCommand

        public override object Icon => _command.GetIcon();

        #endregion

        #region Implementation of IProjectNavigationCommand

        /// <summary>
        /// The graph argument is not used; the result depends only on the plugin and the parent
        /// group.
        /// </summary>
        public override bool IsVisible(ISolutionGraph graph)
        {
            try
            {
                return _command.IsVisible(_parentGroup);
            }
            catch (Exception e)
            {
                GLog.Warning(this, e, "Exception while calling plugin code");
                return false;
            }
        }

        #endregion
    }
}
