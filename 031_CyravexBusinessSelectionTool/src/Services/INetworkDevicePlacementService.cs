using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using System;
using System.Collections.Generic;

namespace Cyravex.Business.SelectionTool.Services
{
    /// <summary>
    /// Provides methods to place devices with networks, so that they don't overlapp and just have to be moved if needed.
    /// </summary>
    public interface INetworkDevicePlacementService
    {
        /// <summary>
        /// Returns a tuple list with free positions (and some other information depending on imageType) for a device to get placed.
        /// </summary>
        /// <param name="device">The devices to get placed.</param>
        /// <param name="supportedNetworkTypes">All network types to get placed.</param>
        /// <param name="networkPlacementSelector">Function to get the corresponding network placement (depending on iamgeType).</param>
        /// <param name="imageType">The type of graget image.</param>
        /// <returns></returns>
        IEnumerable<Tuple<Device, NetworkPlacementData>> FindFreeDevicePositions(IEnumerable<Device> device, IEnumerable<string> supportedNetworkTypes, Func<Device, NetworkPlacement> networkPlacementSelector, ImageTypes imageType);

        /// <summary>
        /// Returns Y position for given NetworkInterfaces.
        /// </summary>
        /// <param name="graph">The graph where the new network resides in.</param>
        /// <param name="networkInterfaces">The network interfaces to be placed.</param>
        /// <returns>Suitable Y position within the graph.</returns>
        double FindYPositionForNewLogicalNetwork(ISolutionGraph graph, IEnumerable<NetworkInterface> networkInterfaces);
    }
}
