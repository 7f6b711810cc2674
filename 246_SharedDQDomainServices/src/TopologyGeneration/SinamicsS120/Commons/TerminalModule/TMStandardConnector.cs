/*
 * Selects the line for a standard terminal module in two passes; the base class then wires it.
 */
using Shared.DQ.DomainModel;
using Shared.DQ.DomainServices.Extensions;

namespace Shared.DQ.DomainServices.TopologyGeneration.SinamicsS120.Commons.TerminalModule;

public sealed class TMStandardConnector : TMCuRelatedConnectorBase
{
    protected override DriveCliqLine? SelectLine(IEnumerable<DriveCliqLine> lines, TopologyState topologyState)
    {
        // The first pass takes the last line that already holds any terminal module or is empty.
        var selectedLine = lines.LastOrDefault(line => line.CheckFlags(flags => flags.HasSafetyTerminalModule || flags.HasHighPerformanceTerminalModule || flags.HasStandardTerminalModule || flags.IsEmpty));
        // If the first pass finds nothing, this takes the first line without standard or
        // high-performance terminal modules and without NX modules.
        selectedLine ??= lines.FirstOrDefault(line => line.CheckFlags(flags => !flags.HasStandardTerminalModule && !flags.HasHighPerformanceTerminalModule && !flags.HasNxModule));
        return selectedLine;
    }
}
