/*
 * Gets the DriveCliq endpoint list for an accessor id by handing the id straight to the injected
 * hub endpoint adapter.
 */
using System.Collections.Generic;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.Infrastructure.Commons.DriveCliq;
using Shared.DQ.Infrastructure.Adapter.Interfaces;
using Shared.DQ.Infrastructure.Factories.Interfaces.EndpointFactories;

namespace Desktop.DQ.Infrastructure.Factories;

public sealed class HubEndpointFactory(IHubEndpointAdapter endpointAdapter) : IHubEndpointFactory, IDriveCliqEndpointFactory
{
    /// <summary>
    /// The adapter must also implement IDriveCliqEndpointAdapter, or this cast throws
    /// InvalidCastException on each call.
    /// </summary>
    public IEnumerable<DriveCliqEndpoint> Create(string accessorId)
        => ((IDriveCliqEndpointAdapter)endpointAdapter).GetEndpoints(accessorId);
}
