/*
 * Exports Ethernet and PROFINET wiring to AutomationML. AddItems first appends one node link per
 * Ethernet logical connection, then one IO-system link per PROFINET connection. Each IO-system
 * link ties the sender interface's AutomationML id to the receiver interface's IO system id. Links
 * that come back null are dropped in both passes, and the project's existing links are only
 * appended to, never replaced.
 */
using Cyravex.Aml.Apc.Common.Extensions;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Common.Schema;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.SelectionTool.Platform.AutomationMl.V130.Helpers;
using ModelBaseExtensions = Cyravex.Aml.Apc.Common.Extensions.ModelBaseExtensions;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V130.Export.Network;

internal class ProfinetExportConverter : NetworkExportConverterBase
{
    public ProfinetExportConverter(ISolutionGraph solutionGraph, CAEXFile caexFile) : base(solutionGraph, caexFile)
    {
    }

    private void AddEthernetLayerLinks()
    {
        //Get Ethernet connections from solutionGraph
        IEnumerable<LogicalConnection> ethernetConn = TstStructureHelper.GetEthernetConnections(SolutionGraph);
        IEnumerable<IInternalLink> links = ethernetConn.Select(CreateNodeLink);

        // Only non-null node links are passed on, so Ethernet connections that CreateNodeLink
        // returned null for add nothing.
        AutomationProject.AddLinks(links.Where(ethernetConn => ethernetConn != null)!);
    }

    public override void AddItems()
    {
        // The two passes run in this order, so the Ethernet links are handed to AddLinks before
        // the PROFINET ones.
        AddEthernetLayerLinks();
        AddProfinetLayerLinks();
    }

    private void AddProfinetLayerLinks()
    {

        //Get Profinet connections from solutionGraph
        IEnumerable<Connection> profinetConn = TstStructureHelper.GetProfinetConnections(SolutionGraph);
        // Each Profinet connection yields one IO-system link; connections without ids are dropped.
        IEnumerable<IInternalLink> links = profinetConn.Select(CreateIoSytemLink);

        AutomationProject.AddLinks(links.Where(link => link != null)!);
    }

    /// <summary>
    /// Resolves both connection endpoints to NetworkInterface objects by node id and names the link
    /// "Source_Target" from the node names.
    /// </summary>
    private IInternalLink CreateIoSytemLink(Connection connection)
    {
        Cyravex.Graph.INode sender = connection.Source;
        Cyravex.Graph.INode receiver = connection.Target;

        //Get network interface from solutionGraph with the sender ID
        NetworkInterface plcNetworkInterface = SolutionGraph.GetIdentifiable<NetworkInterface>(sender.Id);

        //Get network interface from solutionGraph with the receiver ID
        NetworkInterface deviceNetworkInterface = SolutionGraph.GetIdentifiable<NetworkInterface>(receiver.Id);

        IInternalLinkTypes internalLinkTypes = AutomationMlFactory.CreateInternalLinkTypes();
        var plcDeviceIoSystemLink =
            AutomationMlFactory.CreateInternalLink(plcNetworkInterface,
                $"{connection.Source.Name}_{connection.Target.Name}");
        // Side A's id is read from the sender's interface, and side B's IO system id is read from
        // the receiver's interface.
        string deviceAutomationMlIoSystemId = plcNetworkInterface.GetAutomationMlIdProperty();
        string plcIoSystemNrProperty = deviceNetworkInterface.GetAutomationMlIoSystemIdProperty();
        // Returning null here is what AddProfinetLayerLinks filters out, so a connection with
        // either id missing or empty produces no link.
        if (string.IsNullOrEmpty(deviceAutomationMlIoSystemId) || string.IsNullOrEmpty(plcIoSystemNrProperty))
            return null;
        // For example, sender id "P1" and receiver IO system "D1" give sides "P1:" plus the
        // Interface type and "D1:" plus the IoSystem type.
        plcDeviceIoSystemLink.RefPartnerSideA = $"{deviceAutomationMlIoSystemId}:{internalLinkTypes.Interface}";
        plcDeviceIoSystemLink.RefPartnerSideB = $"{plcIoSystemNrProperty}:{internalLinkTypes.IoSystem}";
        return plcDeviceIoSystemLink;
    }
}
