/*
 * Base for converters that write network data from a solution graph into a CAEX file. Subclasses
 * implement AddItems and share the graph and target file passed to this constructor. The base
 * class supplies helpers that build internal links. A node link ties a network interface to its
 * network. A port link ties two ports joined by physical connections. Both link helpers return
 * null when a required hardware id is missing.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Graph;
using Cyravex.Aml.Apc.Common.Extensions;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Common.Schema;
using Cyravex.SelectionTool.Platform.AutomationMl.V140.Helpers;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V140.Export.Network
{
    internal abstract class NetworkExportConverterBase
        : INetworkExportConverter
    {
        public abstract void AddItems();

        protected AutomationMlFactory AutomationMlFactory { get; } = new AutomationMlFactory();

        protected NetworkExportConverterBase(ISolutionGraph solutionGraph, CAEXFile caexFile)
        {
            SolutionGraph = solutionGraph;
            CaexFile = caexFile;
        }

        /// <summary>
        /// Re-evaluated on each access. First throws if the file has no instance hierarchy or that
        /// hierarchy has no internal element, and the cast throws if the element is not an
        /// IAutomationProject.
        /// </summary>
        protected IAutomationProject AutomationProject =>
            (IAutomationProject)CaexFile.InstanceHierarchy.First().InternalElement.First();

        protected CAEXFile CaexFile { get; }

        protected ISolutionGraph SolutionGraph { get; }

        /// <summary>
        /// Builds a link named "&lt;interface&gt;_&lt;network&gt;". Side A is the interface's node
        /// id tagged with the Node link type, and side B is the network's id tagged with the Subnet
        /// type. Returns null if either id is null or empty, and the link already created is then
        /// dropped.
        /// </summary>
        protected IInternalLink CreateNodeLink(LogicalConnection connection)
        {
            var networkInterface = connection.NetworkInterface;
            var network = connection.Network;
            var refPartnerSideInternalLinkTypes = AutomationMlFactory.CreateInternalLinkTypes();
            var internalLink = AutomationMlFactory.CreateInternalLink(
                connection, networkInterface.Name + "_" + network.Name);

            var networkNodeRefHardware = AutomationMlStructureHelper.GetAutomationMlNodeIdProperty(networkInterface);
            var networkRefHardware = AutomationMlStructureHelper.GetAutomationMlIdProperty(network);

            if (string.IsNullOrEmpty(networkNodeRefHardware))
            {
                return null;
            }

            if (string.IsNullOrEmpty(networkRefHardware))
            {
                return null;
            }

            // Each partner side has the form "<id>:<link type>".
            internalLink.RefPartnerSideA = networkNodeRefHardware + ":" + refPartnerSideInternalLinkTypes.Node;
            internalLink.RefPartnerSideB = networkRefHardware + ":" + refPartnerSideInternalLinkTypes.Subnet;

            return internalLink;
        }

        protected IInternalLink CreatePortLink(IList<PhysicalConnection> connections, IList<Port> ports)
        {
            // Only a pair forms a port link, so one or three connections give null.
            if (connections.Count != 2)
            {
                return null;
            }

            // Each connection's Source must be an IConnector, otherwise the method returns null.
            var connectorA = connections[0].Source as IConnector;
            var connectorB = connections[1].Source as IConnector;

            if (connectorA is null || connectorB is null)
            {
                return null;
            }

            // Unlike the checks above, First throws when no port's connector has the matching Id
            // instead of returning null.
            var portA = ports.First(p => p.Connector is not null && p.Connector.Id == connectorA.Id);
            var portB = ports.First(p => p.Connector is not null && p.Connector.Id == connectorB.Id);

            var refPartnerSideInternalLinkTypes = AutomationMlFactory.CreateInternalLinkTypes();
            // The name joins both port names, e.g. ports "P1" and "P2" give "P1_P2". The first
            // connection is passed as the link's source.
            var internalLink = AutomationMlFactory.CreateInternalLink(
                connections.First(), portA.Name + "_" + portB.Name);

            var portARefHardware = AutomationMlStructureHelper.GetAutomationMlPortIdProperty(portA);
            var portBRefHardware = AutomationMlStructureHelper.GetAutomationMlPortIdProperty(portB);

            if (string.IsNullOrEmpty(portARefHardware))
            {
                return null;
            }

            if (string.IsNullOrEmpty(portBRefHardware))
            {
                return null;
            }

            // Both sides use the Port link type, since the link is port to port.
            internalLink.RefPartnerSideA = portARefHardware + ":" + refPartnerSideInternalLinkTypes.Port;
            internalLink.RefPartnerSideB = portBRefHardware + ":" + refPartnerSideInternalLinkTypes.Port;

            return internalLink;
        }

        protected IEnumerable<PhysicalConnection> GetPhysicalConnections() =>
            SolutionGraph.GetIdentifiableAssociations<PhysicalConnection>();
    }
}
