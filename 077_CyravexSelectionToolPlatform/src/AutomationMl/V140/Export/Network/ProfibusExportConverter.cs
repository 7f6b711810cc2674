/*
 * Exports the PROFIBUS layer. For each PROFIBUS connection in the solution graph it adds a node
 * link. When the connection's network interface runs as "Slave", it also adds a link from the
 * slave's interface to the IO system of the master on the same network. New links are gathered on
 * top of a copy of the project's existing internal links and written back with one ReplaceLinks
 * call. A slave link is dropped when no master exists or when either AutomationML id is empty.
 */
using System.Linq;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Common.Schema;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Graph;
using Cyravex.SelectionTool.Platform.AutomationMl.V140.Export.Devices;
using Cyravex.SelectionTool.Platform.AutomationMl.V140.Helpers;
using Cyravex.Aml.Apc.Common.Extensions;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V140.Export.Network;

/// <summary>
///     Converter for the PROFIBUS layer connections.
/// </summary>
internal class ProfibusExportConverter : NetworkExportConverterBase
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ProfibusExportConverter"/> class.
    /// </summary>
    /// <param name="solutionGraph">The solution graph.</param>
    /// <param name="caexFile">The AutomationML export file.</param>
    public ProfibusExportConverter(ISolutionGraph solutionGraph, CAEXFile caexFile)
        : base(solutionGraph, caexFile)
    {
    }

    /// <inheritdoc />
    public override void AddItems()
    {
        AddProfibusLayerLinks();
    }

    /// <summary>
    ///     Add the connections of the PROFIBUS layer
    /// </summary>
    private void AddProfibusLayerLinks()
    {
        // Starting from the existing links keeps them in the list that is handed to ReplaceLinks
        // at the end.
        var linkList = AutomationProject.InternalLinks.ToList();

        foreach (var profibusConn in TstStructureHelper.GetProfibusConnections(SolutionGraph))
        {
            var link = CreateNodeLink(profibusConn);
            if (link != null)
            {
                linkList.Add(link);
                // A master link is only looked for after the slave's own node link was created, so
                // it always follows that node link in the list.
                if (IsSlave(profibusConn))
                {
                    var dpMasterLink = GetSlaveDpMasterLink(profibusConn);
                    if (dpMasterLink != null)
                    {
                        linkList.Add(dpMasterLink);
                    }
                }
            }
        }

        AutomationProject.ReplaceLinks(linkList);
    }

    private LogicalConnection GetMasterConnection(LogicalConnection connection)
    {
        var connectionNetwork = connection.Network;

        // Scans every logical connection in the graph on each call. If several masters share the
        // network, the first in enumeration order wins; null means there is no master.
        var masterProfibusConnection = SolutionGraph
            .GetIdentifiableAssociations<LogicalConnection>()
            .Where(conn => conn.Network.Id == connectionNetwork.Id)
            .FirstOrDefault(conn => conn.NetworkInterface.RunningMode == "Master");

        return masterProfibusConnection;
    }

    private IInternalLink? GetSlaveDpMasterLink(LogicalConnection profibusConnection)
    {
        var connectionNetwork = profibusConnection.Network;
        var networkInterface = profibusConnection.NetworkInterface;
        var masterProfibusConnection = GetMasterConnection(profibusConnection);

        if (null == masterProfibusConnection)
        {
            // skip when there is no master profibus connection
            return null;
        }

        var types = AutomationMlFactory.CreateInternalLinkTypes();

        var internalLink = AutomationMlFactory.CreateInternalLink(
            connectionNetwork,
            $"{profibusConnection.Source.Name}_{profibusConnection.Target.Name}");

        // Get interface name of slave device
        var interfaceName = networkInterface.GetAutomationMlIdProperty();

        // Get ioSystem name of master device
        var ioSystemName = masterProfibusConnection.NetworkInterface.GetProperty("AutomationMlIoSystemId") as string;

        if (string.IsNullOrEmpty(interfaceName) || string.IsNullOrEmpty(ioSystemName))
        {
            // skip when the interface name or the io system name is missing
            return null;
        }

        // Both references use the form id:type, with the type names taken from
        // CreateInternalLinkTypes.
        internalLink.RefPartnerSideA = $"{interfaceName}:{types.Interface}";
        internalLink.RefPartnerSideB = $"{ioSystemName}:{types.IoSystem}";

        return internalLink;
    }

    private static bool IsSlave(LogicalConnection connection)
    {
        // This is an exact, case-sensitive match, so any other running mode, including "Master",
        // does not count as a slave.
        return connection.NetworkInterface.RunningMode == "Slave";
    }
}
