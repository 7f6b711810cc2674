/*
 * Provides a project-tree command that, when run, asks the static navigation service to open the
 * target's id in the "Configurator" view. It is offered in every command location but shown only
 * for a non-null group that contains at least one device.
 */
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using System.Linq;
using System.Windows.Input;

namespace Siemens.Dalrilin.CPD.Product.Common
{
    public class LinkProjectTreeCommand : IProjectTreeCommand
    {
        public CommandLocations Locations { get; } = CommandLocations.All;

        public object Icon { get; } = IconType.Project_Black;

        public object LargeIcon { get; } = IconType.Project_Black;

        public ICommand Command { get; }

        public string TextId { get; }

        public IReadOnlyAccessor Target { get; }

        /// <summary>
        /// Uses the target's name as the text id; a null target gives a null name.
        /// </summary>
        public LinkProjectTreeCommand(IReadOnlyAccessor target) : this(target, target?.GetName())
        {
        }

        /// <summary>
        /// Static and settable, so it must be assigned before any command runs, because the
        /// delegate reads it at execution time rather than at construction.
        /// </summary>
        public static INavigationService NavigationService { get; set; }

        public LinkProjectTreeCommand(IReadOnlyAccessor target, string name)
        {
            Target = target;
            TextId = name;
            Command = new DelegateCommand(() =>
            {
                NavigationService.Navigate(target.Id, "Configurator");
            });
        }

        public bool IsVisible(IReadOnlyExtensibleGroup group)
        {
            if (group == null)
            {
                return false;
            }

            return group.GetDevices().Any();
        }
    }
}
