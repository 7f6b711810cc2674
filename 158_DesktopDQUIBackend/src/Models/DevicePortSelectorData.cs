using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.DQ.DomainModel;

namespace Desktop.DQ.UI.Backend.Models
{
    /// <summary>
    /// Data container for device port selector configuration.
    /// </summary>
    public record DevicePortSelectorData
    {
        /// <summary>
        /// Gets the collection of DriveCLiQ endpoints for port selection.
        /// </summary>
        public IEnumerable<DriveCliqEndpoint> Endpoints { get; }

        /// <summary>
        /// Gets the collection of DriveCLiQ connections.
        /// </summary>
        public IEnumerable<DriveCliqConnection> Connections { get; }

        /// <summary>
        /// Gets the current DriveCLiQ connection being configured, may be null.
        /// </summary>
        public DriveCliqConnection? CurrentConnection { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="DevicePortSelectorData"/> class.
        /// </summary>
        /// <param name="endpoints">The collection of DriveCLiQ endpoints.</param>
        /// <param name="connections">The collection of DriveCLiQ connections.</param>
        /// <param name="currentConnection">The current connection being configured, may be null.</param>
        public DevicePortSelectorData(
            IEnumerable<DriveCliqEndpoint> endpoints,
            IEnumerable<DriveCliqConnection> connections,
            DriveCliqConnection? currentConnection)
        {
            // Both sequences are kept as the references passed in, neither copied nor enumerated
            // here. A lazy query runs again on each enumeration, and later changes to a backing
            // list show through.
            Endpoints = endpoints;
            Connections = connections;
            // Null is stored as given and means no connection is being configured.
            CurrentConnection = currentConnection;
        }
    }
}
