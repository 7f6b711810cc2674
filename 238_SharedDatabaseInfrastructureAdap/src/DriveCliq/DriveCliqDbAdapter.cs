/*
 * Reads DRIVE-CLiQ catalog data (cables, bundled cables, accessories, endpoints, hub consumptions
 * and predefined connections) from the sizer database and maps each row to a domain object. Each
 * public method gets its own context from the provider, queries without change tracking and
 * disposes the context before returning. Calls share no state beyond the injected provider and
 * feature toggle. Order-number and short-option matching goes through SizerDbFunctions, and
 * gigabit cables are dropped unless the EnableCU3203 toggle is on.
 */
using System.Collections.Immutable;
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Database.Infrastructure.Adapters.Common;
using Shared.Database.Infrastructure.Compare;
using Shared.Database.Infrastructure.DbContext;
using Shared.Database.Infrastructure.Entities.Cables;
using Shared.Database.Infrastructure.Enums;
using Shared.DQ.DomainModel;
using Shared.DQ.DomainServices.Interfaces.Database;

namespace Shared.Database.Infrastructure.Adapters.DriveCliq;

public class DriveCliqDbAdapter : IDBAdapterForDriveCliq
{
    private readonly IDbContextProvider<SizerContext> _dbContextProvider;
    private readonly IFeatureToggleState _featureToggle;

    public DriveCliqDbAdapter(IDbContextProvider<SizerContext> sizerContextProvider, IFeatureToggleState featureToggle)
    {
        _dbContextProvider = sizerContextProvider;
        _featureToggle = featureToggle;
    }

    public DriveCliqCable? GetDriveCliqCableByOrderNumber(string orderNumber)
    {
        using SizerContext lContext = _dbContextProvider.GetDbContext();
        // Returns null when no row matches; the stored order number is passed first here, the
        // requested one second.
        DriveCliqCableDb? cable = lContext.DriveCliqCables.AsNoTracking().FirstOrDefault(x => SizerDbFunctions.MatchOrderNumbersWithDot(x.OrderNumber, orderNumber));
        return cable?.ToSizerObject(false);
    }

    public List<DriveCliqCable> GetRelevantDriveCliqCables(IList<DriveCliqConnector> moduleEndConnectors, IList<DriveCliqConnector> motorEndConnectors, double length, bool? has24VCore, bool? isTrailable)
    {
        // Because All is true on an empty list, an empty connector list also returns an empty
        // result, as does a list holding only None.
        if (moduleEndConnectors == null || motorEndConnectors == null || motorEndConnectors.All(x => x == DriveCliqConnector.None)
            || moduleEndConnectors.All(x => x == DriveCliqConnector.None))
        {
            return new List<DriveCliqCable>();
        }

        // Domain connectors are turned into database enums so that Contains can be translated into
        // the SQL query.
        DriveCliqConnectorDb[] moduleEndConnectorsDb = moduleEndConnectors.Select(x => x.ToDbEnum()).ToArray();
        List<DriveCliqConnectorDb> motorEndConnectorsDb = motorEndConnectors.Select(x => x.ToDbEnum()).ToList();

        using SizerContext lContext = _dbContextProvider.GetDbContext();
        // A cable matches in either orientation: its module end in the module list and its motor
        // end in the motor list, or the reverse. A null VarLengthMax or FixedLength does not limit
        // length; otherwise the value must be equal to or greater than the request, so a length of
        // 5.0 accepts 5.0 or 10.0 but not 3.0.
        IQueryable<DriveCliqCableDb> cablesDbLookup = lContext.DriveCliqCables.AsNoTracking()
            .Where(x => ((moduleEndConnectorsDb.Contains(x.ModuleEndConnector) && motorEndConnectorsDb.Contains(x.MotorEndConnector)) ||
                (motorEndConnectorsDb.Contains(x.ModuleEndConnector) && moduleEndConnectorsDb.Contains(x.MotorEndConnector))) &&
                (x.VarLengthMax == null || SizerDbFunctions.IsDoubleEqual(x.VarLengthMax.Value, length) || SizerDbFunctions.IsDoubleGreater(x.VarLengthMax.Value, length)) &&
                (x.FixedLength == null || SizerDbFunctions.IsDoubleEqual(x.FixedLength.Value, length) || SizerDbFunctions.IsDoubleGreater(x.FixedLength.Value, length)));

        // A null filter adds no condition, so cables with and without a 24 V core are both
        // returned.
        if (has24VCore.HasValue)
        {
            cablesDbLookup = cablesDbLookup.Where(x => x.Has24VCore == has24VCore.Value);
        }

        if (isTrailable.HasValue)
        {
            cablesDbLookup = cablesDbLookup.Where(x => x.IsTrailable == isTrailable.Value);
        }

        // False marks these cables as not bundled.
        List<DriveCliqCable> cables = cablesDbLookup.Select(x => x.ToSizerObject(false)).ToList();
        // Runs after materialization because it changes the mapped domain objects, not the
        // database rows.
        CheckReversedCables(moduleEndConnectors, cables);

        // Gigabit cables are filtered in memory here, after the query has run.
        if (!_featureToggle.EnableCU3203)
        {
            cables = cables.Where(x => x.Speed != Speed.Gigabit).ToList();
        }

        return cables;
    }

