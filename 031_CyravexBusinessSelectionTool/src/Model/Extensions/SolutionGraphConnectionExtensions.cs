/*
 * Each extension forwards its arguments unchanged to a static helper (Dc24VoltNetworkHelper,
 * NetworkHelper, ArticleContainerHelper, ProjectHelper, ConnectionHelper or
 * ConfigurationOptionHelper), so behaviour, null handling and result order are decided there.
 * Default parameter values declared on these signatures are compiled into the calling code.
 */
using System;
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model.Helper;

namespace Cyravex.Business.SelectionTool.Model.Extensions
{
    /// <summary>
    /// The connection, order-delta, project-device and configuration-option helpers in the extension form in which the rules call them
    /// (graph.GetConnections(...), graph.GetDirectOutgoingConnections(...), graph.GetNetworkInterfaces(network), ...); each hands on to the helper that does the work.
    /// </summary>
    public static class SolutionGraphConnectionExtensions
    {
        /// <summary>
        /// Unlike the other members, this one extends Device and takes the graph as its argument,
        /// so it is called as device.GetNetworkConnectedToDevice(graph).
        /// </summary>
        public static IEnumerable<Network.Network> GetNetworkConnectedToDevice(this Device device, ISolutionGraph graph)
            => Dc24VoltNetworkHelper.GetNetworkConnectedToDevice(device, graph);

        public static IEnumerable<Network.NetworkInterface> GetNetworkInterfaces(this ISolutionGraph graph, Network.Network network)
            => Network.NetworkHelper.GetNetworkInterfaces(graph, network);

        public static IEnumerable<Network.NetworkInterface> GetDc24VNetworkInterface(this ISolutionGraph graph, Article article)
            => Dc24VoltNetworkHelper.GetDc24VNetworkInterface(graph, article);

        public static void AddOrderDelta(this ISolutionGraph graph, ArticleContainer articleContainer, OrderDelta orderDelta)
            => ArticleContainerHelper.AddOrderDelta(graph, articleContainer, orderDelta);

        public static void RemoveOrderDelta(this ISolutionGraph graph, OrderDelta orderDelta)
            => ArticleContainerHelper.RemoveOrderDelta(graph, orderDelta);

        /// <summary>
        /// nameSorted defaults to false, leaving the order to ProjectHelper.GetDevices; passing
        /// true asks it for name order.
        /// </summary>
        public static IEnumerable<Device> GetDevices(this ISolutionGraph graph, Project project, bool nameSorted = false)
            => ProjectHelper.GetDevices(graph, project, nameSorted);

        /// <summary>
        /// identifiableIsTarget defaults to false and predicate to null, so a plain call passes
        /// both defaults on to ConnectionHelper.GetConnections unchanged.
        /// </summary>
        public static IEnumerable<Connection> GetConnections(this ISolutionGraph graph, Identifiable identifiable, bool identifiableIsTarget = false, Func<Connection, bool> predicate = null)
            => ConnectionHelper.GetConnections(graph, identifiable, identifiableIsTarget, predicate);

        /// <summary>
        /// GetDirectOutgoingConnections and GetDirectIncomingConnections take no direction flag;
        /// the direction is chosen by which of the two is called.
        /// </summary>
        public static IEnumerable<Connection> GetDirectOutgoingConnections(this ISolutionGraph graph, Identifiable identifiable, Func<Connection, bool> predicate = null)
            => ConnectionHelper.GetDirectOutgoingConnections(graph, identifiable, predicate);

        public static IEnumerable<Connection> GetDirectIncomingConnections(this ISolutionGraph graph, Identifiable identifiable, Func<Connection, bool> predicate = null)
            => ConnectionHelper.GetDirectIncomingConnections(graph, identifiable, predicate);

        public static IEnumerable<ConfigurationOption> GetConfigurationOptions(this ISolutionGraph graph, Article article)
            => ConfigurationOptionHelper.GetConfigurationOptions(graph, article);
    }
}
