using Microsoft.EntityFrameworkCore;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Database.Infrastructure.Adapters.Common;
using Shared.Database.Infrastructure.Compare;
using Shared.Database.Infrastructure.DbContext;
using Shared.Database.Infrastructure.Entities.Cables;
using OrderNumberOperations = Shared.Common.DomainModel.Commons.OrderNumberOperations;

namespace Shared.Database.Infrastructure.Adapters.DriveCliqEndpointCompleters.Extensions;

internal static class CompleterExtensions
{
    /// <summary>
    /// Retrieves endpoint data for a given order number from the database.
    /// </summary>
    /// <remarks>This method queries the database for endpoint data matching the specified order number and
    /// its associated options. It uses <see cref="SizerDbFunctions"/> for string comparison and <see cref="OrderNumberOperations"/>
    /// to handle order number parsing and option extraction.</remarks>
    /// <param name="provider">A database context provider used to access the database.</param>
    /// <param name="orderNumber">The order number used to filter endpoint data. Cannot be null or empty.</param>
    /// <returns>An <see cref="DriveCliqEndpointData"/> object containing the endpoint data for the specified order number,  or
    /// <see langword="null"/> if no matching data is found or the provider is <see langword="null"/>.</returns>
    public static DriveCliqEndpointData? GetEndpointData(this IDbContextProvider<SizerContext> provider,
        string orderNumber)
    {
        if (provider == null || string.IsNullOrEmpty(orderNumber))
            return null;

        // Hyphens are stripped before parsing so a hyphenated and an unhyphenated order number
        // split into the same base number and options.
        orderNumber = ArticleWithQuantity.RemoveHyphens(orderNumber);

        var orderNumberHelper = new OrderNumberOperations(orderNumber);

        using var context = provider.GetDbContext();

        // AsNoTracking keeps the loaded entities detached; the context is disposed when the method
        // returns, so the ports must be included eagerly here.
        var endpointData = context.DriveCliqEndpoints.AsNoTracking()
            .Include(x => x.EndpointPorts)
            .ThenInclude(ep => ep.Port)
            .FirstOrDefault(x =>
                SizerDbFunctions.MatchOrderNumbersWithDot(orderNumberHelper.GetOrderNumber(), x.OrderNumber) &&
                SizerDbFunctions.MatchShortOptionsExtended(orderNumberHelper.GetShortOptionsAsString(),
                    x.ShortOptions, x.ShortOptionsExcl));

        return endpointData?.ToSizerObject();
    }


    /// <summary>
    /// Every port of the encoder gets the encoder's single connector and the fixed speed
    /// SpeedMax12; a null encoder yields an empty sequence rather than null.
    /// </summary>
    public static IEnumerable<DriveCliqPort> CreateDriveCliqPorts(
        this MotorEncoderData? encoderData)
    {
        if (encoderData == null)
            return [];

        // The projection is deferred, so ports are read from encoderData each time the result is
        // enumerated.
        return encoderData.Ports.Select(x => new DriveCliqPort()
        {
            Port = x,
            Connector = encoderData.Connector,
            Speed = Speed.Megabit
        });
    }


    /// <summary>
    /// Returns an empty string, never null, when the provider or id is missing, no mapping row
    /// exists, or the row has no order number.
    /// </summary>
    public static string GetOrderNumberFromMappingData(this IDbContextProvider<SizerContext> provider,
        string id)
    {
        if (provider == null || string.IsNullOrEmpty(id))
            return string.Empty;

        using var context = provider.GetDbContext();

        // The id is compared exactly against ModuleId; the first matching row wins if ids repeat.
        var driveCliqMatchItem = context.DriveCliqMapping.AsNoTracking()
            .FirstOrDefault(x => id == x.ModuleId);

        if (driveCliqMatchItem is null)
            return string.Empty;

        return driveCliqMatchItem.OrderNumber ?? string.Empty;
    }
}