    /// <summary>
    /// Swaps the two ends of every cable whose module-end connector is not in the requested
    /// module-end list, so cables found in the reversed orientation are returned as the caller sees
    /// them. Example: module {A}, motor {B} and a stored cable with module B and motor A becomes
    /// module A, motor B. A cable whose stored module end is in the list stays as stored.
    /// </summary>
    private static void CheckReversedCables(IList<DriveCliqConnector> moduleEndConnectors, List<DriveCliqCable> cables)
    {
        foreach (DriveCliqCable cable in cables)
        {
            if (!moduleEndConnectors.Contains(cable.ModuleEndConnector))
            {
                DriveCliqConnector temp = cable.ModuleEndConnector;
                cable.ModuleEndConnector = cable.MotorEndConnector;
                cable.MotorEndConnector = temp;
            }
        }
    }

    public List<DriveCliqAccessory> GetDriveCliqAccessories()
    {
        using SizerContext lContext = _dbContextProvider.GetDbContext();
        return lContext.DriveCliqAccessories.AsNoTracking().Select(x => x.ToSizerObject()).ToList();
    }
    
    public DriveCliqAccessory? GetDriveCliqAccessory(string orderNumber)
    {
        using SizerContext lContext = _dbContextProvider.GetDbContext();
        // Uses plain string equality, not the SizerDbFunctions order-number match used by the
        // other lookups.
        return lContext.DriveCliqAccessories.AsNoTracking().Where(x => x.OrderNumber.Equals(orderNumber)).Select(x => x.ToSizerObject()).FirstOrDefault();
    }

    public DriveCliqEndpointData? GetDriveCliqEndpointData(string orderNumber, string shortOptions)
    {
        using SizerContext lContext = _dbContextProvider.GetDbContext();
        // Include and ThenInclude load the endpoint ports and their port rows, so the mapped
        // endpoint has its ports.
        DriveCliqEndpointDb? endpoint = lContext.DriveCliqEndpoints.AsNoTracking()
            .Include(x => x.EndpointPorts)
            .ThenInclude(ep => ep.Port)
            .FirstOrDefault(x => SizerDbFunctions.MatchOrderNumbersWithDot(orderNumber, x.OrderNumber) && SizerDbFunctions.MatchShortOptionsExtended(shortOptions, x.ShortOptions, x.ShortOptionsExcl));

        return endpoint?.ToSizerObject();
    }

    public IList<DriveCliqCable> GetRelevantDriveCliqBundledCables(string orderNumber, string shortOptions)
    {
        using SizerContext lContext = _dbContextProvider.GetDbContext();
        // No connector or length filter applies; every bundled cable for the matching order number
        // and short options is returned, marked as bundled.
        List<DriveCliqCable> relevantCables = lContext.DriveCliqBundledCables.AsNoTracking()
            .Where(x => SizerDbFunctions.MatchOrderNumbersWithDot(orderNumber, x.OrderNumber) && SizerDbFunctions.MatchShortOptionsBasic(shortOptions, x.ShortOptions))
            .Select(x => x.BundledCable.ToSizerObject(isBundled: true))
            .ToList();

        if (!_featureToggle.EnableCU3203)
        {
            relevantCables = relevantCables.Where(x => x.Speed != Speed.Gigabit).ToList();
        }

        return relevantCables;
    }

