/*
 * Sets each sensor module's own 24V consumption by asking the cable consumption provider for each
 * distinct order number. The resulting map is cached per input set, and updated copies are
 * returned lazily.
 */
using Shared.CE.DomainModel.ControlElectronics24V;
using Shared.CE.DomainServices.Interfaces;
using Shared.Common.DomainModel;

namespace Shared.CE.DomainServices.ControlElectronics24V;

public class QuerySensorModuleConsumption(ICable24VConsumptionProviderForCe cable24VConsumptionProvider)
{
    private readonly ICable24VConsumptionProviderForCe _cable24VConsumptionProvider = cable24VConsumptionProvider;
    private readonly TimeBasedObjectCache<int, Dictionary<string, double>> _smConsumptionCache = new();

    public IEnumerable<Smx24V> GetSmxConsumptions(IEnumerable<Smx24V> smcs, CancellationToken ct)
    {
        var consumptions = _smConsumptionCache.GetOrCreate(smcs.GetEnumerableHashCode(), () =>
        {
            ct.ThrowIfCancellationRequested();
            // Null or empty order numbers are skipped and the rest are deduplicated, so the
            // provider is called once per distinct number.
            return smcs
                .Where(x => !string.IsNullOrEmpty(x.OrderNumber)).Select(x => x.OrderNumber)
                .ToHashSet()
                .Select(orderNumber => (OrderNumber: orderNumber, Consumption: _cable24VConsumptionProvider.GetSensorModuleConsumptionCe(orderNumber)))
                .ToDictionary(x => x.OrderNumber, x => x.Consumption);
        });

        foreach (var smc in smcs)
        {
            // Stays 0 when the order number is null. An empty or unknown order number fails
            // TryGetValue, which also sets 0.
            double ownConsumption = 0;
            if (smc.OrderNumber is not null)
                consumptions.TryGetValue(smc.OrderNumber, out ownConsumption);
            yield return smc with { OwnConsumption = ownConsumption };
        }
    }
}
