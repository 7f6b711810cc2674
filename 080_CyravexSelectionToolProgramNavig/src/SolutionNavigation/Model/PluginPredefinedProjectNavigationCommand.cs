/*
 * Wraps a predefined plugin tree command as a navigation command under an extensible group, shown
 * with the command's text and icon. IsVisible is not overridden, so visibility comes from the
 * wrapped command's CanExecute, called with the parent accessor as parameter.
 */
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Base.Prism.SelectionTool.Plugin.SolutionGraph;
using Cyravex.Business.SelectionTool.ProjectTree;
using Cyravex.Plugin;

namespace Cyravex.SelectionTool.Program.Navigation.SolutionNavigation.Model
{
    internal class PluginPredefinedProjectNavigationCommand : ProjectNavigationCommand
    {
        private readonly IPredefinedProjectTreeCommand _command;

        /// <summary>
        /// The project is read from the parent accessor taken as an extensible group, and the same
        /// accessor is passed on as the command parameter.
        /// </summary>
        public PluginPredefinedProjectNavigationCommand(IPredefinedProjectTreeCommand command,
            IReadOnlyAccessor parentAccessor, ITreeModifier treeModifier) : base(
            (parentAccessor as IReadOnlyExtensibleGroup).GetProject(), new CommandWrapper(command.Command),
            parentAccessor, command.Text, treeModifier, null)
        {
            _command = command;
        }

        #region Overrides of ProjectNavigationCommand

        public override object Icon => _command.GetIcon();

        #endregion
    }
}
