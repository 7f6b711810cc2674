/*
 * Collects the devices created for a plant into per-kind lists plus one combined list, and gives
 * each device networking-group placement info as it is added. The four Add methods share one group
 * id and one sort counter. The counter grows by one for each added device of any kind and is never
 * reset, while StartNewNetworkingGroup only advances the group id. The three software devices are
 * stored separately and get neither placement info nor a place in AllDevices.
 */
using System.Collections.Generic;
using Cyravex.SelectionTool.Product.PlantConfigurator.ValueObjects;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Base.Prism.SelectionTool.Helper;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.DeviceBuilder
{
    internal class DeviceCollector
    {
        private readonly IList<Device> _allDevices = new List<Device>();
        /// <summary>
        /// Each pair holds the panel as key and its connection box as value.
        /// </summary>
        private readonly IList<KeyValuePair<Device, Device>> _connectionBoxDevices = new List<KeyValuePair<Device, Device>>();
        private readonly IList<Device> _devices = new List<Device>();
        private readonly IList<Device> _ipcs = new List<Device>();
        private readonly IList<Device> _panels = new List<Device>();
        /// <summary>
        /// Group 0 lays its children out vertically and every later group horizontally.
        /// </summary>
        private int _currentNetworkingGroupId;
        private int _sorting;

        public IEnumerable<Device> AllDevices => _allDevices;
        public IEnumerable<KeyValuePair<Device, Device>> ConnectionBoxesDevices => _connectionBoxDevices;
        public IEnumerable<Device> Devices => _devices;
        public IEnumerable<Device> Ipcs => _ipcs;
        public IEnumerable<Device> Panels => _panels;
        public Device SoftwareControllerDevice { get; private set; }
        public Device Step7SoftwareDevice { get; private set; }
        public Device WinCcSoftwareDevice { get; private set; }

        public void AddConnectionBox(Device panel, Device connectionBox)
        {
            // Only the connection box gets placement info and goes into AllDevices; the panel is
            // recorded only as the pair's key.
            SetNetworkingGroupId(connectionBox);
            _connectionBoxDevices.Add(new KeyValuePair<Device, Device>(panel, connectionBox));
            _allDevices.Add(connectionBox);
        }

        public void AddDevice(Device device)
        {
            SetNetworkingGroupId(device);
            _devices.Add(device);
            _allDevices.Add(device);
        }

        public void AddIpc(Device ipc)
        {
            SetNetworkingGroupId(ipc);
            _ipcs.Add(ipc);
            _allDevices.Add(ipc);
        }

        public void AddPanel(Device panel)
        {
            SetNetworkingGroupId(panel);
            _panels.Add(panel);
            _allDevices.Add(panel);
        }

        private void SetNetworkingGroupId(Device device)
        {
            // Example: two devices added in group 0 get sort values 0 and 1 with vertical
            // orientation. After StartNewNetworkingGroup, the next panel gets group 1, sort value
            // 2 and horizontal orientation.
            var orientation = _currentNetworkingGroupId == 0 ? NetworkingGroupHelper.ChildrenGroupsOrientation.Vertical : NetworkingGroupHelper.ChildrenGroupsOrientation.Horizontal;
            var info = new NetworkingGroupHelper.DevicePlacementInfo(0, _currentNetworkingGroupId, _sorting, orientation);
            NetworkingGroupHelper.SetPlacementInfo(device, info);

            _sorting++;
        }

        public void SetSoftwareController(Device device)
        {
            SoftwareControllerDevice = device;
        }

        public void SetStep7Software(Device device)
        {
            Step7SoftwareDevice = device;
        }

        public void SetWinCcSoftware(Device device)
        {
            WinCcSoftwareDevice = device;
        }

        public void StartNewNetworkingGroup()
        {
            // Leaves the sort counter alone, so sort values stay unique across groups.
            _currentNetworkingGroupId++;
        }
    }
}
