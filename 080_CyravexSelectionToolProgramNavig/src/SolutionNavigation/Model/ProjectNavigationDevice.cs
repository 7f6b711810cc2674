/*
 * Presents a device as a tree node whose container is its parent project, or a library
 * pseudo-project when the device has none. The icon is the thumbnail of the device's plugin device
 * type, looked up through the service locator on every read.
 */
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.ProjectTree;
using Cyravex.Plugin;
using Cyravex.ServiceLocation;

namespace Cyravex.SelectionTool.Program.Navigation.SolutionNavigation.Model
{
    public class ProjectNavigationDevice : IProjectNavigationDevice
    {
        public ProjectNavigationDevice(ISolutionGraph graph, Device identifiable, ITreeModifier modifier)
        {
            Device = identifiable;
            Modifier = modifier;
            // Device must be assigned first, because Identifiable reads it.
            Container = graph.GetParent(Identifiable) as Project ?? new LibraryPseudoProject();
        }

        #region Implementation of IProjectNavigationDevice

        public Device Device { get; }

        #endregion

        #region Implementation of IProjectNavigationObject

        public object Icon
        {
            get
            {
                // Null when the repository's result is not a PluginDeviceType.
                return (ServiceLocator.Current.GetInstance<IPluginRepository>()
                    .GetPluginDeviceType(Device.DeviceTypeId) as PluginDeviceType)?.Thumbnail;
            }
        }

        public Identifiable Identifiable => Device;

        public ITreeModifier Modifier { get; }

        public string Name => Identifiable.Name;

        public Project Container { get; }

        public bool IsVisible(ISolutionGraph graph)
        {
            return true;
        }

        /// <summary>
        /// Matches on the wrapped identifiable alone, so a node counts as the same item whatever
        /// its modifier is.
        /// </summary>
        public bool IsSameItem(IProjectNavigationObject item)
        {
            return item.Identifiable == Identifiable;
        }

        #endregion
    }
}
