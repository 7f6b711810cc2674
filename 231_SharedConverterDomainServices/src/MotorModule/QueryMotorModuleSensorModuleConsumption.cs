using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Shared.Common.DomainModel;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainServices.Interfaces.MotorModule;

namespace Shared.Converter.DomainServices.MotorModule;

/// <summary>
/// Responsible for giving all 24V consumers of a MotorModule
///
/// Converter components that draw 24V
/// 
/// 24V Converter
/// -------------
/// SME: 0 ... 2
///
/// Brakes:
/// -------
/// Motor Brake: 1
///
/// sensors and others:
/// ------------------
/// Temperature sensor: 1
/// Encoder sensor cardboards: 1
/// Sensor Modules cardboards: too many, pretty strong variation 
/// </summary>
public class QueryMotorModuleSensorModuleConsumption
{
    private readonly ICable24VConsumptionProviderForMomo _cable24VConsumptionProvider;
    private readonly TimeBasedObjectCache<int, Dictionary<string, double>> _smeConsumptionCache;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="cable24VConsumptionProvider">Offers data about the 24V consumption of components connected to a Motor Module.</param>
    public QueryMotorModuleSensorModuleConsumption(ICable24VConsumptionProviderForMomo cable24VConsumptionProvider)
    {
        _cable24VConsumptionProvider = cable24VConsumptionProvider;
        _smeConsumptionCache = new TimeBasedObjectCache<int, Dictionary<string, double>>();
    }

    /// <summary>
    /// Returns <see cref="Converter24VConsumer"/> objects from input with uses <see cref="Converter24VConsumer.OrderNumber"/> to query from its database and build <see cref="Converter24VConsumer.OwnConsumption"/> accordingly.
    /// </summary>
    /// <param name="smes"></param>
    /// <param name="ct"></param>
    /// <returns></returns>
    public IEnumerable<Converter24VConsumer> GetSmeConsumptions(IEnumerable<Converter24VConsumer> smes,
                                                                CancellationToken ct)
    {
        // The cache key is the content hash of the input sequence, so equal inputs reuse one
        // database result set until the time-based entry expires; cancellation is only checked
        // when the entry has to be built.
        var consumptions = _smeConsumptionCache.GetOrCreate(smes.GetEnumerableHashCode(),
                                                            () =>
                                                            {
                                                                ct.ThrowIfCancellationRequested();

                                                                // Converter uses Sensor Module Extended (SME) for 24V. One needs to query each one.
                                                                return smes.Where(x => !string.IsNullOrEmpty(x.OrderNumber))
                                                                           .Select(x => x.OrderNumber)
                                                                           .ToHashSet()
                                                                           .Select(orderNumber => (orderNumber, _cable24VConsumptionProvider.GetSensorModuleConsumptionMomo(orderNumber)))
                                                                           .ToDictionary(x => x.orderNumber, x => x.Item2);
                                                            });

        foreach (var sme in smes)
        {
            // An input whose order number is missing from the cache gets the default consumption,
            // 0, instead of failing.
            var consumption = sme.OrderNumber != null && consumptions.TryGetValue(sme.OrderNumber, out var value) ? value : 0;
            // Each record is copied with its consumption set; the input records are left
            // unchanged. The sequence is lazy, so nothing runs until it is enumerated.
            yield return sme with {OwnConsumption = consumption};
        }
    }
}
