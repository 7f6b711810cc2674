/*
 * Wraps a plugin solution-tree command as a navigation command under an extensible group. It
 * matches the project-tree wrapper, except that the icon is read from a property instead of
 * fetched by a method. An exception from the plugin during the visibility check is logged and
 * means the command is hidden.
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
    public class PluginSolutionTreeCommand : ProjectNavigationCommand
    {
        private readonly ISolutionTreeCommand _command;
        private readonly IReadOnlyExtensibleGroup _parentGroup;

        /// <summary>
        /// The parent accessor serves both as the source of the project and as the command
        /// parameter.
        /// </summary>
        public PluginSolutionTreeCommand(ISolutionTreeCommand command, IReadOnlyAccessor parentAccessor,
            ITreeModifier treeModifier) : base(
            (parentAccessor as IReadOnlyExtensibleGroup).GetProject(), new CommandWrapper(command.Command),
            parentAccessor, command.TextId, treeModifier, null)
        {
            _parentGroup = parentAccessor as IReadOnlyExtensibleGroup;
            _command = command;
        }

        #region Overrides of ProjectNavigationCommand

        public override object Icon
        {
            get { return _command.Icon; }
        }

        #endregion

        #region Implementation of IProjectNavigationCommand

        /// <summary>
        /// The graph argument is not used. Returning false on any exception keeps a plugin's error
        /// from reaching the code that builds the tree.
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
