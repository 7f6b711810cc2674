/*
 * Exports physical port connections as AutomationML links. AddItems loads all Port associations
 * once and groups the inherited physical connections by target id. It asks CreatePortLink for one
 * link per group and adds only the non-null results.
 */
using Cyravex.Aml.Apc.Common.Extensions;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Common.Schema;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V130.Export.Network;

internal class PortExportConverter : NetworkExportConverterBase
{
    public PortExportConverter(ISolutionGraph solutionGraph, CAEXFile caexFile) : base(solutionGraph, caexFile)
    {
    }

    public override void AddItems()
    {
        // Loaded once up front so every group's CreatePortLink call searches the same list instead
        // of querying the graph again.
        List<Port> ports = SolutionGraph.GetIdentifiableAssociations<Port>().ToList();

        // Grouping by target id means several connections ending at the same target produce at
        // most one link between them.
        foreach (var connectedPorts in GetConnectedPorts()
                     .GroupBy(conn => conn.Target.Id))
        {
            List<PhysicalConnection> portConnections = connectedPorts.ToList();

            IInternalLink portLink = CreatePortLink(portConnections, ports);
            if (portLink != null)
            {
                AutomationProject.AddLink(portLink);
            }
        }
    }

    /// <summary>
    /// Returns the base class's physical connections unchanged, with no filtering of its own.
    /// </summary>
    private IEnumerable<PhysicalConnection> GetConnectedPorts()
    {
        return GetPhysicalConnections();
    }
}
