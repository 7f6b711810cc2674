/*
 * Static helpers that attach a single-axis or cabinet-module endpoint to a DRIVE-CLiQ line held in
 * the topology state; each returns true only after it has added one connection. They find a line
 * either by position or by its main CU port. They then connect the endpoint either directly to the
 * main control unit port or to a port of a device already on the line, and they check that the
 * chosen port is free first. Cabinet-module variants first recognise the topology from endpoint
 * names, then pick the CU line and device type to hang the endpoint on. Every path that returns
 * false leaves the lines unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.DQ.DomainModel;
using Shared.DQ.DomainServices.Extensions;

namespace Shared.DQ.DomainServices.TopologyGeneration.SingleAxis;

public static class SingleAxisConnectorHelper
{
    public static bool TryToConnectToFirstFreePortOfCu(DriveCliqEndpoint endpointToBeConnected, TopologyState topologyState)
    {
        ArgumentNullException.ThrowIfNull(topologyState, nameof(topologyState));
        // Picks the first line that holds exactly one endpoint. If that line's CU port is taken,
        // the method gives up instead of looking at later lines.
        var firstLine = topologyState.Lines.FirstOrDefault(l => l.Endpoints.Count == 1);
        if (firstLine == null)
        {
            return false;
        }
        var mainControlUnit = firstLine.MainControlUnit;
        if (mainControlUnit == null)
        {
            return false;
        }
        // The line's own main port is the CU port used, so the endpoint is connected directly to
        // the main control unit.
        var mainControlUnitPort = firstLine.MainPort.Port;
        if (!firstLine.IsFreePort(mainControlUnit, mainControlUnitPort))
        {
            return false;
        }

        firstLine.AddConnection(
            mainControlUnit,
            mainControlUnitPort,
            endpointToBeConnected,
            endpointToBeConnected.GetUplinkPort(),
            false);
        return true;
    }

    public static bool TryToConnectToEndOfFirstLine(DriveCliqEndpoint endpointToBeConnected,
        TopologyState topologyState)
    {
        ArgumentNullException.ThrowIfNull(topologyState, nameof(topologyState));
        var firstLine = topologyState.Lines.FirstOrDefault();
        if (firstLine == null)
        {
            return false;
        }

        if (firstLine.Connections.Count == 0)
        {
            return false;
        }

        // The motor-end device of the last connection is taken as the line's tail. A device with
        // fewer than two ports cannot take a further endpoint here.
        var lastEndpoint = firstLine.Connections[^1].MotorEndDevice;
        if (lastEndpoint == null)
        {
            return false;
        }

        if (lastEndpoint.Ports.Length < 2)
        {
            return false;
        }

        // Index 1 is the tail device's second port, which becomes the upstream side of the new
        // connection.
        var port = lastEndpoint.Ports[1].Port;
        if (!firstLine.IsFreePort(lastEndpoint, port))
        {
            return false;
        }

        firstLine.AddConnection(
            lastEndpoint,
            port,
            endpointToBeConnected,
            endpointToBeConnected.GetUplinkPort(),
            false);
        return true;
    }

    public static bool TryToConnectToCuPort(
        DriveCliqEndpoint endpointToBeConnected,
        Port cuPort,
        TopologyState topologyState)
    {
        ArgumentNullException.ThrowIfNull(topologyState, nameof(topologyState));

        // Throws for a port the main control unit does not have, unlike the other failures here,
        // which return false. The state's main control unit must be set.
        if (topologyState.MainControlUnit.Ports.FirstOrDefault(x => x.Port == cuPort) == null)
        {
            throw new InvalidOperationException("Invalid CU port " + cuPort);
        }

        // The line on that CU port must contain exactly one endpoint, so a line that already has
        // devices on it is not reused.
        var lineWithCuPort = topologyState.Lines.FirstOrDefault(l =>
            l.Endpoints.Count == 1 && l.MainPort.Port == cuPort);

        if (lineWithCuPort == null)
        {
            return false;
        }

        var mainControlUnit = lineWithCuPort.MainControlUnit;
        if (mainControlUnit == null)
        {
            return false;
        }

        var mainControlUnitPort = lineWithCuPort.MainPort.Port;
        if (!lineWithCuPort.IsFreePort(mainControlUnit, mainControlUnitPort))
        {
            return false;
        }

        lineWithCuPort.AddConnection(
            mainControlUnit,
            mainControlUnitPort,
            endpointToBeConnected,
            endpointToBeConnected.GetUplinkPort(),
            false);
        return true;
    }

    /// <summary>
    /// Matches by exact, case-sensitive endpoint name. A null sequence yields false rather than
    /// throwing.
    /// </summary>
    private static bool IsTopologyOfType(string type, IEnumerable<DriveCliqEndpoint>? endpoints)
    {
        return endpoints?.FirstOrDefault(x => x.EndpointName == type) != null;
    }

    /// <summary>
    /// Any endpoint named G130, G150 or S150 marks the whole topology as a cabinet-module topology.
    /// </summary>
    public static bool IsCabinetModuleTopology(IEnumerable<DriveCliqEndpoint>? endpoints)
    {
        return IsTopologyOfType("G130", endpoints)
               || IsTopologyOfType("G150", endpoints)
               || IsTopologyOfType("S150", endpoints);
    }

    public static bool IsG130Topology(IEnumerable<DriveCliqEndpoint>? endpoints)
    {
        return IsTopologyOfType("G130", endpoints);
    }

    /// <summary>
    /// Unlike TryToConnectToCuPort, this ignores how many endpoints the line already has. It
    /// returns null when no line starts at that CU port.
    /// </summary>
    public static DriveCliqLine? GetLineWithCuPort(Port cuPort, TopologyState topologyState)
    {
        ArgumentNullException.ThrowIfNull(topologyState, nameof(topologyState));

        return topologyState.Lines.FirstOrDefault(x => x.MainPort.Port == cuPort);
    }

    public static bool TryToConnectToEndOfLineWithCuPort(DriveCliqEndpoint endpointToBeConnected, Port cuPort,
        TopologyState topologyState)
    {
        ArgumentNullException.ThrowIfNull(topologyState, nameof(topologyState));
        var lineWithCuPort = GetLineWithCuPort(cuPort, topologyState);
        if (lineWithCuPort == null)
        {
            return false;
        }

        if (lineWithCuPort.Connections.Count == 0)
        {
            return false;
        }

        // Same tail rule as TryToConnectToEndOfFirstLine, but applied to the line that starts at
        // the given CU port.
        var lastEndpoint = lineWithCuPort.Connections[^1].MotorEndDevice;
        if (lastEndpoint == null)
        {
            return false;
        }

        if (lastEndpoint.Ports.Length < 2)
        {
            return false;
        }

        var port = lastEndpoint.Ports[1].Port;
        if (!lineWithCuPort.IsFreePort(lastEndpoint, port))
        {
            return false;
        }

        lineWithCuPort.AddConnection(
            lastEndpoint,
            port,
            endpointToBeConnected,
            endpointToBeConnected.GetUplinkPort(),
            false);
        return true;
    }

    public static bool TryToConnectToCabinetModuleMoMo(DriveCliqEndpoint endpointToBeConnected,
        TopologyState topologyState)
    {
        ArgumentNullException.ThrowIfNull(topologyState, nameof(topologyState));

        if (!IsCabinetModuleTopology(topologyState.Endpoints))
        {
            return false;
        }

        // X101 is the default CU line, and G130 topologies use X100 instead. For example, a G150
        // topology looks at the X101 line and a G130 topology at X100.
        Port cuPort = Port.X101;
        if (IsG130Topology(topologyState.Endpoints))
        {
            cuPort = Port.X100;
        }

        var lineWithCuPort = GetLineWithCuPort(cuPort, topologyState);
        if (lineWithCuPort == null)
        {
            return false;
        }

        // The first SMM or DMM on that line receives the endpoint.
        var idu = lineWithCuPort.Connections.FirstOrDefault(x
            => (x.MotorEndDevice.EndpointDevice == EndpointDevice.SMM) ||
               (x.MotorEndDevice.EndpointDevice == EndpointDevice.DMM));
        if (idu == null)
        {
            return false;
        }

        var device = idu.MotorEndDevice;
        // X402 is preferred and X401 is the fallback; if both are occupied, nothing is connected.
        Port port = Port.X402;
        if (lineWithCuPort.IsFreePort(device, port))
        {
            lineWithCuPort.AddConnection(
                device,
                port,
                endpointToBeConnected,
                endpointToBeConnected.GetUplinkPort(),
                false);
            return true;
        }

        port = Port.X401;
        if (lineWithCuPort.IsFreePort(device, port))
        {
            lineWithCuPort.AddConnection(
                device,
                port,
                endpointToBeConnected,
                endpointToBeConnected.GetUplinkPort(),
                false);
            return true;
        }

        return false;
    }

    public static bool TryToConnectToCabinetModuleLm(DriveCliqEndpoint endpointToBeConnected,
        TopologyState topologyState)
    {
        ArgumentNullException.ThrowIfNull(topologyState, nameof(topologyState));

        if (!IsCabinetModuleTopology(topologyState.Endpoints))
        {
            return false;
        }

        // Line modules are always searched on the X100 line, whatever cabinet type was recognised.
        var cuPort = Port.X100;
        var lineWithCuPort = GetLineWithCuPort(cuPort, topologyState);
        if (lineWithCuPort == null)
        {
            return false;
        }

        // The first ALM or SLM on the line is used, with the same X402-then-X401 port order as the
        // motor module variant.
        var idled = lineWithCuPort.Connections.FirstOrDefault(x => (x.MotorEndDevice.EndpointDevice == EndpointDevice.ALM) ||
                                                                   (x.MotorEndDevice.EndpointDevice == EndpointDevice.SLM));
        if (idled == null)
        {
            return false;
        }

        var endpoint = idled.MotorEndDevice;
        Port port = Port.X402;
        if (lineWithCuPort.IsFreePort(endpoint, port))
        {
            lineWithCuPort.AddConnection(
                endpoint,
                port,
                endpointToBeConnected,
                endpointToBeConnected.GetUplinkPort(),
                false);
            return true;
        }

        port = Port.X401;
        if (lineWithCuPort.IsFreePort(endpoint, port))
        {
            lineWithCuPort.AddConnection(
                endpoint,
                port,
                endpointToBeConnected,
                endpointToBeConnected.GetUplinkPort(),
                false);
            return true;
        }

        return false;
    }

    public static bool TryToConnectToCabinetModuleTm(DriveCliqEndpoint endpointToBeConnected,
        TopologyState topologyState)
    {
        ArgumentNullException.ThrowIfNull(topologyState, nameof(topologyState));

        if (!IsCabinetModuleTopology(topologyState.Endpoints))
        {
            return false;
        }

        // Terminal modules in cabinet topologies are chained to the tail of the X102 line.
        return TryToConnectToEndOfLineWithCuPort(endpointToBeConnected, Port.X102, topologyState);
    }
}
