using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.DQ.DomainModel;
using Shared.DQ.DomainServices.Validation.Commons.Connection;

namespace Shared.DQ.DomainServices.Validation.Commons.Connection;

/// <summary>
///     An input for all instances of <see cref="IConnectionValidationPipe" />
/// </summary>
public record ConnectionValidationPipeInput
{
    /// <summary>
    ///     Default constructor
    /// </summary>
    public ConnectionValidationPipeInput()
    {
    }

    /// <summary>
    ///     Creates a new instance of <see cref="ConnectionValidationPipeInput" />
    /// </summary>
    /// <param name="endpoints"></param>
    /// <param name="connection"></param>
    public ConnectionValidationPipeInput(IEnumerable<DriveCliqEndpoint> endpoints,
        DriveCliqConnection connection)
    {
        // The sequence is kept as passed, not materialized, so a lazy query runs again each time
        // Endpoints is enumerated.
        Endpoints = endpoints;
        // With the parameterless constructor, Endpoints and Connection stay null unless set in an
        // object initializer.
        Connection = connection;
    }

    /// <summary>
    ///     The endpoints in the topology converted to DQ specific model
    /// </summary>
    public IEnumerable<DriveCliqEndpoint> Endpoints { get; init; }

    /// <summary>
    ///     The currently validated model
    /// </summary>
    public DriveCliqConnection Connection { get; init; }
}
