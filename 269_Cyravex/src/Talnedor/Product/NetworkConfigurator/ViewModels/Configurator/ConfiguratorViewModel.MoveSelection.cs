// ConfiguratorViewModel (part): MoveOtherSelectedDevices, which OnNetworkComponentenPositionChanged calls and the tree lacks:
// dragging one of several selected devices moves the other selected devices by the same distance.
using System.Linq;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Talnedor.Product.NetworkConfigurator.ViewModels.Configurator
{
    public partial class ConfiguratorViewModel
    {
        /// <summary>
        /// The distance is the dragged device's view position minus its stored placement (the
        /// placement is written only when the move is confirmed). The other devices are shifted from
        /// their own stored placements, without raising their own position notifications, so the
        /// move does not recurse; their drawings are then updated like the dragged one's.
        /// </summary>
        private void MoveOtherSelectedDevices(Device movedDevice)
        {
            var selectedDevices = _configuratorCore.SelectedObjects.OfType<Device>().ToList();
            if (selectedDevices.Count < 2 || !selectedDevices.Contains(movedDevice))
            {
                return;
            }

            var movedViewModel = NetworkComponents.OfType<DeviceViewModel>().FirstOrDefault(viewModel => viewModel.Device == movedDevice);
            if (movedViewModel == null)
            {
                return;
            }

            var movedPlacement = _configuratorCore.GetNetworkProperties(movedDevice);
            var deltaX = movedViewModel.X - movedPlacement.X.GetValueOrDefault();
            var deltaY = movedViewModel.Y - movedPlacement.Y.GetValueOrDefault();

            var otherViewModels = NetworkComponents.OfType<DeviceViewModel>()
                .Where(viewModel => viewModel.Device != movedDevice && selectedDevices.Contains(viewModel.Device))
                .ToList();

            foreach (var viewModel in otherViewModels)
            {
                var placement = _configuratorCore.GetNetworkProperties(viewModel.Device);
                var notifyPositionChanged = viewModel.NotifyPositionChanged;
                viewModel.NotifyPositionChanged = false;
                viewModel.X = placement.X.GetValueOrDefault() + deltaX;
                viewModel.Y = placement.Y.GetValueOrDefault() + deltaY;
                viewModel.NotifyPositionChanged = notifyPositionChanged;

                _configuratorCore.UpdateRegionForChangedPosition(viewModel.Device, this);
            }
        }
    }
}
