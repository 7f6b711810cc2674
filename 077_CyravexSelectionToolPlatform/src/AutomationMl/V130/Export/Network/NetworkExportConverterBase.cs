using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Common.Schema;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.SelectionTool.Platform.AutomationMl.V130.Helpers;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V130.Export.Network;

/// <summary>
/// This class contains the base-implementation for all network-export-converters. That includes specific functions in
/// order to create links or ports, or even the interface-methods, such as the main-entry point for the call of the
/// conversion.
/// </summary>
internal abstract class NetworkExportConverterBase : INetworkExportConverter
{
    /// <summary>
    /// The factory of the TIA-SDK to create attribute-containing objects with predefined structure.
    /// </summary>
    protected AutomationMlFactory AutomationMlFactory { get; } = new();

    /// <summary>
    /// The constructor to create a new instance of the <see cref="NetworkExportConverterBase"/>-derived class.
    /// </summary>
    /// <param name="solutionGraph">The solution-graph as the tree-structure of the complete solution.</param>
    /// <param name="caexFile">The TIA-object for the complete AML-export-file.</param>
    protected NetworkExportConverterBase(ISolutionGraph solutionGraph, CAEXFile caexFile)
    {
        // Only the references are stored; the project element is looked up on each access, so the
        // CAEX file must hold its instance hierarchy before any converter method runs.
        SolutionGraph = solutionGraph;
        CaexFile = caexFile;
    }

    /// <summary>
    /// Gets the target AutomationProject as specific implementation of an <see cref="InternalElementType"/>, which
    /// contains the valid structure of subnets and links.
    /// </summary>
    protected IAutomationProject AutomationProject =>
        (IAutomationProject)CaexFile.InstanceHierarchy.First().InternalElement.First();
    /// <summary>
    /// The TIA-object for the complete AML-export-file.
    /// </summary>
    protected CAEXFile CaexFile { get; }
    /// <summary>
    /// The solution-graph as the tree-structure of the complete solution.
    /// </summary>
    protected ISolutionGraph SolutionGraph { get; }
    
    /// <summary>
    /// This method creates an internal-link between a node including a profinet-interface (host) and a
    /// subnet.
    /// </summary>
    /// <param name="connection">The TST-graph-connection as a logical connection.</param>
    /// <returns>
    /// Returns the internal-link if both connected objects including a valid AML-ID, otherwise
    /// <c>null</c>.
    /// </returns>
    protected IInternalLink? CreateNodeLink(LogicalConnection connection)
    {
        var nodeInterface = connection.NetworkInterface;
        var network = connection.Network;
        var linkTypes = AutomationMlFactory.CreateInternalLinkTypes();
        // The link is created before the IDs are checked, so on a missing ID it is dropped without
        // ever being attached to the project.
        var link = AutomationMlFactory.CreateInternalLink(connection, $"{nodeInterface.Name}_{network.Name}");
        var nodeId = AutomationMlStructureHelper.GetAutomationMlNodeIdProperty(nodeInterface);
        var subnetId = AutomationMlStructureHelper.GetAutomationMlIdProperty(network);

        // A link needs a resolvable reference on both sides; without an exported node ID or subnet
        // ID the connection is skipped rather than written half-empty.
        if (string.IsNullOrEmpty(nodeId))
            return null;
        if (string.IsNullOrEmpty(subnetId))
            return null;

        // Each partner side has the form "exportedId:interfaceName", for example an ID of "N1" and
        // a node interface type give "N1:" followed by that type.
        link.RefPartnerSideA = nodeId + ":" + linkTypes.Node;
        link.RefPartnerSideB = subnetId + ":" + linkTypes.Subnet;
        return link;
    }

    /// <summary>
    /// This function creates an internal-link between two ports (of nodes or different ones).
    /// </summary>
    /// <param name="connections">The list of two physical connections between a port and each host.</param>
    /// <param name="ports">The allowed and filtered list of ports of the nodes.</param>
    /// <returns>Returns the internal-link if the processing was possible otherwise <c>null</c>.</returns>
    protected IInternalLink? CreatePortLink(IList<PhysicalConnection> connections, IList<Port> ports)
    {
        // Exactly two physical connections describe one port-to-port cable, one per connector; any
        // other count cannot be paired and yields no link.
        if (connections.Count != 2)
            return null;
        // Both sources must be connectors, because the matching port is found through its
        // connector ID.
        if (connections[0].Source is not IConnector leftConnector)
            return null;
        if (connections[1].Source is not IConnector rightConnector)
            return null;

        // First throws when no port carries the connector, so the ports passed in must include
        // every connector found in the connections.
        var leftPort = ports.First(p => p.Connector != null && p.Connector.Id == leftConnector.Id);
        var rightPort = ports.First(p => p.Connector != null && p.Connector.Id == rightConnector.Id);

        var linkTypes = AutomationMlFactory.CreateInternalLinkTypes();
        // The first connection supplies the link's identity, so swapping the list order changes
        // the link source and the A/B sides.
        var link = AutomationMlFactory.CreateInternalLink(connections.First(), $"{leftPort.Name}_{rightPort.Name}");
        var leftPortId = AutomationMlStructureHelper.GetAutomationMlPortIdProperty(leftPort);
        var rightPortId = AutomationMlStructureHelper.GetAutomationMlPortIdProperty(rightPort);

        // A port without an exported ID was not written to the file, so a link to it would dangle.
        if (string.IsNullOrEmpty(leftPortId))
            return null;
        if (string.IsNullOrEmpty(rightPortId))
            return null;

        link.RefPartnerSideA = leftPortId + ":" + linkTypes.Port;
        link.RefPartnerSideB = rightPortId + ":" + linkTypes.Port;
        return link;
    }
    
    /// <summary>
    /// This function gets the physical connections of the solution-graph.
    /// </summary>
    /// <returns>Create the enumeration of physical-connections of the solution-graph.</returns>
    protected IEnumerable<PhysicalConnection> GetPhysicalConnections() =>
        SolutionGraph.GetIdentifiableAssociations<PhysicalConnection>();

    /// <summary>
    /// This function adds all relevant elements (such as ports, links, subnets) to the AML-file-structure.
    /// </summary>
    public abstract void AddItems();
}
