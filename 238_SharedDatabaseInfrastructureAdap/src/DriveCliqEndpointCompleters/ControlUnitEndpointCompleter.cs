/*
 * Completes a partial DRIVE-CLiQ endpoint for control unit devices from database rows. Supports
 * accepts only endpoints whose device is a control unit. TryFill takes the internal id from the
 * endpoint's additional properties, looks up the endpoint record tied to the control unit product
 * with that id, and returns a copy marked Complete. Each lookup opens its own context from the
 * provider and disposes it before returning.
 */
using System;
using System.Linq;

using Microsoft.EntityFrameworkCore;

using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons;
using Shared.Database.Infrastructure.Adapters.Common;
using Shared.Database.Infrastructure.Compare;
using Shared.Database.Infrastructure.DbContext;

namespace Shared.Database.Infrastructure.Adapters.DriveCliqEndpointCompleters;

public sealed class ControlUnitEndpointCompleter : IDriveCliqEndpointCompleter
{
    private readonly IDbContextProvider<SizerContext> _dbContextProvider;

    /// <summary>
    /// Same priority as the other device-specific completers, while the catch-all default completer
    /// uses int.MaxValue.
    /// </summary>
    public int Priority => int.MinValue;

    public ControlUnitEndpointCompleter(IDbContextProvider<SizerContext> sizerContextProvider)
    {
        _dbContextProvider = sizerContextProvider;
    }

    public bool Supports(DriveCliqEndpoint partial)
    {
        ArgumentNullException.ThrowIfNull(partial);

        return partial.EndpointDevice.IsControlUnit();
    }

    public bool TryFill(DriveCliqEndpoint partial, out DriveCliqEndpoint full)
    {
        ArgumentNullException.ThrowIfNull(partial);

        var internalId = partial.AdditionalProps.GetOrDefault<int>(EndpointProperties.InternalId);

        var endpointData = GetDriveCliqEndpointData(internalId);

        if (endpointData != null)
        {
            var fillPrimaryOrderNumber = partial.AdditionalProps.GetOrDefault<string>(EndpointProperties.PrimaryOrderNumber);

            string resultOrderNumber;
            // The stored order number is kept unless it holds a '.' or '?' and the partial carries
            // a non-empty primary order number; e.g. stored "A.B" with primary "AXB" gives "AXB",
            // while stored "AXB" stays "AXB" whatever the primary is.
            if (!string.IsNullOrEmpty(fillPrimaryOrderNumber) && (endpointData.OrderNumber.Contains('.') || endpointData.OrderNumber.Contains('?')))
            {
                resultOrderNumber = fillPrimaryOrderNumber;
            }
            else
            {
                resultOrderNumber = endpointData.OrderNumber;
            }
            
            // The record 'with' expression builds a new endpoint, so the caller's partial is not
            // modified.
            full = partial with
            {
                IsCabinetInternal = endpointData.IsCabinetInternal,
                Ports = endpointData.Ports,
                OrderNumber = resultOrderNumber,
                State = EndpointState.Complete,
            };

            return true;
        }

        full = null;
        return false;
    }

    private DriveCliqEndpointData GetDriveCliqEndpointData(int internalId)
    {
        using var context = _dbContextProvider.GetDbContext();

        var query = context.DriveCliqEndpoints
            .Include(x => x.EndpointPorts)
            .ThenInclude(ep => ep.Port);

        // Picks the endpoint row for which a control unit product with this internal id matches on
        // order number (dot-aware) and on short options with the endpoint's exclusions;
        // SingleOrDefault throws if more than one row matches.
        var endpointDb /*DriveCliqEndpointDb*/ = query.AsNoTracking()
            .SingleOrDefault(endpoint => context.ControlUnitProducts.Any(cu =>
                // Current Control Unit
                cu.InternalId == internalId
                && SizerDbFunctions.MatchOrderNumbersWithDot(cu.OrderNumber, endpoint.OrderNumber)
                && SizerDbFunctions.MatchShortOptionsExtended(cu.ShortOptions, endpoint.ShortOptions,
                    endpoint.ShortOptionsExcl)));

        // No matching row gives null here, which TryFill turns into a false result.
        var endpoint = endpointDb?.ToSizerObject();
        return endpoint;
    }
}