    public IList<DriveCliqCable> GetRelevantDriveCliqBundledCables(string orderNumber, string shortOptions, IList<DriveCliqConnector> moduleEndConnectors, IList<DriveCliqConnector> motorEndConnectors, double length, bool? has24VCore)
    {
        // Empty lists and a NaN length return an empty result; lists containing None are not
        // rejected here.
        if (moduleEndConnectors == null || !moduleEndConnectors.Any() || motorEndConnectors == null || !motorEndConnectors.Any() || double.IsNaN(length))
        {
            return new List<DriveCliqCable>();
        }

        List<DriveCliqConnectorDb> moduleEndDbConnectors = moduleEndConnectors.Select(x => x.ToDbEnum()).ToList();
        List<DriveCliqConnectorDb> motorEndDbConnectors = motorEndConnectors.Select(x => x.ToDbEnum()).ToList();

        using SizerContext lContext = _dbContextProvider.GetDbContext();
        // Only the fixed length is checked, and it must be equal to or greater than the requested
        // length.
        IQueryable<DriveCliqCableDb> queryResult = lContext.DriveCliqBundledCables.AsNoTracking()
            .Where(x => SizerDbFunctions.MatchOrderNumbersWithDot(orderNumber, x.OrderNumber) && SizerDbFunctions.MatchShortOptionsBasic(shortOptions, x.ShortOptions) &&
                (SizerDbFunctions.IsDoubleEqual(x.BundledCable.FixedLength!.Value, length) || SizerDbFunctions.IsDoubleGreater(x.BundledCable.FixedLength.Value, length)))
            .Select(x => x.BundledCable);

        if (has24VCore.HasValue)
        {
            queryResult = queryResult.Where(x => x.Has24VCore == has24VCore.Value);
        }

        if (!_featureToggle.EnableCU3203)
        {
            // Unlike the overload above, the gigabit filter runs inside the database query.
            queryResult = queryResult.Where(x => x.Speed != DriveCliqSpeedDb.Gigabit);
        }

        // Connectors match only in the stored orientation; no reversed match or swap is done for
        // bundled cables.
        List<DriveCliqCable> relevantCables = queryResult.Where(x => moduleEndDbConnectors.Contains(x.ModuleEndConnector) && motorEndDbConnectors.Contains(x.MotorEndConnector))
            .Select(x => x.ToSizerObject(isBundled: true)).ToList();

        return relevantCables;
    }

    public IReadOnlyDictionary<string, double?> GetHubConsumptions(IEnumerable<string> orderNumbers)
    {
        using SizerContext lContext = _dbContextProvider.GetDbContext();
        // Only the order number and 24 V electronics current consumption are selected.
        var data = lContext.DriveCliqHubs.AsNoTracking()
            .Where(x => orderNumbers.Contains(x.OrderNumber))
            .Select(x => new { x.OrderNumber, x.ElectronicsCurrentConsumption24V });

        // Order numbers with no hub row are missing from the dictionary; two rows with the same
        // order number make ToImmutableDictionary throw.
        return data.ToImmutableDictionary(x => x.OrderNumber, x => x.ElectronicsCurrentConsumption24V);
    }

    public IList<PredefinedDQConnectionData> GetPredefinedDqConnectionData(string orderNumber, string shortOptions)
    {
        using SizerContext lContext = _dbContextProvider.GetDbContext();
        // Order numbers are matched with the question-mark variant, and short options with the
        // extended match that also takes the exclusion column.
        IList<PredefinedDQConnectionData> data = lContext.PredefinedDQConnections.AsNoTracking()
            .Where(x => SizerDbFunctions.MatchOrderNumbersWithQuestionMark(x.OrderNumber, orderNumber) && SizerDbFunctions.MatchShortOptionsExtended(shortOptions, x.ShortOptions, x.ShortOptionsExcl))
            .Select(x => x.ToSizerObject())
            .ToArray();
        return data;
    }
}
