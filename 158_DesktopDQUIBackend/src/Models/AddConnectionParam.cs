using Shared.Common.DomainModel.Commons.DriveCliq;

namespace Desktop.DQ.UI.Backend.Models
{
    /// <summary>
    /// Parameter object for adding a new connection between endpoints.
    /// </summary>
    public sealed record AddConnectionParam
    {
        /// <summary>
        /// Gets the unique identifier of the source endpoint.
        /// </summary>
        public required string SourceEndpointId { get; init; }

        /// <summary>
        /// Gets the port on the source endpoint.
        /// </summary>
        public required Port SourcePort { get; init; }

        /// <summary>
        /// Gets the unique identifier of the target endpoint.
        /// </summary>
        public required string TargetEndpointId { get; init; }

        /// <summary>
        /// Gets the port on the target endpoint.
        /// </summary>
        public required Port TargetPort { get; init; }
    }
}
