/*
 * Fallback completer: Supports accepts every endpoint, and Priority is int.MaxValue, the opposite
 * extreme from the device-specific completers. TryFill looks up endpoint data by the partial's own
 * order number through the shared provider extension. When data is found, it returns a completed
 * copy.
 */
using System;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainServices.Commons;
using Shared.Database.Infrastructure.Adapters.DriveCliqEndpointCompleters.Extensions/* CompleterExtensions */;
using Shared.Database.Infrastructure.DbContext;

namespace Shared.Database.Infrastructure.Adapters.DriveCliqEndpointCompleters;

public sealed class DefaultEndpointCompleter : IDriveCliqEndpointCompleter
{
    private readonly IDbContextProvider<SizerContext> _dbContextProvider;

    public int Priority => int.MaxValue;

    public DefaultEndpointCompleter(IDbContextProvider<SizerContext> sizerContextProvider)
    {
        _dbContextProvider = sizerContextProvider;
    }

    public bool Supports(DriveCliqEndpoint partial)
        => true;

    public bool TryFill(DriveCliqEndpoint partial, out DriveCliqEndpoint full)
    {
        ArgumentNullException.ThrowIfNull(partial);

        var endpointData = _dbContextProvider.GetEndpointData(partial.OrderNumber);

        if (endpointData != null)
        {
            // A missing TypeOfConstruction in the data becomes the enum's default value rather
            // than staying null.
            full = partial with
            {
                TypeOfConstruction = endpointData.TypeOfConstruction.GetValueOrDefault(),
                IsCabinetInternal = endpointData.IsCabinetInternal,
                Ports = endpointData.Ports,

                State = EndpointState.Complete,
            };

            return true;
        }

        // With no data for the order number, the caller gets null and false.
        full = null;
        return false;
    }
}
