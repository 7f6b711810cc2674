using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Interfaces;
using Shared.DQ.DomainModel;
using Shared.DQ.DomainServices.Extensions;
using Shared.DQ.DomainServices.Interfaces;

namespace Shared.DQ.DomainServices.TopologyGeneration.SinamicsS120.Commons.TerminalModule;

/// <summary>
/// Base logic for connecting Terminal Modules that prioritize connection to CU.
/// </summary>
/// <remarks>
/// These terminal modules (e.g., High Performance, Safety TM54F) connect to the Control Unit (CU) 
/// if possible, otherwise they connect to converters (Servo, Vector) or Line Modules.
/// This handles the "Generic/Default" strategy for TMs.
/// </remarks>
public abstract class TMCuRelatedConnectorBase : IConnectorStrategy
{
    /// <inheritdoc />
    public void Connect(DriveCliqEndpoint endpoint, TopologyState topologyState)
    {
        ArgumentNullException.ThrowIfNull(endpoint, nameof(endpoint));
        ArgumentNullException.ThrowIfNull(topologyState, nameof(topologyState));

        // A null line means no line passed the capacity filter and the subclass filter; the
        // terminal module is then left unconnected and no error is raised.
        var line = SelectLine(endpoint, topologyState);
        if (line is null)
        {
            return;
        }
        // The order of attempts sets the preference: reuse a terminal module chain first, then a
        // converter or booksize line module, and only then the control unit's main port.
        if (TryConnectToCURelatedTM(line, endpoint))
        {
            return; // Connected to CU-related TM
        }

        if (TryConnectToConverter(line, endpoint))
        {
            return; // Connected to Converter/LineModule
        }

        ConnectToCU(line, endpoint); // Connected to CU
    }

    /// <summary>
    /// Generic selection. Subclasses must define how to filter the pool of available lines.
    /// </summary>
    protected abstract DriveCliqLine? SelectLine(IEnumerable<DriveCliqLine> lines, TopologyState topologyState);

    private DriveCliqLine? SelectLine(DriveCliqEndpoint terminalModule, TopologyState topologyState)
    {
        // The subclass only ever sees lines that already have room for this terminal module, so
        // its filters need not check capacity again.
        var lines = topologyState.GetLinesWithSufficientCapacity(terminalModule);

        return SelectLine(lines, topologyState);
    }

    private static bool TryConnectToCURelatedTM(DriveCliqLine line, DriveCliqEndpoint terminalModule)
    {
        // Looking for existing empty terminal module connected to the CU. We prefer reusing those endpoints over occupying new ones.
        var cuRelatedTerminalModule = line.Endpoints
            .LastOrDefault(e => e.EndpointDevice.IsTerminalModule()
                && e.GroupingInfo is null
                && line.IsFreePort(e, e.GetDownlinkPorts()[0]));

        // The candidate is the last terminal module on the line with no grouping info whose first
        // downlink port is still free, so new modules extend the newest such chain.
        if (cuRelatedTerminalModule is not null)
        {
            //Just to be sure that CU related endpoints do not have aux devices
            line.AddConnection(cuRelatedTerminalModule, cuRelatedTerminalModule.GetDownlinkPorts()[0], terminalModule, terminalModule.GetUplinkPort(), isPredefined: false);
            return true; //Connected to CU
        }
        return false; // No connection were made. Need to Connect to CU
    }

    private static bool TryConnectToConverter(DriveCliqLine line, DriveCliqEndpoint terminalModule)
    {
        foreach (var target in line.Endpoints.Where(e => e.EndpointDevice.IsMotorModuleOrFrequencyConverter()
                                                            || (e.EndpointDevice.IsLineModule() && e.TypeOfConstruction.IsBooksize())))
        {
            //Connecting to LineModule can be only done on the last port because we do not support connecting to TMs on second and third port of a LineModule
            var port = (target.EndpointDevice.IsLineModule() ? target.GetDownlinkPorts().TakeLast(1) : target.GetDownlinkPorts()).LastOrDefault(port => line.IsFreePort(target, port), (Port)(-1));
            // The port defaults to -1 when no downlink port is free; the unchecked cast keeps the
            // comparison valid because Port has no member for that value.
            if (port != unchecked((Port)(-1)))
            {
                // Only the first target with a free downlink port is used, and on that target the
                // last free port is taken.
                line.AddConnection(target, port, terminalModule, terminalModule.GetUplinkPort(), isPredefined: false);
                return true; //Connected to Converter/LineModule
            }


        }
        return false; // No connection were made. Need to Connect to CU
    }

    //Main CU connection for TM54F, CX32, CU320-2 as well as Engineering which does not have a real CU
    //Why "GetCUConnectionLine" is not used: GetCUConnectionLine() method finds the line that should connect to a particular endpoint (CU320-2 or CX320), not THE main/best
    private static void ConnectToCU(DriveCliqLine line, DriveCliqEndpoint terminalModule)
    {
        // When the main port is already taken, nothing is connected and no error is raised, so the
        // terminal module stays unwired.
        if (line.IsFreePort(line.MainControlUnit, line.MainPort.Port))
        {
            line.AddConnection(line.MainControlUnit, line.MainPort.Port, terminalModule, terminalModule.GetUplinkPort(), isPredefined: false);
        }
    }
}
