/*
 * Exports PROFIBUS wiring to AutomationML. For each PROFIBUS logical connection it builds a node
 * link. When that connection's interface runs in slave mode, it also links the slave interface to
 * the IO system of the master on the same network. All links are gathered into a copy of the
 * project's existing internal links, and that copy then replaces the project's list in a single
 * ReplaceLinks call.
 */
using Cyravex.Aml.Apc.Common.Extensions;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Common.Schema;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.SelectionTool.Platform.AutomationMl.V130.Helpers;
using ModelBaseExtensions = Cyravex.Aml.Apc.Common.Extensions.ModelBaseExtensions;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V130.Export.Network;

internal class ProfibusExportConverter : NetworkExportConverterBase
{
    public ProfibusExportConverter(ISolutionGraph solutionGraph, CAEXFile caexFile) : base(solutionGraph, caexFile)
    {
    }

    public override void AddItems()
    {
        AddProfibusLayerLinks();
    }

    private void AddProfibusLayerLinks()
    {
        // Starting from the links already in the project keeps them in place when ReplaceLinks
        // swaps in the whole list.
        List<IInternalLink> interfaceLinkContainer = AutomationProject.InternalLinks.ToList();

        foreach (LogicalConnection profibusConnection in TstStructureHelper.GetProfibusConnections(SolutionGraph))
        {
            IInternalLink interfaceLink = CreateNodeLink(profibusConnection);
            if (interfaceLink is null) continue;

            interfaceLinkContainer.Add(interfaceLink);


            // Only connections whose interface running mode is exactly "Slave" get the extra
            // IO-system link; every other mode stops after the node link.
            if (!IsSlave(profibusConnection)) continue;

            IInternalLink? slaveDPMasterLink = GetSlaveDpMasterLink(profibusConnection);
            if (slaveDPMasterLink is null) continue;
            interfaceLinkContainer.Add(slaveDPMasterLink);

        }

        AutomationProject.ReplaceLinks(interfaceLinkContainer);
    }

    /// <summary>
    /// Looks through all logical connections with the same network id and returns the first whose
    /// interface running mode is "Master", or null if there is none; with several masters, only the
    /// first one found is used.
    /// </summary>
    private LogicalConnection? GetMasterConnection(LogicalConnection connection)
    {
        var network = connection.Network;

        return SolutionGraph.GetIdentifiableAssociations<LogicalConnection>()
            .Where(conn => conn.Network.Id == network.Id)
            .FirstOrDefault(conn => conn.NetworkInterface.RunningMode == "Master");
    }

    private IInternalLink? GetSlaveDpMasterLink(LogicalConnection profibusConnection)
    {
        var network = profibusConnection.Network;
        NetworkInterface slave = profibusConnection.NetworkInterface;
        LogicalConnection masterConnection = GetMasterConnection(profibusConnection);
        if (null == masterConnection)
        {
            return null;
        }

        IInternalLinkTypes internalLinkTypes = AutomationMlFactory.CreateInternalLinkTypes();
        var slaveDpMasterLink = AutomationMlFactory.CreateInternalLink(network,
            $"{profibusConnection.Source.Name}_{profibusConnection.Target.Name}");

        string slaveInterfaceId = slave.GetAutomationMlIdProperty();
        // The master side comes from the master interface's "AutomationMlIoSystemId" graph
        // property, while the slave side comes from the slave's AutomationML id property.
        string masterIoSystem = ((Cyravex.Graph.GraphElement)masterConnection.NetworkInterface).GetProperty("AutomationMlIoSystemId") as string;
        // If either id is null or empty, the method returns null and the caller adds no slave
        // link. For example, slave id "S1" and master IO system "M1" give sides "S1:" plus the
        // Interface type and "M1:" plus the IoSystem type.
        if (string.IsNullOrEmpty(slaveInterfaceId) || string.IsNullOrEmpty(masterIoSystem))
        {
            return null;
        }
        slaveDpMasterLink.RefPartnerSideA = $"{slaveInterfaceId}:{internalLinkTypes.Interface}";
        slaveDpMasterLink.RefPartnerSideB = $"{masterIoSystem}:{internalLinkTypes.IoSystem}";

        return slaveDpMasterLink;
    }


    private static bool IsSlave(LogicalConnection connection)
        => connection.NetworkInterface.RunningMode == "Slave";
}
