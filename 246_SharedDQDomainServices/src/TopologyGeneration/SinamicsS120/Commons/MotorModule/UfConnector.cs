/*
 * Picks the line for a U/f motor module from lines the base class has already filtered, taking the
 * first match in the given order. A null result leaves the module unconnected.
 */
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.DQ.DomainModel;
using Shared.DQ.DomainServices.Extensions;

namespace Shared.DQ.DomainServices.TopologyGeneration.SinamicsS120.Commons.MotorModule;

/// <summary>
/// Strategy that selects DriveCLiq line for standard U/f motor modules.
/// </summary>
public sealed class UfConnector : ConnectorBase
{
    protected override DriveCliqLine? SelectLine(IEnumerable<DriveCliqLine> lines, TopologyState topologyState)
    {
        bool isNotFirstLine = topologyState.Endpoints.Any(x => x.EndpointDevice.IsLineModule());
        return isNotFirstLine ? SelectWithLineModule(lines) : SelectWithoutLineModule(lines);
    }

    private static DriveCliqLine? SelectWithLineModule(IEnumerable<DriveCliqLine> lines)
        => lines.FirstOrDefault(line
            => line.CheckFlags(flags => flags.IsEmpty || flags.HasUfAxis));

    /// <summary>
    /// Without a line module, U/f modules may also share lines with non-high servo or vector axes.
    /// The line-module case accepts only empty or U/f lines.
    /// </summary>
    private static DriveCliqLine? SelectWithoutLineModule(IEnumerable<DriveCliqLine> lines)
        => lines.FirstOrDefault(line
            => line.CheckFlags(flags => flags.IsEmpty || flags.HasServoNotHighAxis || flags.HasVectorAxis || flags.HasUfAxis));
}
