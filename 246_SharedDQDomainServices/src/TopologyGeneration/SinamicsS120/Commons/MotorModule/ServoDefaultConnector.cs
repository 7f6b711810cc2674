/*
 * Picks the line for a standard servo motor module from lines the base class has already filtered,
 * taking the first match in the given order. A null result means the base class leaves the module
 * unconnected.
 */
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.DQ.DomainModel;
using Shared.DQ.DomainServices.Extensions;

namespace Shared.DQ.DomainServices.TopologyGeneration.SinamicsS120.Commons.MotorModule;

/// <summary>
/// Strategy that selects DriveCLiq line for standard servo motor modules.
/// </summary>
public sealed class ServoDefaultConnector : ConnectorBase
{
    protected override DriveCliqLine? SelectLine(IEnumerable<DriveCliqLine> lines, TopologyState topologyState)
    {
        // This checks every endpoint in the topology, not just one line. A single line module
        // anywhere switches servo placement to the line-module rules.
        bool isNotFirstLine = topologyState.Endpoints.Any(x => x.EndpointDevice.IsLineModule());
        return isNotFirstLine ? SelectWithLineModule(lines) : SelectWithoutLineModule(lines);
    }

    private static DriveCliqLine? SelectWithLineModule(IEnumerable<DriveCliqLine> lines)
        => lines.FirstOrDefault(line
            => line.CheckFlags(flags => flags.IsEmpty || flags.HasBooksizeLineModule || flags.HasServoNotHighAxis));

    private static DriveCliqLine? SelectWithoutLineModule(IEnumerable<DriveCliqLine> lines)
        => lines.FirstOrDefault(line
            => line.CheckFlags(flags => flags.IsEmpty || flags.HasServoNotHighAxis || flags.HasUfAxis));
}
