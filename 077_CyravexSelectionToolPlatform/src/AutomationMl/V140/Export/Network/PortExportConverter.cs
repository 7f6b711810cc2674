/*
 * Builds the port links for the AutomationML export. It groups the graph's physical connections by
 * target Id and passes each group, with every Port in the graph, to CreatePortLink. Each non-null
 * result is added to the automation project as an internal link.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Aml.Apc.Common.Extensions;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Common.Schema;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Graph;
using Cyravex.SelectionTool.Platform.AutomationMl.V140.Export.Devices;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V140.Export.Network;

/// <summary>
///     Converter for the port connections.
/// </summary>
internal class PortExportConverter : NetworkExportConverterBase
{
    /// <summary>
    /// Initializes a new instance of the <see cref="PortExportConverter"/> class.
    /// </summary>
    /// <param name="solutionGraph">The solution graph.</param>
    /// <param name="caexFile">The AutomationML export file.</param>
    public PortExportConverter(ISolutionGraph solutionGraph, CAEXFile caexFile)
        : base(solutionGraph, caexFile)
    {
    }

    /// <inheritdoc />
    public override void AddItems()
    {
        // The port list is built once and reused for every connection group.
        var ports = SolutionGraph.GetIdentifiableAssociations<Port>().ToList();

        // Connections that share a target form one group. For example, targets A, A and B give two
        // groups and two CreatePortLink calls.
        foreach (var connectionGroup in GetConnectedPorts().GroupBy(conn => conn.Target.Id))
        {
            var filteredConnections = connectionGroup.ToList();
            var internalLink = CreatePortLink(filteredConnections, ports);
            if (internalLink != null)
            {
                AutomationProject.AddLink(internalLink);
            }
        }
    }

    private IEnumerable<PhysicalConnection> GetConnectedPorts()
    {
        return GetPhysicalConnections();
    }
}
