using System.Collections.Generic;
using System.Linq;

using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.DQ.DomainModel;
using Shared.DQ.DomainServices.Extensions;


namespace Shared.DQ.DomainServices
{
    /// <summary>
    /// Answers port state queries for one set of endpoints and connections captured at
    /// construction.
    /// </summary>
    public sealed class DriveCliqPortStateHelper
    {
        private readonly IEnumerable<DriveCliqEndpoint> _endpoints;
        private readonly IEnumerable<DriveCliqConnection> _connections;
        private readonly string _mainControlUnitId;

        public DriveCliqPortStateHelper(IEnumerable<DriveCliqEndpoint> endpoints, IEnumerable<DriveCliqConnection> connections)
        {
            _endpoints = endpoints;
            _connections = connections;
            // Null when there is no main control unit, so no SuplUnit then matches the main
            // control unit branch.
            _mainControlUnitId = _endpoints.GetMainControlUnit()?.Id;
        }

        /// <summary>
        /// Checks if the passed port is a reserved (non patchable) port or not.
        /// </summary>
        /// <param name="endpointId">Id of endpoint to check for reserved port</param>
        /// <param name="port">The port to check for reserved port</param>
        /// <returns>True of the passed port is a reserved port, otherwise false</returns>
        public bool IsReservedPort(string endpointId, Port port)
        {
            DriveCliqEndpoint endpoint = _endpoints.FirstOrDefault(x => x.Id == endpointId);
            if (endpoint == null)
            {
                return false;
            }

            // Only SuplUnit devices have reserved ports; every other device type returns false.
            if (endpoint.EndpointDevice == EndpointDevice.NX)
            {
                if (endpoint.Id == _mainControlUnitId)
                {
                    // On the main control unit only the first port is reserved; on any other
                    // SuplUnit every port except the first is.
                    return endpoint.Ports[0].Port == port;
                }

                return endpoint.Ports.Skip(1).Any(x => x.Port == port);
            }

            return false;
        }

        /// <summary>
        /// Checks if the passed parameters are a predefined and connected port.
        /// </summary>
        /// <param name="endpointId">Id of the endpoint to check for predefined & connected port</param>
        /// <param name="port">The port to check for predefined & connected port</param>
        /// <returns>True if the combination of endpointId and port is predefined and connected, otherwise false</returns>
        public bool IsPredefinedPort(string endpointId, Port port)
        {
            if (_endpoints.FirstOrDefault(x => x.Id == endpointId) == null)
            {
                return false;
            }

            // Uses the first matching connection only, so a duplicate connection on the same
            // endpoint and port is ignored.
            DriveCliqConnection connection = _connections.FirstOrDefault(x => x.HasEndpointWithIdAndPort(endpointId, port));
            if (connection == null)
            {
                return false;
            }

            return connection.IsPredefined;
        }

        /// <summary>
        /// Retrieves the device name & port of the connected endpoint.
        /// </summary>
        /// <param name="endpointId">Id of the endpoint to get the connected port from</param>
        /// <param name="port">The port to get the connected port from</param>
        /// <returns>
        /// Device name & port of the connected endpoint, if it couldn't be determined both values will be set to
        /// initial state.
        /// </returns>
        public (string DeviceName, Port Port) GetConnectedPort(string endpointId, Port port)
        {
            DriveCliqConnection connection = _connections.FirstOrDefault(x => x.HasEndpointWithIdAndPort(endpointId, port));
            // A connection missing either device is treated as no connection.
            if (connection == null || connection.ModuleEndDevice == null || connection.MotorEndDevice == null)
            {
                // (Port)(-1) is the "no port" marker that IsUsedPort compares against.
                return (null, (Port)(-1));
            }

            // Picks the far side; if the endpoint is neither device, the module end is returned.
            if (connection.ModuleEndDevice.Id == endpointId)
            {
                return (connection.MotorEndDevice.EndpointName, connection.MotorEndPort);
            }

            return (connection.ModuleEndDevice.EndpointName, connection.ModuleEndPort);
        }

        /// <summary>
        /// Checks if the passed port is connected or not. 
        /// </summary>
        /// <param name="endpointId">Id of the endpoint to check for connection state</param>
        /// <param name="port">The port to check for connection state</param>
        /// <returns>True if the port is connected, otherwise false</returns>
        public bool IsUsedPort(string endpointId, Port port)
        {
            (string deviceName, Port connectedPort) = GetConnectedPort(endpointId, port);
            // Either a device name or a real port counts as used; only the full (null, -1) marker
            // means unused.
            return deviceName != null || connectedPort != (Port)(-1);
        }
    }
}
