/*
 * Computes a free vertical position in the physical netview for a new network or a new set of
 * transmission mediums. Each public method first builds one 20-high rectangle per existing
 * compatible network, or per cable and wireless LAN, spanning the x-range of its interfaces or
 * ports. FindFreeYPosition then starts below the lowest involved device and steps down until the
 * new band overlaps none of those rectangles. Callers supply the functions that read element
 * coordinates.
 */
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Graph;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;

namespace Cyravex.Base.Prism.SelectionTool.Helper.PlacementService
{
    /// <summary>
    /// Contains methods to find places in the physical network that are free for new network interfaces.
    /// </summary>
    public static class NetworkLayoutCalculationHelper
    {
        private static double FindFreeYPosition(IEnumerable<GraphElement> networkInterfacesOrPorts, List<Rect> otherRects, IEnumerable<Device> devices, Func<GraphElement, double> getXPosition, Func<GraphElement, double> getYPosition)
        {
            // Start 160 below the lowest device, or at 170 when there are no devices; devices at y
            // 50 and 200 give 360.
            var networkY = devices.Select(getYPosition).DefaultIfEmpty(10).Max() + 100 + 40 + 20;
            var networkPortsOrInterfacesList = networkInterfacesOrPorts as IList<GraphElement> ?? networkInterfacesOrPorts.ToList();
            // Any interface with a type in LogicalPhysicalTypes pushes the start down by another
            // 29.5.
            if (networkPortsOrInterfacesList.OfType<NetworkInterface>().Any(ni => NetworkTypes.LogicalPhysicalTypes.Contains(ni.NetworkType)))
            {
                networkY += 29.5;
            }
            var rect = GetRect(networkPortsOrInterfacesList, networkY, 0, getXPosition);
            // Move the rect a little bit to compensate the height
            rect.Y += 0.001;
            rect.Height -= 0.002;
            // WPF IntersectsWith counts touching edges as overlap, hence the shrink above; each
            // step moves 20, so with the new band at 360 and another at 370 to 390, the loop stops
            // at 400.
            while (otherRects.Any(rect.IntersectsWith))
            {
                rect.Y += 20;
                networkY += 20;
            }
            return networkY;
        }

        /// <summary>
        /// Finds a y-position in the physical for a new network (specified by network interfaces).
        /// </summary>
        public static double FindNetworkYPosition(ISolutionGraph graph, IEnumerable<NetworkInterface> networkInterfaces, Func<GraphElement, double> getXPosition, Func<GraphElement, double> getYPosition)
        {
            var networkInterfacesList = networkInterfaces as IList<NetworkInterface> ?? networkInterfaces.ToList();
            var networkRects = new List<Rect>();
            if (networkInterfacesList.Any())
            {
                // Compatibility is judged from the first interface's network type only.
                var compatibleNetworkTypes = networkInterfacesList.First().NetworkType;
                var compatibleNetworks = graph.GetIdentifiables<Network>().Where(otherNetwork => NetworkTypes.AreCompatible(compatibleNetworkTypes, otherNetwork.NetworkType)).ToList();
                foreach (var network in compatibleNetworks)
                {
                    // Networks without a stored y or without interfaces give no rectangle and
                    // never block a position.
                    if (!network.NetworkingPositionY.HasValue)
                    {
                        continue;
                    }
                    var interfaces = graph.GetNetworkInterfaces(network).ToList();
                    if (!interfaces.Any())
                    {
                        continue;
                    }
                    // The network's name width is the minimum rectangle width, so a network with
                    // one interface still reserves a width that grows with its name.
                    var rect = GetRect(interfaces, network.NetworkingPositionY.Value, GetNetworkNameWidth(network), getXPosition);
                    networkRects.Add(rect);
                }
            }
            var devices = networkInterfacesList.Select(networkInterface => graph.GetDeviceForNetworkInterface(networkInterface));
            return FindFreeYPosition(networkInterfacesList, networkRects, devices, getXPosition, getYPosition);
        }

        /// <summary>
        /// Finds a y-position in the physical for a new set of transmission mediums (specified by the ports) in the physical netview.
        /// </summary>
        public static double FindTransmissionMediumYPosition(ISolutionGraph graph, IEnumerable<Port> ports, Func<GraphElement, double> getXPosition, Func<GraphElement, double> getYPosition)
        {
            // All cables and wireless LANs are considered, with no compatibility filter, and their
            // rectangles have no minimum width.
            var allMediums = graph.GetIdentifiables<Cable>().Cast<ITransmissionMedium>().ToList();
            allMediums.AddRange(graph.GetIdentifiables<WirelessLan>());

            var transmissionMediumRects = new List<Rect>();
            foreach (var transmissionMedium in allMediums)
            {
                if (!transmissionMedium.NetworkingPositionY.HasValue)
                {
                    continue;
                }
                var connectedPorts = graph.GetPorts(transmissionMedium).ToList();
                if (!connectedPorts.Any())
                {
                    continue;
                }
                var rect = GetRect(connectedPorts, transmissionMedium.NetworkingPositionY.Value, 0, getXPosition);
                transmissionMediumRects.Add(rect);
            }

            var portList = ports as IList<Port> ?? ports.ToList();
            var devices = portList.Select(port => graph.GetDeviceForPort(port));
            return FindFreeYPosition(portList, transmissionMediumRects, devices, getXPosition, getYPosition);
        }

        private static double GetNetworkNameWidth(Network network)
        {
            var nameLength = string.IsNullOrEmpty(network.Name) ? 0 : network.Name.Length;
            // Six units per character plus 80, so an 8-character name gives 128 and an empty or
            // null name gives 80.
            return 6 * nameLength + 40 + 40;
        }

        private static Rect GetRect(IEnumerable<GraphElement> networkInterfacesOrPorts, double y, double minWidth, Func<GraphElement, double> getXPosition)
        {
            // An empty set becomes a single x of 0.
            var xPositions = networkInterfacesOrPorts.Select(getXPosition).DefaultIfEmpty(0).ToList();
            var x1 = xPositions.Min();
            var x2 = xPositions.Max();
            // Equal ends are widened by 20 on each side: a single element at x 100 spans 80 to
            // 120.
            if (DoubleExtensions.Equal(x1, x2))
            {
                x1 -= 20;
                x2 += 20;
            }
            // A span narrower than minWidth is widened around its center; 80 to 120 with minWidth
            // 128 becomes 36 to 164.
            if (x2 - x1 < minWidth)
            {
                var center = (x1 + x2) / 2;
                x1 = center - minWidth / 2;
                x2 = center + minWidth / 2;
            }
            // A negative left edge is shifted so the rectangle starts at 20 while keeping its
            // width: -30 to 50 becomes 20 to 100.
            if (x1 < 0)
            {
                x2 += -x1 + 20;
                x1 = 20;
            }
            var height = 20d;
            var y1 = y;
            var y2 = y1 + height;
            return new Rect(x1, y1, x2 - x1, y2 - y1);
        }
    }
}
