using SZ = Siemens.Sizer.Significance;
using Microsoft.EntityFrameworkCore;
using Shared.Database.Infrastructure.Adapters.Common;
using Shared.Database.Infrastructure.Compare;
using Shared.Database.Infrastructure.DbContext;
using Shared.Database.Infrastructure.Entities.FrequencyConverter;
using Shared.DCLink.DomainModel;
using Shared.DCLink.DomainServices.Interfaces.Database;

namespace Shared.Database.Infrastructure.Adapters.DcLink;

public class DcLinkDbAdapter : IDBAdapterForDcLink
{
#region Members

    private readonly IDbContextProvider<SizerContext> _dbContextProvider;

#endregion


#region Constructors

    public DcLinkDbAdapter(IDbContextProvider<SizerContext> dbContextProvider)
    {
        _dbContextProvider = dbContextProvider;
    }

#endregion


#region Methods

    /// <summary>
    /// All three criteria must hold: order number in the row's list, short options matching
    /// exactly, and the same series id.
    /// </summary>
    public DcLinkData? GetDcLinkDataForConverter(string orderNumber, string shortOptions, int seriesId)
    {
        if (orderNumber == null || shortOptions == null)
            return null;

        using var context = _dbContextProvider.GetDbContext();

        // AsEnumerable pulls the whole DcLinks table into memory and filters it client-side, so
        // the match functions run as ordinary C# rather than being translated to SQL.
        var dbObject = context.DcLinks.AsNoTracking().AsEnumerable().FirstOrDefault(x =>
            SizerDbFunctions.MatchOrderNumberListWithDot(orderNumber, x.OrderNumber) &&
            SizerDbFunctions.MatchShortOptionsExactly(shortOptions, x.ShortOptions) && x.SeriesId == seriesId);
        return dbObject is null ? null : BuildDcLinkData(dbObject);
    }

    /// <summary>
    /// Retrieves the DC link accessory data for a given order number.
    /// </summary>
    /// <remarks>This method queries the database for sizing information related to a DC link accessory
    /// associated with the specified order number.</remarks>
    /// <param name="orderNumber">The order number of the DC link accessory to retrieve. Cannot be null or empty.</param>
    /// <returns>An instance of <see cref="DcLinkAccessoryData"/> containing the details of the DC link accessory, or <see
    /// langword="null"/> if the provided order number is null or empty or no match is found.</returns>
    public DcLinkAccessoryData? GetDcLinkAccessoryData(string orderNumber)
    {
        // Null or empty order numbers return null before any context is opened.
        if (string.IsNullOrEmpty(orderNumber))
            return null;

        using var context = _dbContextProvider.GetDbContext();

        var dbObject = context.DcLinkAccessories.AsNoTracking().AsEnumerable().FirstOrDefault(x =>
            SizerDbFunctions.MatchOrderNumberListWithDot(orderNumber, x.OrderNumber));

        // The builder handles the no-match case itself and returns null.
        return BuildDcLinkAccessoryData(dbObject);
    }


    public CapacitorModuleData? GetCapacitorModule()
    {
        using var context = _dbContextProvider.GetDbContext();
        // With no filter or ordering, this returns an arbitrary first row, or null when the table
        // is empty.
        var dbObject = context.CapacitorModules.AsNoTracking().AsEnumerable().FirstOrDefault();

        return dbObject is null ? null : BuildCapacitorModule(dbObject);
    }

    /// <summary>
    /// Retrieves the capacitor module data associated with the specified order number.
    /// </summary>
    /// <remarks>This method queries the database for capacitor module information matching the provided
    /// order number. The order number is compared to database records with <see cref="SizerDbFunctions.MatchOrderNumbersWithDot"/>.</remarks>
    /// <param name="orderNumber">The order number used to identify the capacitor module. Cannot be null or whitespace.</param>
    /// <returns>A <see cref="CapacitorModuleData"/> object containing the capacitor module details if a match is found; 
    /// otherwise, <see langword="null"/>.</returns>
    public CapacitorModuleData? GetCapacitorModule(string orderNumber)
    {
        // Whitespace-only order numbers are rejected too, unlike the accessory lookup, which only
        // rejects null or empty.
        if (string.IsNullOrWhiteSpace(orderNumber))
            return null;

        using var context = _dbContextProvider.GetDbContext();

        // This compares against a single order number per row, whereas the accessory and DC-link
        // lookups match against an order-number list.
        var dbObject = context.CapacitorModules.AsNoTracking().AsEnumerable().FirstOrDefault(x =>
            SizerDbFunctions.MatchOrderNumbersWithDot(orderNumber, x.OrderNumber));

        return dbObject is null ? null : BuildCapacitorModule(dbObject);
    }


    /// <summary>
    /// Missing power loss and dimensions become a default SZDouble, while missing currents become
    /// 0, so callers cannot tell an absent current from a true zero.
    /// </summary>
    private static CapacitorModuleData BuildCapacitorModule(CapacitorModulesDb dbObject)
    {
        return new CapacitorModuleData(
            dbObject.OrderNumber,
            dbObject.ShortOptions,
            dbObject.ProductName,
            new SZ.SZDouble() { Value = dbObject.Capacitance }, // NULL not allowed
            dbObject.PowerLoss != null ? new SZ.SZDouble() { Value = dbObject.PowerLoss.Value } : new SZ.SZDouble(),
            dbObject.DCLinkCurrentCarryingCapacity ?? 0,
            dbObject.CurrentCarryingCapacity24V ?? 0,
            dbObject.CurrentConsumption24V ?? 0,
            dbObject.Width != null ? new SZ.SZDouble() { Value = dbObject.Width.Value } : new SZ.SZDouble(),
            dbObject.Height != null ? new SZ.SZDouble() { Value = dbObject.Height.Value } : new SZ.SZDouble(),
            dbObject.Depth != null ? new SZ.SZDouble() { Value = dbObject.Depth.Value } : new SZ.SZDouble(),
            dbObject.ProductDescription,
            dbObject.Installation,
            dbObject.Type
        );
    }

    /// <summary>
    /// Absent flags default to false and an absent logical group defaults to 0; NumberOfAssignedFCs
    /// is passed through unchanged.
    /// </summary>
    private DcLinkData BuildDcLinkData(DcLinkDb dcLinkDbObject)
    {
        DcLinkData dcLinkData = new DcLinkData(
            dcLinkDbObject.DcLinkSupport ?? false,
            dcLinkDbObject.LowVoltageFrameSizeRestriction ?? false,
            dcLinkDbObject.CommonAcLinkUsage ?? false,
            dcLinkDbObject.NumberOfAssignedFCs,
            dcLinkDbObject.ExternalBrakingResistor ?? false,
            dcLinkDbObject.DcLinkLogicalGroup ?? 0
        );
        return dcLinkData;
    }

    private DcLinkAccessoryData? BuildDcLinkAccessoryData(DcLinkAccessoryDb? dbObject)
    {
        if (dbObject == null)
            return null;

        return new DcLinkAccessoryData(
            dbObject.OrderNumber,
            dbObject.ShortOptions,
            dbObject.SeriesName,
            dbObject.CurrentCarryingCapacity,
            dbObject.Width != null ? (SZ.SZDouble)dbObject.Width.Value : new SZ.SZDouble(),
            dbObject.Height != null ? (SZ.SZDouble)dbObject.Height.Value : new SZ.SZDouble(),
            dbObject.Depth != null ? (SZ.SZDouble)dbObject.Depth.Value : new SZ.SZDouble(),
            dbObject.Description
        );
    }

#endregion
} // Class
