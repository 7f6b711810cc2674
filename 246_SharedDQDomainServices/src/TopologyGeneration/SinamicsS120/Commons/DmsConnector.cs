/*
 * Attaches an endpoint to a DRIVE-CLiQ line by trying a fixed sequence of targets and stopping at
 * the first that connects: a terminal module in the same group, the related converter, the main
 * port of an empty line, a booksize line module (second, then first downlink port), any motor
 * module or frequency converter, and finally an ungrouped terminal module. Every attempt only
 * looks at lines that TopologyState reports as having sufficient capacity for the endpoint. Each
 * success is written into that shared state through AddConnection, so connections made for earlier
 * endpoints change which ports later attempts find free. Only the last three attempts also filter
 * lines by servo-high and sampling-time compatibility.
 */
using System;
using System.Linq;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.Extensions;
using Shared.DQ.DomainModel;
using Shared.DQ.DomainServices.Extensions;

namespace Shared.DQ.DomainServices.TopologyGeneration.SinamicsS120.Commons;

public class DmsConnector : IConnectorStrategy
{
    /// <summary>
    /// The order of attempts is the priority order. If every attempt fails, including the final
    /// void one, the endpoint is left unconnected and no exception is raised.
    /// </summary>
    public virtual void Connect(DriveCliqEndpoint endpoint, TopologyState topologyState)
    {
        ArgumentNullException.ThrowIfNull(endpoint);
        ArgumentNullException.ThrowIfNull(topologyState);

        if (TryConnectToAxisRelatedTerminalModule(endpoint, topologyState))
        {
            return;
        }

        if (TryConnectToRelatedConverter(endpoint, topologyState))
        {
            return;
        }

        if (TryConnectToFirstFreeCuPort(endpoint, topologyState))
        {
            return;
        }

        // Index 1 is tried on every compatible line before index 0 is tried on any, so the second
        // downlink port of a line module is preferred.
        if (TryConnectToLineModule(endpoint, topologyState, 1))
        {
            return;
        }

        if (TryConnectToLineModule(endpoint, topologyState, 0))
        {
            return;
        }

        if (TryConnectToMoMoOrFreqConv(endpoint, topologyState))
        {
            return;
        }

        ConnectToCuRelatedTerminalModule(endpoint, topologyState);
    }

    /// <summary>
    /// The group match also holds when both sides have no GroupingInfo, because null equals null.
    /// Only the first matching terminal module is considered: if its line lacks capacity or its
    /// first downlink port is taken, this returns false without trying other terminal modules.
    /// </summary>
    private static bool TryConnectToAxisRelatedTerminalModule(DriveCliqEndpoint dms, TopologyState topologyState)
    {
        var relatedTM = topologyState.Endpoints.FirstOrDefault(e => e.EndpointDevice.IsTerminalModule() && e.GroupingInfo?.GroupId == dms.GroupingInfo?.GroupId);
        if (relatedTM == null)
        {
            return false;
        }

        var line = topologyState.GetLinesWithSufficientCapacity(dms)
            .FirstOrDefault(l => l.Endpoints.Contains(relatedTM));
        if (line == null)
        {
            return false;
        }

        var port = relatedTM.GetDownlinkPorts()[0];
        if (line.IsFreePort(relatedTM, port))
        {
            line.AddConnection(relatedTM, port, dms, dms.GetUplinkPort());
            return true;
        }

        return false;
    }

