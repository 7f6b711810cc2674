/*
 * Holds the outcome of a NetworkInterfacesAndPortsGraphRepairer.Repair run: the devices it
 * corrected and, among those, the devices whose connection counts changed.
 */
using Cyravex.Business.SelectionTool.Model;
using System.Collections.Generic;

namespace Cyravex.Base.Prism.SelectionTool.Services.GraphRepairer
{
    public class NetworkInterfacesAndPortsGraphRepairerResult
    {
        public IEnumerable<Device> ChangedDevices { get; }

        /// <summary>
        /// Repair adds a device here only when it is also in ChangedDevices.
        /// </summary>
        public IEnumerable<Device> DevicesTheUserShouldBeNotifiedAbout { get; }

        public NetworkInterfacesAndPortsGraphRepairerResult(
            IEnumerable<Device> changedDevices,
            IEnumerable<Device> devicesTheUserShouldBeNotifiedAbout)
        {
            ChangedDevices = changedDevices;
            DevicesTheUserShouldBeNotifiedAbout = devicesTheUserShouldBeNotifiedAbout;
        }
    }
}
