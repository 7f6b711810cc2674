/*
 * Serves as the base navigation node for a command in the project tree, carrying the command, its
 * parameter, a display name, an icon name and related module ids. By default the node is visible
 * exactly when the command can execute with its parameter. Two commands count as the same node
 * when they share a name and a container project. Subclasses replace the icon, the module ids or
 * the visibility.
 */
using Cyravex.Business;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.ProjectTree;
using Cyravex.ServiceLocation;

namespace Cyravex.SelectionTool.Program.Navigation.SolutionNavigation.Model
{
    public class ProjectNavigationCommand : IProjectNavigationCommand
    {
        #region Fields

        private readonly string _iconName;

        #endregion

        #region Construction

        public ProjectNavigationCommand(Project container, ITstCommand command, object param, string name,
            ITreeModifier treeModifier, string iconName, string[] moduleIds = null)
        {
            Container = container;
            _iconName = iconName;
            Command = command;
            CommandParameter = param;
            Name = name;
            Modifier = treeModifier;
            // A null list becomes empty, so callers can enumerate ModuleIds without a null check.
            ModuleIds = moduleIds ?? [];
        }

        #endregion

        #region Properties

        public ITstCommand Command { get; }

        /// <summary>
        /// Settable, so a later change alters what IsVisible passes to CanExecute.
        /// </summary>
        public object CommandParameter { get; set; }

        #endregion

        #region Implementation of IProjectNavigationCommand

        public Project Container { get; }

        public virtual object Icon => _iconName;

        /// <summary>
        /// A new identifiable is created on every read and named after the command's runtime type,
        /// so two reads never return the same object.
        /// </summary>
        public Identifiable Identifiable => new NavigationCommandIdentifiable(Command);

        public ITreeModifier Modifier { get; }

        public virtual string[] ModuleIds { get; }

        public string Name { get; }

        public virtual bool IsVisible(ISolutionGraph graph)
        {
            return Command.CanExecute(CommandParameter);
        }

        public bool IsSameItem(IProjectNavigationObject item)
        {
            // Any ProjectNavigationCommand subclass qualifies; the command objects and their
            // parameters are not compared.
            return item is ProjectNavigationCommand && item.Name == Name && item.Container == Container;
        }

        #endregion

        private sealed class NavigationCommandIdentifiable : Identifiable
        {
            public NavigationCommandIdentifiable(ITstCommand command)
            {
                Name = command.GetType().Name;
            }
        }
    }
}
