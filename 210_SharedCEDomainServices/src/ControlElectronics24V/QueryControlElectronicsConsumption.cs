/*
 * Fills in the own 24V current consumption of control units and terminal modules from database
 * values and passes each item's sensor modules to QuerySensorModuleConsumption. Each lookup result
 * is cached under a hash of the whole input sequence. Results are copies made with
 * with-expressions.
 */
using Shared.CE.DomainModel.ControlElectronics24V;
using Shared.CE.DomainServices.Interfaces.Database;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;

namespace Shared.CE.DomainServices.ControlElectronics24V;

public sealed class QueryControlElectronicsConsumption(IDBAdapterForControlElectronics dbAdapter, QuerySensorModuleConsumption querySmxConsumption)
{
    private readonly IDBAdapterForControlElectronics _dbAdapter = dbAdapter;
    private readonly QuerySensorModuleConsumption _querySmxConsumption = querySmxConsumption;
    private readonly TimeBasedObjectCache<int, Dictionary<string, double>> _tmConsumptionCache = new();
    private readonly TimeBasedObjectCache<int, Dictionary<int, double>> _cuConsumptionCache = new();


    public IEnumerable<ControlUnit24V> GetCUConsumptions(IEnumerable<ControlUnit24V> controlUnits, CancellationToken ct)
    {
        // The database is queried only when this sequence hash is not yet cached. This lookup runs
        // as soon as the method is called, while the returned projection stays lazy.
        var consumptions = _cuConsumptionCache.GetOrCreate(controlUnits.GetEnumerableHashCode(), () =>
        {
            ct.ThrowIfCancellationRequested();
            var internalIds = controlUnits.Select(x => x.InternalId).ToHashSet();
            var data = _dbAdapter.GetControlUnitDataById(internalIds);
            // DistinctBy keeps ToDictionary from throwing on repeated unit ids, and a missing
            // stored consumption becomes 0.0.
            return data.DistinctBy(x => x.ControlUnitId).ToDictionary(x => x.ControlUnitId, x => x.ElectronicsCurrentConsumption24V?.Value ?? 0.0);
        });
        // A unit whose id is absent from the data gets 0 from GetValueOrDefault. Sensor module
        // lookups run only when the result is enumerated.
        return controlUnits.Select(x => x with
        {
            OwnConsumption = consumptions.GetValueOrDefault(x.InternalId),
            Smes = [.. _querySmxConsumption.GetSmxConsumptions(x.Smes, ct)]
        });
    }

    public IEnumerable<TerminalModule24V> GetTMConsumptions(IEnumerable<TerminalModule24V> terminalModules, CancellationToken ct)
    {
        var consumptions = _tmConsumptionCache.GetOrCreate(terminalModules.GetEnumerableHashCode(), () =>
        {
            ct.ThrowIfCancellationRequested();
            // Hyphens are stripped here and again in the lookup below, so the query and the
            // dictionary lookup use the same form of order number.
            var orderNumbers = terminalModules.Select(x => x.OrderNumber.RemoveHyphens()).ToHashSet();
            var data = _dbAdapter.GetTerminalModulesByOrderNumber(orderNumbers);
            return data.DistinctBy(x => x.OrderNumber).ToDictionary(x => x.OrderNumber, x => x.ElectronicsCurrentConsumption24V?.Value ?? 0.0);
        });
        return terminalModules.Select(x => x with
        {
            OwnConsumption = consumptions.GetValueOrDefault(x.OrderNumber.RemoveHyphens()),
            Smes = [.. _querySmxConsumption.GetSmxConsumptions(x.Smes, ct)]
        });
    }
}
