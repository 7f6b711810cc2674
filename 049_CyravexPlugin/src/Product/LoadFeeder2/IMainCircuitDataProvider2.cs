/*
 * Supplies loads and infeeds for a group and is registered through
 * IMainCircuitEnvironment2.RegisterDataProvider.
 */
using System.Collections.Generic;

namespace Cyravex.Plugin.Product.LoadFeeder2;

[PublicAPI]
public interface IMainCircuitDataProvider2
{
    IEnumerable<IElectricalLoad2> GetElectricalLoads(IReadOnlyGroup group);
    IEnumerable<IInfeed> GetInfeeds(IReadOnlyGroup group);
}
