using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.Extensions;
using Shared.Common.DomainServices.Interfaces;
using Shared.DQ.DomainModel;
using Shared.DQ.DomainServices.Extensions;
using Shared.DQ.DomainServices.Interfaces;

namespace Shared.DQ.DomainServices.TopologyGeneration.SinamicsS120.Commons.MotorModule;

/// <summary>
/// Provides the base logic for connecting motor modules to DriveCliq lines, encapsulating both selection and connection operations for MoMos.
/// </summary>
/// <remarks>
/// This abstract class centralizes common behaviors such as connecting a motor module to the lastest converter line (if available)
/// or embedding it in the Control Unit (CU). Subclasses must implement how a will DriveCliq line be selected for a given motor module, while
/// this class handles the generic connection.
/// </remarks>
public abstract class ConnectorBase : IConnectorStrategy
{
    /// <inheritdoc />
    public void Connect(DriveCliqEndpoint endpoint, TopologyState topologyState)
    {
        ArgumentNullException.ThrowIfNull(endpoint, nameof(endpoint));
        ArgumentNullException.ThrowIfNull(topologyState, nameof(topologyState));

        var line = SelectLine(endpoint, topologyState);

        // A null line means every candidate was removed by capacity, sampling time, safety, CUA or
        // combi checks, and the motor module stays unconnected.
        if (line is null)
        {
            return;
        }

        // The motor module is chained behind the last converter on the line when its first
        // downlink port is free; otherwise it takes the control unit's main port when that port
        // is free.
        if (TryConnectToLastConverter(line, endpoint))
        {
            return; // power module already connected to converter or line module, nothing left to do
        }

        ConnectToCU(line, endpoint); // power module connected to Control Unit internal DQ
    }

    /// <summary>
    /// Selects the line for the supplied motor module.
    /// </summary>
    /// <param name="lines">The lines that are currently available.</param>
    /// <param name="topologyState">The topology state hosting the endpoint.</param>
    /// <returns>The line selected, or <see langword="null"/> when no suitable line was found.</returns>
    protected abstract DriveCliqLine? SelectLine(IEnumerable<DriveCliqLine> lines, TopologyState topologyState);

    private DriveCliqLine? SelectLine(DriveCliqEndpoint motorModule, TopologyState topologyState)
    {
        var samplingTime = motorModule.GetSamplingTime();
        // All four filters must pass before the subclass applies its own preference; Where is
        // lazy, so the subclass can enumerate these lines more than once.
        var lines = topologyState
            .GetLinesWithSufficientCapacity(motorModule)
            .Where(line => line.IsCompatibleWithSamplingTime(samplingTime)
                && IsLineCompatibleBasedOnSafety(line, motorModule)
                && HasEnoughCapacityInCaseOfCua(line, motorModule)
                && HasNoCombi(line));

        return SelectLine(lines, topologyState);
    }

    private static bool TryConnectToLastConverter(DriveCliqLine line, DriveCliqEndpoint endpoint)
    {
        var lastConverter = line.Endpoints.LastOrDefault(e => e.EndpointDevice.IsConverter());

        if (lastConverter is null)
        {
            return false;
        }

        var downlinkPort = lastConverter.GetDownlinkPorts()[0]; // value for CU & AOC is 1, for common endpoints is 2
        if (line.IsFreePort(lastConverter, downlinkPort))
        {
            line.AddConnection(lastConverter, downlinkPort, endpoint, endpoint.GetUplinkPort());
            return true;
        }

        return false;
    }

    private static void ConnectToCU(DriveCliqLine line, DriveCliqEndpoint endpoint)
    {
        if (line.IsFreePort(line.MainControlUnit, line.MainPort.Port))
        {
            line.AddConnection(line.MainControlUnit, line.MainPort.Port, endpoint, endpoint.GetUplinkPort());
        }
    }


    private static bool IsLineCompatibleBasedOnSafety(DriveCliqLine line, DriveCliqEndpoint endpoint)
    {
        var endpointSafetyAxes = endpoint.GetAxes().Count(axis => axis.SafetyCategory.IsExtendedOrAdvanced());

        // Advanced and extended hardware axes already on the line are counted with this endpoint's
        // safety axes; more than 4 in total is rejected.
        var safetyAxisCount = line.GetAxisCount(SafetyCategory.Advanced, SafetyCategory.Extended) + endpointSafetyAxes;

        // If the safety capacity is fully consumed by advanced or extended axes, additional module compatibility rules apply.
        if (safetyAxisCount == 4)
        {
            // 1. If remaining safety capacity equals both line-module safety axes and endpoint safety axes, the endpoint must be a line module.
            if (endpointSafetyAxes == 0 && endpoint.EndpointDevice == EndpointDevice.NX)
            {
                // With exactly 4, an endpoint without safety axes is refused if it is a
                // ControlUnitBOP.
                return false;
            }

            // 2. All other motor-module safety axes must already have been consumed before adding the endpoint.
            var lineModuleCount = line.Endpoints.Count(x => x.EndpointDevice.IsLineModule());
            var nonSafetyAxes = line.GetAxisCount(SafetyCategory.None, SafetyCategory.Basic);
            var noneAndBasicAxes = endpoint.GetAxes().Count(axis => axis.SafetyCategory.IsNoneOrBasic());
            // With exactly 4, line modules plus non-safety axes, counting this endpoint's none or
            // basic axes, may number at most 1; for example, one line module and zero other axes
            // passes, but adding one basic axis fails.
            return lineModuleCount + nonSafetyAxes + noneAndBasicAxes <= 1;
        }
        return safetyAxisCount < 4;
    }

    private static bool HasEnoughCapacityInCaseOfCua(DriveCliqLine line, DriveCliqEndpoint endpoint)
    {
        if (line is null || endpoint is null)
        {
            return false;
        }
        // The check applies only when CUA is involved on the line or in this endpoint and the line
        // already has two or more endpoints.
        if (!(line.Endpoints.Any(c => c.EndpointDevice.IsFrequencyConverterWithCua()) || endpoint.EndpointDevice.IsFrequencyConverterWithCua()) || line.Endpoints.Count < 2)
        {
            return true;
        }
        // The second endpoint on the line decides which limit applies.
        var isLineModuleSupportingCua = line.Endpoints[1].EndpointDevice.IsFrequencyConverterWithCua();
        var axisCountForCuaLine = line.GetAxisCountForCuaLine();

        //if the line-module supports 6 axes in cua construction, 6 vector/u/f axes are allowed on the following appeding lines
        if (isLineModuleSupportingCua)
        {
            // The line stays open while the CUA axis count is below 5 when that second endpoint is
            // a CUA frequency converter, and below 6 otherwise.
            return axisCountForCuaLine < 5;
        }
        return axisCountForCuaLine < 6;
    }

    /// <summary>
    /// Checks if Vector modules can be added to the desired line based allowed combination with other motor modules (if any is configured on the line).
    /// Endpoint is marked as non-compatible, e.g. if LM with four axes or 810D or any other non existing motor module is configured on the line.
    /// </summary>
    /// <returns>True, if Vector module can be added to the line, otherwise false.</returns>
    private static bool HasNoCombi(DriveCliqLine line) => !line.Endpoints.Any(e => e.IsCombiLineModule());
}
