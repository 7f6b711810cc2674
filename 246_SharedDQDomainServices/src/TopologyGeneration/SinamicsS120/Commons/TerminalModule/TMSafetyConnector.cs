/*
 * Puts a safety terminal module on the last empty line offered; with no empty line it stays
 * unconnected.
 */
using Shared.DQ.DomainModel;

namespace Shared.DQ.DomainServices.TopologyGeneration.SinamicsS120.Commons.TerminalModule;

public sealed class TMSafetyConnector : TMCuRelatedConnectorBase
{
    protected override DriveCliqLine? SelectLine(IEnumerable<DriveCliqLine> lines, TopologyState topologyState)
        => lines.LastOrDefault(line => line.IsEmpty);
}
