/*
 * Walks connections outward from the main control unit and builds one DriveCliqLine per control
 * unit port. DetermineLines resets the shared fields through Initialize. Then, for each port,
 * DetermineDriveCliqLine finds the connection on that port and does a breadth-first walk over the
 * connected endpoints, stepping across each connection with GetOtherSideEndpoint. The
 * visited-connection set is shared by all ports' lines within one call, so connections that an
 * earlier line reached affect which ones later lines take.
 */
using System.Collections.Generic;
using System.Linq;

using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.DQ.DomainModel;
using Shared.DQ.DomainServices.Extensions;


namespace Shared.DQ.DomainServices
{
    public sealed class DriveCliqLineDeterminator
    {
        private IEnumerable<DriveCliqEndpoint> _connectableEndpoints;
        private IEnumerable<DriveCliqConnection> _connections;
        private DriveCliqEndpoint _controlUnit;
        private readonly HashSet<DriveCliqConnection> _visitedConnections;

        public DriveCliqLineDeterminator()
        {
            _connectableEndpoints = [];
            _connections = [];
            _visitedConnections = [];
        }

        /// <summary>
        /// Runs lazily: nothing happens, not even Initialize, until the result is enumerated, and
        /// no lines come back when there is no main control unit.
        /// </summary>
        public IEnumerable<DriveCliqLine> DetermineLines(IEnumerable<DriveCliqEndpoint> connectableEndpoints, IEnumerable<DriveCliqConnection> connections)
        {
            if (!Initialize(connectableEndpoints, connections))
            {
                yield break;
            }

            foreach (DriveCliqPort controlUnitPort in _controlUnit.Ports)
            {
                yield return DetermineDriveCliqLine(controlUnitPort);
            }
        }

        private bool Initialize(IEnumerable<DriveCliqEndpoint> connectableEndpoints, IEnumerable<DriveCliqConnection> connections)
        {
            _connectableEndpoints = connectableEndpoints ?? [];
            _connections = connections ?? [];
            _controlUnit = _connectableEndpoints.GetMainControlUnit();
            // Clearing here makes each DetermineLines call start from scratch, while keeping the
            // set across ports within one call.
            _visitedConnections.Clear();
            return _controlUnit != null;
        }

        private DriveCliqLine DetermineDriveCliqLine(DriveCliqPort controlUnitPort)
        {
            var line = new DriveCliqLine(_controlUnit, controlUnitPort);
            DriveCliqConnection startConnection = GetLineStartConnection(controlUnitPort.Port);
            if (startConnection is null)
            {
                return line;
            }

            var endpointQueue = new Queue<DriveCliqEndpoint>();
            // Seeds the walk with the endpoint across from the control unit. It is null, and
            // skipped below, when that device is not among the connectable endpoints.
            endpointQueue.Enqueue(GetOtherSideEndpoint(startConnection, _controlUnit));
            while (endpointQueue.TryDequeue(out DriveCliqEndpoint endpoint))
            {
                if (endpoint is null)
                {
                    continue;
                }

                IEnumerable<DriveCliqConnection> conns = _connections
                    .Where(c => c.HasEndpointWithId(endpoint.Id))
                    .OrderByDescending(c => c.Equals(startConnection));
                foreach (DriveCliqConnection connection in conns)
                {
                    DriveCliqEndpoint nextEndpoint = GetOtherSideEndpoint(connection, endpoint);
                    if (nextEndpoint is null)
                    {
                        continue;
                    }

                    // Skips the connection when both its current and next endpoints already appear
                    // in some visited connection, which stops links between already reached
                    // devices from being added again.
                    if (_visitedConnections.Any(c => c.HasEndpointWithId(endpoint.Id)) &&
                        _visitedConnections.Any(c => c.HasEndpointWithId(nextEndpoint.Id)))
                    {
                        continue;
                    }

                    line.AddConnection(connection);
                    // The control unit is never queued again, so the walk cannot spread into the
                    // lines of its other ports; the Contains check keeps an endpoint from being
                    // queued twice.
                    if (nextEndpoint.Id != _controlUnit.Id && !endpointQueue.Contains(nextEndpoint))
                    {
                        endpointQueue.Enqueue(nextEndpoint);
                    }

                    _visitedConnections.Add(connection);
                }
            }

            return line;
        }

        private DriveCliqConnection GetLineStartConnection(Port port)
        {
            // Matches the control unit on either end of a connection; the first match wins.
            return _connections.FirstOrDefault(x => (x.ModuleEndDevice?.Id == _controlUnit.Id && x.ModuleEndPort == port) ||
                                                    (x.MotorEndDevice?.Id == _controlUnit.Id && x.MotorEndPort == port));
        }

        private DriveCliqEndpoint GetOtherSideEndpoint(DriveCliqConnection connection, DriveCliqEndpoint referenceEndpoint)
        {
            // If the reference is not on the module end, the module end is the other side;
            // otherwise the motor end is.
            if (connection.ModuleEndDevice?.Id != referenceEndpoint.Id)
            {
                return _connectableEndpoints.FirstOrDefault(x => x.Id == connection.ModuleEndDevice?.Id);
            }

            return _connectableEndpoints.FirstOrDefault(x => x.Id == connection.MotorEndDevice?.Id);
        }
    }
}
