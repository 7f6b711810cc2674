/*
 * Completes partial endpoints for the four frequency converter device types. TryFill first
 * resolves an order number: unspecified single-axis participants get theirs from mapping data
 * through a participant id in the additional properties, and all other endpoints use their own. It
 * then loads endpoint data for that number. Unlike the other completers, the completed copy also
 * takes its OrderNumber and EndpointDevice from the resolved values.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons;
using Shared.Database.Infrastructure.Adapters.Common;
using Shared.Database.Infrastructure.Adapters.DriveCliqEndpointCompleters.Extensions/* CompleterExtensions */;
using Shared.Database.Infrastructure.Compare;
using Shared.Database.Infrastructure.DbContext;
using Shared.Database.Infrastructure.Entities.FrequencyConverter;

namespace Shared.Database.Infrastructure.Adapters.DriveCliqEndpointCompleters;

public sealed class FreqConvEndpointCompleter : IDriveCliqEndpointCompleter
{
    private readonly IDbContextProvider<SizerContext> _dbContextProvider;

    public int Priority => int.MinValue;

    public FreqConvEndpointCompleter(IDbContextProvider<SizerContext> sizerContextProvider)
    {
        _dbContextProvider = sizerContextProvider;
    }

    public bool Supports(DriveCliqEndpoint partial)
    {
        ArgumentNullException.ThrowIfNull(partial);

        return partial.EndpointDevice.GetDeviceType() is EndpointDeviceType.FrequencyConverterWithCua or EndpointDeviceType.UnspecifiedFrequencyConverter or EndpointDeviceType.FrequencyConverterWithCu or EndpointDeviceType.FrequencyConverterWithCim;
    }
    public bool TryFill(DriveCliqEndpoint partial, out DriveCliqEndpoint full)
    {
        ArgumentNullException.ThrowIfNull(partial);

        // Preset so that every early return below leaves the out value null.
        full = null;

        var orderNumber = GetOrderNumber4DqEndpointAccess(partial);
        // A missing mapping or an empty order number stops here without querying endpoint data.
        if (string.IsNullOrEmpty(orderNumber))
        {
            return false;
        }
        
        var endpointData = _dbContextProvider.GetEndpointData(orderNumber);

        if (endpointData == null)
        {
            return false;
        }

        // For an unspecified single-axis participant, the copy carries the mapped order number and
        // the device from the data instead of the partial's own values.
        full = partial with
        {
            OrderNumber = orderNumber,
            EndpointDevice = endpointData.EndpointDevice,
            IsCabinetInternal = endpointData.IsCabinetInternal,
            Ports = endpointData.Ports,

            State = EndpointState.Complete,
        };

        return true;
    }

    private string GetOrderNumber4DqEndpointAccess(DriveCliqEndpoint partial)
    {
        // Only this placeholder device is looked up through the participant mapping; the partial's
        // own OrderNumber is ignored for it.
        if (partial.EndpointDevice == EndpointDevice.UnspecifiedSingleAxisParticipant)
        {
            var partId = partial.AdditionalProps.GetOrDefault<string>(EndpointProperties.SingleAxisParticipantId);
            return _dbContextProvider.GetOrderNumberFromMappingData(partId);
        }

        return partial.OrderNumber;
    }
}
