/*
 * Sets each DRIVE-CLiQ hub's own 24V consumption from database values fetched by order number and
 * cached per input set. It then fills in each hub's sensor modules through
 * QuerySensorModuleConsumption.
 */
using Shared.CE.DomainModel.ControlElectronics24V;
using Shared.Common.DomainModel;
using Shared.DQ.DomainServices.Interfaces.Database;

namespace Shared.CE.DomainServices.ControlElectronics24V;

public sealed class QueryHubConsumption(IDBAdapterForDriveCliq driveCliqDbAdapter, QuerySensorModuleConsumption querySmxConsumption)
{
    private readonly IDBAdapterForDriveCliq _driveCliqDbAdapter = driveCliqDbAdapter;
    private readonly QuerySensorModuleConsumption _querySmxConsumption = querySmxConsumption;
    private readonly TimeBasedObjectCache<int, IReadOnlyDictionary<string, double?>> _hubConsumptionCache = new(4);

    /// <summary>
    /// Because this is an iterator, nothing here runs until the result is enumerated, including the
    /// cache lookup and the cancellation check.
    /// </summary>
    public IEnumerable<DriveCliqHub24V> GetHubConsumption(IEnumerable<DriveCliqHub24V> hubs, CancellationToken ct)
    {
        var consumptions = _hubConsumptionCache.GetOrCreate(hubs.GetEnumerableHashCode(), () =>
        {
            ct.ThrowIfCancellationRequested();
            var orderNumbers = hubs.Select(hub => hub.OrderNumber).Distinct().ToArray();
            return _driveCliqDbAdapter.GetHubConsumptions(orderNumbers);
        });

        foreach (var hub in hubs)
        {
            consumptions.TryGetValue(hub.OrderNumber, out var consumption);
            // An order number missing from the map and a null stored value both give 0.
            yield return hub with { OwnConsumption = consumption ?? 0, Smes = [.. _querySmxConsumption.GetSmxConsumptions(hub.Smes, ct)] };
        }
    }
}
