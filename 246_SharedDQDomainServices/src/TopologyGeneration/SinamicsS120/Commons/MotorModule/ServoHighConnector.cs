using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.Extensions;
using Shared.DQ.DomainModel;

namespace Shared.DQ.DomainServices.TopologyGeneration.SinamicsS120.Commons.MotorModule;

/// <summary>
/// Strategy that selects DriveCLiq line for high performance dynamic servo motor modules.
/// </summary>
public sealed class ServoHighConnector : ConnectorBase
{
    protected override DriveCliqLine? SelectLine(IEnumerable<DriveCliqLine> lines, TopologyState topologyState)
        => SelectBasedOnServoHighDistribution(lines, topologyState);

    /// <summary>
    /// Endpoints are sorted in descending order by inner and outer ratio to achieve a wide speed controller distribution in Converter domain.
    /// With the selection of DriveCliq line it is optimized that servohigh axes are distributed evenly among lines.
    /// </summary>
    /// <param name="lines">Lines in which endpoint can fit.</param>
    /// <param name="topologyState">Topology state storing topology graph.</param>
    /// <returns>Line to which the selected endpoint will be connected to. Null is returned if there is no suitable line.</returns>
    private static DriveCliqLine? SelectBasedOnServoHighDistribution(IEnumerable<DriveCliqLine> lines, TopologyState topologyState)
    {
        // The total is the number of motor modules whose master axis is high dynamic vector
        // control across the whole topology, counted once before the lines are scanned.
        var totalServoHighInTopology = GetServoHighAxisCount(topologyState.Endpoints);

        return lines.FirstOrDefault(line =>
        {
            if (line.IsEmpty)
            {
                return true;
            }

            var servoHighAxesInLine = GetServoHighAxisCount(line.Endpoints);
            // A non-empty line is accepted only if it already has servo high axes and holds fewer
            // than half of the total; for example, with a total of 5, a line holding 2 passes and
            // a line holding 3 fails, which spreads these axes across lines.
            return servoHighAxesInLine > 0 && servoHighAxesInLine < totalServoHighInTopology / 2.0;
        });
    }

    private static int GetServoHighAxisCount(IEnumerable<DriveCliqEndpoint> endpoints)
        => endpoints.Where(e => e.EndpointDevice.IsMotorModuleOrFrequencyConverter())
            .Count(momo =>
                {
                    var master = momo.GetAxes().Master;
                    // Modules without a master axis are not counted.
                    return master is not null && master.ControlMode == ControlMode.Servo && master.PerformanceLevel == PerformanceLevel.High;
                });
}
