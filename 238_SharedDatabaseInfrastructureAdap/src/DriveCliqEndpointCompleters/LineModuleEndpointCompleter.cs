/*
 * Completes partial endpoints for line modules from endpoint data found by order number. Besides
 * construction type, cabinet flag and ports, the completed copy gets a MaxInternalAxisCount
 * property. That value is 0 for non-combi constructions, and for combi constructions it is 3 or 4
 * depending on the matching combination row. The combination query opens and disposes its own
 * context.
 */
using System;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons;
using Shared.Database.Infrastructure.Adapters.DriveCliqEndpointCompleters.Extensions/* CompleterExtensions */;
using Shared.Database.Infrastructure.Compare;
using Shared.Database.Infrastructure.DbContext;
using OrderNumberOperations = Shared.Common.DomainModel.Commons.OrderNumberOperations;

namespace Shared.Database.Infrastructure.Adapters.DriveCliqEndpointCompleters;

public sealed class LineModuleEndpointCompleter : IDriveCliqEndpointCompleter
{
    private readonly IDbContextProvider<SizerContext> _dbContextProvider;

    public int Priority => int.MinValue;

    public LineModuleEndpointCompleter(IDbContextProvider<SizerContext> sizerContextProvider)
    {
        _dbContextProvider = sizerContextProvider;
    }

    public bool Supports(DriveCliqEndpoint partial)
    {
        ArgumentNullException.ThrowIfNull(partial);

        return partial.EndpointDevice.IsLineModule();
    }

    public bool TryFill(DriveCliqEndpoint partial, out DriveCliqEndpoint full)
    {
        ArgumentNullException.ThrowIfNull(partial);

        // A null result means no data exists for this order number, and TryFill then reports
        // false.
        var endpointData = _dbContextProvider.GetEndpointData(partial.OrderNumber);

        if (endpointData != null)
        {
            full = partial with
            {
                TypeOfConstruction = endpointData.TypeOfConstruction.GetValueOrDefault(),
                IsCabinetInternal = endpointData.IsCabinetInternal,
                Ports = endpointData.Ports,

                State = EndpointState.Complete,
                AdditionalProps = GetAdditionalProps(partial, endpointData),
            };

            return true;
        }

        full = null;
        return false;
    }

    /// <summary>
    /// Builds a new property storage from the partial's properties and adds or overwrites
    /// MaxInternalAxisCount.
    /// </summary>
    private PropertyStorage GetAdditionalProps(DriveCliqEndpoint partial, DriveCliqEndpointData endpointData)
    {
        var combiMM4MaxCount = 0;
        // A null TypeOfConstruction makes the comparison false, so such endpoints are treated as
        // non-combi and get 0.
        if (endpointData.TypeOfConstruction?.IsCombi() == true)
        {
            combiMM4MaxCount = QueryCombiInternalSlotCount(partial.OrderNumber);
        }

        var result = new PropertyStorage(partial.AdditionalProps);
        result.AddOrSet(EndpointProperties.MaxInternalAxisCount, combiMM4MaxCount);

        return result;
    }

    /// <summary>
    /// Strips hyphens, splits the order number into its base part and short options, and takes the
    /// first combination row matching both. For example, a matched row with a non-empty CombiMM4
    /// gives 4, and a missing row or an empty CombiMM4 gives 3.
    /// </summary>
    private int QueryCombiInternalSlotCount(string orderNumber)
    {
        orderNumber = ArticleWithQuantity.RemoveHyphens(orderNumber);

        var orderNumberHelper = new OrderNumberOperations(orderNumber);
        using var context = _dbContextProvider.GetDbContext();

        var combination =
            context.CombiCombinations
                .AsNoTracking()
                .FirstOrDefault(x =>
                    SizerDbFunctions.MatchOrderNumbersWithDot(orderNumberHelper.GetOrderNumber(), x.OrderNumber)
                    && SizerDbFunctions.MatchShortOptionsBasic(orderNumberHelper.GetShortOptionsAsString(),
                        x.ShortOptions)
                );

        // The null-conditional also covers the case where no combination row matched at all.
        if (string.IsNullOrEmpty(combination?.CombiMM4))
        {
            return 3;
        }

        return 4;
    }
}
