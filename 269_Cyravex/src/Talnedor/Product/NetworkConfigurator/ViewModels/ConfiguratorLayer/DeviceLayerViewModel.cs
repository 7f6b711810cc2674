// DeviceLayerViewModel: the layer manager's entry for a placed device; its visibility is the device's network placement visibility of the current view.
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Talnedor.Product.NetworkConfigurator.Core;

namespace Cyravex.Talnedor.Product.NetworkConfigurator.ViewModels.ConfiguratorLayer
{
    /// <summary>
    /// The layer of a device, as NetworkLayerViewModel is the layer of a network.
    /// </summary>
    public class DeviceLayerViewModel : LayerBaseViewModel
    {
        private Device _device;

        public DeviceLayerViewModel(Device device, ConfiguratorCore configuratorCore)
            : base("NetworkingViewer.MasterLayer.Device", configuratorCore)
        {
            _device = device;
            Name = _device.Name;
            LayerBaseElementId = _device.Id;
            ChangedOnlyDisplayVisibleState(IsDeviceVisible());
        }

        public override object GetLayerBaseElement()
        {
            return _device;
        }

        /// <summary>
        /// The placement of the current view (logical, physical or 24 V) holds the visibility.
        /// </summary>
        private bool IsDeviceVisible()
        {
            return ConfiguratorCore.GetNetworkProperties(_device).Visibility == true;
        }

        protected override void OnVisibilityStateChanged(bool visibilityState)
        {
            // Refresh is blocked during the write, as in NetworkLayerViewModel.
            CanUpdateFromOutside = false;
            ConfiguratorCore.GetNetworkProperties(_device).Visibility = visibilityState;
            CanUpdateFromOutside = true;
        }

        public override void Refresh()
        {
            if (!CanUpdateFromOutside)
            {
                return;
            }

            Name = _device.Name;
            ChangedOnlyDisplayVisibleState(IsDeviceVisible());
            base.Refresh();
        }

        public override void Reset()
        {
            _device = null;
            base.Reset();
        }
    }
}
