/*
 * Exposes one Device from the solution graph to a properties panel: its id, a renamable name, and
 * its parent element's name as the group. RefreshIfSameObject passes on only updates for the shown
 * device, and only when it is placed in the active configurator; Refresh then swaps the reference
 * if needed and re-announces the name. After Reset the reference is null and
 * IsIdentifiableStillInGraph reports false.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Graph;
using Cyravex.Talnedor.Product.NetworkConfigurator.Core;
using Cyravex.Windows.Prism;

namespace Cyravex.Talnedor.Product.NetworkConfigurator.ViewModels.AdditionalInformation.Properties
{
    public class DevicePropertiesViewModel : InformationBaseViewModel
    {
        private readonly ConfiguratorCore _configuratorCore;

        private Device _device;

        public DevicePropertiesViewModel(ConfiguratorCore configuratorCore, Device device)
            : base(configuratorCore, string.Empty)
        {
            _configuratorCore = configuratorCore;
            _device = device;
        }

        /// <summary>
        /// Looked up in the graph on every read; yields null when there is no parent or the parent
        /// is not a GraphElement.
        /// </summary>
        public string DeviceGroup
        {
            get
            {
                var parent = _configuratorCore.SolutionGraph.GetParent(_device) as GraphElement;
                return parent?.Name;
            }
        }

        public string DeviceId
        {
            get { return _device.Id; }
        }

        public string DeviceName
        {
            get { return _device.Name; }

            set
            {
                // Null, empty and whitespace-only input is ignored, and the stored name is
                // trimmed, so "  Pump 1 " is saved as "Pump 1" while "   " leaves the old name
                // untouched.
                if (string.IsNullOrEmpty(value))
                {
                    return;
                }

                var trimmedValue = value.Trim();
                if (string.IsNullOrEmpty(trimmedValue))
                {
                    return;
                }

                _device.Name = trimmedValue;
                RaisePropertyChanged();
            }
        }

        public override bool IsIdentifiableStillInGraph()
        {
            if (_device == null)
            {
                return false;
            }

            return ConfiguratorCore.SolutionGraph.ExistsIdentifiable(_device);
        }

        public override void Refresh(object newObject)
        {
            base.Refresh(newObject);

            // The reference is replaced only by a device with a different id; a new instance with
            // the same id keeps the old reference, yet DeviceName is still re-announced.
            if (newObject is Device && ((Device) newObject).Id != _device?.Id)
            {
                _device = newObject as Device;
            }

            RaisePropertyChanged("DeviceName");
        }

        public override void RefreshIfSameObject(object newObject)
        {
            var refreshDevice = newObject as Device;

            if (null != refreshDevice && DeviceId == refreshDevice.Id)
            {
                // A matching id is not enough: the device must also be placed in the configurator
                // now shown, logical or physical.
                bool isLogicalConfigurator = _configuratorCore.CurrentConfiguratorType == ConfiguratorTypes.Logical
                    && refreshDevice.LogicalNetworkProperties.IsPlaced;

                bool isPhysicalConfigurator =
                    _configuratorCore.CurrentConfiguratorType == ConfiguratorTypes.Physical &&
                    refreshDevice.PhysicalNetworkProperties.IsPlaced;

                if (isLogicalConfigurator || isPhysicalConfigurator)
                {
                    Refresh(refreshDevice);
                }
            }
        }

        public override void Reset()
        {
            base.Reset();
            _device = null;
        }
    }
}