    /// <summary>
    /// The connection only succeeds if the related converter already sits on a line with enough
    /// capacity. Ports are tried in the order given by GetPossibleTargetPortsOfRelatedConverter,
    /// and the first free one is used.
    /// </summary>
    protected bool TryConnectToRelatedConverter(DriveCliqEndpoint dms, TopologyState topologyState)
    {
        var target = topologyState.Endpoints.GetRelatedConverter(dms);
        if (target == null)
        {
            // Not connected to any MM because there is no preferred MM (module kind not possible or no free port).
            // Connect to any other...
            return false;
        }

        var line = topologyState.GetLinesWithSufficientCapacity(dms)
            .FirstOrDefault(l => l.Endpoints.Contains(target));
        if (line == null)
        {
            return false;
        }

        var preferredPortOrder = this.GetPossibleTargetPortsOfRelatedConverter(target, dms);

        foreach (var targetPort in preferredPortOrder)
        {
            if (line.IsFreePort(target, targetPort))
            {
                line.AddConnection(target, targetPort, dms, dms.GetUplinkPort());
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Takes the first empty line and connects to its main control unit port. Unlike the other
    /// attempts, no IsFreePort check is made here.
    /// </summary>
    protected static bool TryConnectToFirstFreeCuPort(DriveCliqEndpoint dms, TopologyState topologyState)
    {
        var line = topologyState.GetLinesWithSufficientCapacity(dms)
            .FirstOrDefault(l => l.IsEmpty);
        if (line != null)
        {
            line.AddConnection(line.MainControlUnit, line.MainPort.Port, dms, dms.GetUplinkPort());
            return true;
        }

        return false;
    }

    /// <summary>
    /// Walks the performance-compatible lines in order. On each one it picks the first booksize
    /// line module whose downlink port at the given index is free.
    /// </summary>
    private static bool TryConnectToLineModule(DriveCliqEndpoint dms, TopologyState topologyState, int lmDownlinkPortIndex)
    {
        foreach (var line in topologyState.GetLinesWithSufficientCapacity(dms)
                     .Where(line => IsLineCompatibleBasedOnPerformance(line, dms)))
        {
            var lm = line.Endpoints
                .FirstOrDefault(e => e.EndpointDevice.IsLineModule()
                                     && e.TypeOfConstruction.IsBooksize()
                                     && line.IsFreePort(e, e.GetDownlinkPorts()[lmDownlinkPortIndex]));

            if (lm != null)
            {
                line.AddConnection(lm, lm.GetDownlinkPorts()[lmDownlinkPortIndex], dms, dms.GetUplinkPort());
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Uses the first downlink port of the first motor module or frequency converter that has it
    /// free, checking the lines in order.
    /// </summary>
    protected static bool TryConnectToMoMoOrFreqConv(DriveCliqEndpoint dms, TopologyState topologyState)
    {
        foreach (var line in topologyState.GetLinesWithSufficientCapacity(dms)
                     .Where(line => IsLineCompatibleBasedOnPerformance(line, dms)))
        {
            var mm = line.Endpoints
                .FirstOrDefault(e => e.EndpointDevice.IsMotorModuleOrFrequencyConverter()
                                     && line.IsFreePort(e, e.GetDownlinkPorts()[0]));

            if (mm != null)
            {
                line.AddConnection(mm, mm.GetDownlinkPorts()[0], dms, dms.GetUplinkPort());
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Matches only terminal modules without GroupingInfo, by exact device type. If none has a free
    /// first downlink port on a compatible line, nothing is connected.
    /// </summary>
    protected static void ConnectToCuRelatedTerminalModule(DriveCliqEndpoint dms, TopologyState topologyState)
    {
        // We do not know the position of the axes and we have no free ports
        //  next: connect TM at CU if no master is assigned
        foreach (var line in topologyState.GetLinesWithSufficientCapacity(dms)
                     .Where(line => IsLineCompatibleBasedOnPerformance(line, dms)))
        {
            var tm = line.Endpoints
                .FirstOrDefault(e => e.EndpointDevice.GetDeviceType() == EndpointDeviceType.TerminalModule
                                     && e.GroupingInfo == null
                                     && line.IsFreePort(e, e.GetDownlinkPorts()[0]));

            if (tm != null)
            {
                line.AddConnection(tm, tm.GetDownlinkPorts()[0], dms, dms.GetUplinkPort());
                return;
            }
        }
    }

    /// <summary>
    /// Example: if the endpoint's GroupId equals the Id of the converter's axes master, the order
    /// is ports[1] then ports[0]; otherwise ports[2] then ports[0]. When both ids are null, for
    /// instance with no grouping and no master, the first order applies. The converter must have at
    /// least two or three downlink ports respectively.
    /// </summary>
    protected virtual Port[] GetPossibleTargetPortsOfRelatedConverter(DriveCliqEndpoint converter, DriveCliqEndpoint dms)
    {
        var ports = converter.GetDownlinkPorts();

        if (dms?.GroupingInfo?.GroupId == converter.GetAxes()?.Master?.Id)
        {
            return new[] { ports[1], ports[0] };
        }

        return new[] { ports[2], ports[0] };
    }

    /// <summary>
    /// A servo-high endpoint needs every endpoint on the line to be compatible with servo high. Any
    /// other endpoint needs a line with no servo-high endpoint that also accepts its sampling time.
    /// On an empty line this reduces to true, or to the sampling-time check alone.
    /// </summary>
    private static bool IsLineCompatibleBasedOnPerformance(DriveCliqLine line, DriveCliqEndpoint dms)
    {
        if (dms.IsServoHigh())
        {
            return line.Endpoints
                .All(e => e.IsCompatibleWithServoHigh());
        }

        double? samplingTime = dms.GetSamplingTime();

        return !line.Endpoints.Any(e => e.IsServoHigh())
               && line.IsCompatibleWithSamplingTime(samplingTime);
    }
}
