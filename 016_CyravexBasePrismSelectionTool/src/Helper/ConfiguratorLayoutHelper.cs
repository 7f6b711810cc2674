using Cyravex.Business.SelectionTool.Model.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.Helper.PlacementService;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;

namespace Cyravex.Base.Prism.SelectionTool.Helper
{
    /// <summary>
    /// Helper for the configurator layout. It contains delegates for calculating the absolute position, height and width and provides
    /// method for calculating the position of nodes in the network layout.
    /// </summary>
    public static class ConfiguratorLayoutHelper
    {
        /// <summary>
        /// Gets or sets the delegate for calculating the absolute X position of a graph element.
        /// </summary>
        public static Func<object, double> CalculatAbsolutXPosition { get; set; }

        /// <summary>
        /// Gets or sets the delegate for calculating the absolute Y position of a graph element.
        /// </summary>
        public static Func<object, double> CalculatAbsolutYPosition { get; set; }

        /// <summary>
        /// Gets or sets the delegate for calculating the height of a graph element.
        /// </summary>
        public static Func<object, double> CalculatHeight { get; set; }

        /// <summary>
        /// Gets or sets the delegate for calculating the width of a graph element.
        /// </summary>
        public static Func<object, double> CalculatWidth { get; set; }

        /// <summary>
        /// Gets or sets the action to be called when the position of a graph element changes.
        /// </summary>
        public static Action<object> PositionChanged { get; set; }

        /// <summary>
        /// Gets or sets the action to be called when the visibility of a graph element changes.
        /// </summary>
        public static Action<object> VisibilityChanged { get; set; }

        /// <summary>
        /// Cleans the properties of the helper.
        /// </summary>
        public static void CleanPropierties()
        {
            // These assignments drop the registered callbacks. The Get methods then return 0 until
            // new delegates are set, and the change callbacks are no longer invoked.
            CalculatAbsolutXPosition = null!;
            CalculatAbsolutYPosition = null!;
            PositionChanged = null!;
            VisibilityChanged = null!;
        }

        /// <summary>
        /// Finds the Y position for the network on <see cref="ISolutionGraph">graph</see>
        /// which have the following <see cref="NetworkInterface">network interfaces</see>
        /// </summary>
        /// <param name="graph">The graph.</param>
        /// <param name="networkInterfaces">All network interfaces.</param>
        /// <returns>The network position on y-axis.</returns>
        public static double FindNetworkYPosition(ISolutionGraph graph, IEnumerable<NetworkInterface> networkInterfaces)
        {
            // Unset delegates are replaced with zero-returning functions, so the calculation
            // helper always receives callable position functions, even after CleanPropierties.
            return NetworkLayoutCalculationHelper.FindNetworkYPosition(graph, networkInterfaces, CalculatAbsolutXPosition ?? (_ => 0d), CalculatAbsolutYPosition ?? (_ => 0d));
        }

        /// <summary>
        /// Finds the Y position for the network on <see cref="Port">Ports</see>
        /// which have the following <see cref="NetworkInterface">network interfaces</see>
        /// </summary>
        /// <param name="graph">The graph.</param>
        /// <param name="ports">All ports.</param>
        /// <returns>The network position on y-axis.</returns>
        public static double FindTransmissionMediumYPosition(ISolutionGraph graph, IEnumerable<Port> ports)
        {
            // This uses the same zero fallback as FindNetworkYPosition, so ports are placed even
            // when no position delegates are registered.
            return NetworkLayoutCalculationHelper.FindTransmissionMediumYPosition(graph, ports, CalculatAbsolutXPosition ?? (_ => 0d), CalculatAbsolutYPosition ?? (_ => 0d));
        }

        /// <summary>
        /// Gets the absolute X position of an object.
        /// </summary>
        public static double GetAbsoluteXPosition(object obj) => CalculatAbsolutXPosition?.Invoke(obj) ?? 0d;

        /// <summary>
        /// Gets the absolute Y position of an object.
        /// </summary>
        public static double GetAbsoluteYPosition(object obj) => CalculatAbsolutYPosition?.Invoke(obj) ?? 0d;

        /// <summary>
        /// Gets the height of a <see cref="NetworkInterface"/>.
        /// </summary>
        public static double GetHeight(NetworkInterface networkInterface) => CalculatHeight?.Invoke(networkInterface) ?? 0d;

        /// <summary>
        /// Gets the height of a <see cref="Port"/>.
        /// </summary>
        public static double GetHeight(Port port) => CalculatHeight?.Invoke(port) ?? 0d;

        /// <summary>
        /// Gets the width of a <see cref="NetworkInterface"/>.
        /// </summary>
        public static double GetWidth(NetworkInterface networkInterface) => CalculatWidth?.Invoke(networkInterface) ?? 0d;

        /// <summary>
        /// Gets the X position of the endpoint of a physical connection at its source.
        /// </summary>
        /// <param name="graph">The graph.</param>
        /// <param name="physicalConnection">The physical connection.</param>
        /// <returns>The X position of the connection endpoint at the source.</returns>
        /// <exception cref="ArgumentNullException">Thrown when <paramref name="graph"/> or <paramref name="physicalConnection"/> is null.</exception>
        public static double GetXPositionForConnectionSource(ISolutionGraph graph, PhysicalConnection physicalConnection)
        {
            // Both checks run before any delegate is invoked or the graph is queried, so a null
            // argument fails here rather than inside a callback.
            ArgumentNullException.ThrowIfNull(graph, nameof(graph));
            ArgumentNullException.ThrowIfNull(physicalConnection, nameof(physicalConnection));

            // The X position is read before the connection list is built. It is therefore taken
            // from the current delegate even when the method returns zero.
            var xPosition = GetAbsoluteXPosition(physicalConnection.Source);
            var physicalConnections = new List<PhysicalConnection>();

            // A network interface contributes its single connection, while a connector contributes
            // all of its connections. Any other source type leaves the list empty and ends in the
            // zero return below.
            if (physicalConnection.Source is NetworkInterface networkInterface)
            {
                physicalConnections.Add(graph.GetPhysicalConnection(networkInterface));
            }
            else if (physicalConnection.Source is IConnector connector)
            {
                physicalConnections.AddRange(graph.GetPhysicalConnections(connector));
            }

            //Only consider connections with a transmission medium
            physicalConnections = physicalConnections.Where(conn => conn.TransmissionMedium != null).ToList();

            if (!physicalConnections.Any())
            {
                // Zero here is an absolute coordinate, not an offset from the source. Callers
                // cannot tell it apart from a source that really lies at X = 0.
                return 0; //No connections with a transmission medium
            }

            // The endpoints share a fixed span of 16 units starting at the source's X, each
            // getting an equal slot. With 4 connections each slot is 4 wide, so index 1 sits at x
            // + 4 + 2 = x + 6, the slot's center.
            var connectionEndpointWidth = 16.0 / physicalConnections.Count;
            // The lookup is by reference or Equals against the filtered list. If this connection
            // has no transmission medium or was not returned by the source, the index is -1 and
            // the result falls half a slot left of the source's X.
            var currentIndex = physicalConnections.IndexOf(physicalConnection);

            return xPosition + ((currentIndex * connectionEndpointWidth) + (connectionEndpointWidth / 2));
        }
    }
}
