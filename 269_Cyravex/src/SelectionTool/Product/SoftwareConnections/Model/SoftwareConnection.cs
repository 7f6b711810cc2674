/*
 * Immutable record that pairs a software device with the connection linking it to the currently
 * selected device, along with other connected devices and an enabled flag; the master view models
 * wrap each record in a SoftwareConnectionViewModel.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.SelectionTool.Product.SoftwareConnections.Model
{
    public class SoftwareConnection
    {
        public SoftwareConnection(Connection connectionToCurrentDevice,
                                  Device softwareDevice,
                                  IEnumerable<Device> otherConnectedDevices,
                                  bool isDeviceEnabled)
        {
            ConnectionToCurrentDevice = connectionToCurrentDevice;
            SoftwareDevice = softwareDevice;
            OtherConnectedDevices = otherConnectedDevices;
            IsDeviceEnabled = isDeviceEnabled;
        }

        /// <summary>
        /// May be null: when the base master view model builds its initial selection, it treats an
        /// entry with no connection here as not yet connected.
        /// </summary>
        public Connection ConnectionToCurrentDevice { get; }
        public Device SoftwareDevice { get; }
        public IEnumerable<Device> OtherConnectedDevices { get; }
        public bool IsDeviceEnabled { get; }
    }
}
