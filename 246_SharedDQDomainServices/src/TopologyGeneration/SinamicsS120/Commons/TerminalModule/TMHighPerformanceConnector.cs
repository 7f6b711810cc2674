using Shared.Common.DomainModel.Commons.Enums;
using Shared.DQ.DomainModel;
using Shared.DQ.DomainServices.Extensions;

namespace Shared.DQ.DomainServices.TopologyGeneration.SinamicsS120.Commons.TerminalModule;

public sealed class TMHighPerformanceConnector : TMCuRelatedConnectorBase
{
    protected override DriveCliqLine? SelectLine(IEnumerable<DriveCliqLine> lines, TopologyState topologyState)
    {
        ArgumentNullException.ThrowIfNull(topologyState, nameof(topologyState));

        // High Performance Strategy:
        // 1. If max HighPerf TMs on CU are reached, filter out lines that already have 2 TMs on CU.
        // 2. Prefer lines that already have a high performance TM.
        // 3. Prefer empty lines.
        // 4. Prefer lines with safety terminal modules.
        // 5. Fallback: basic lines (servo), regardless of their consumption.
        // NOTE: CXnn and CU320-2 lines will be excluded in DS layer ("Lines" lists will include only lines that are not used for AUX connection)

        if (topologyState.Endpoints.IsMaxHighPerformanceTMLimitExceeded())
        {
            // Once the high performance limit is exceeded, lines that already hold two or more
            // high performance terminal modules are removed from every later preference step.
            lines = lines.Where(line => line.Endpoints.Count(x => x.EndpointDevice.GetTerminalModuleCategory() == TerminalModuleCategory.HighPerformance) < 2);
        }

        // The first three preferences take the last matching line, while the fallback takes the
        // first one, so the order of lines changes the result differently.
        var selectedLine = lines.LastOrDefault(line => line.CheckFlags(flags => flags.HasHighPerformanceTerminalModule));
        selectedLine ??= lines.LastOrDefault(line => line.IsEmpty);
        selectedLine ??= lines.LastOrDefault(line => line.CheckFlags(flags => flags.HasSafetyTerminalModule));
        // The fallback still excludes lines with servo high axes, high performance terminal
        // modules or NX modules.
        selectedLine ??= lines.FirstOrDefault(line => line.CheckFlags(flags => !flags.HasServoHighAxis && !flags.HasHighPerformanceTerminalModule && !flags.HasNxModule));
        return selectedLine;
    }
}
