/*
 * Main-circuit services split by standard: separate IEC and UL defaults for feeders, infeeds and
 * loads, plus feeder creation and lookup, and per-group queries for loads, infeeds, devices by
 * FeederRole and protection fuses. Creation listeners, data providers and feeder modules are
 * registered here. Calculation state is reported per feeder through SetPending and UpdateResult,
 * which both take a calculation Guid, and UpdateResult also takes the CalculationResult.
 */
using System.Collections.Generic;
using Cyravex.Plugin.Product.LoadFeeder;
using Cyravex.Plugin.Product.LoadFeeder2;

namespace Cyravex.Plugin.Product.ElectricalSettings;

[PublicAPI]
public interface IMainCircuitEnvironment3
{
    IFeederDefaultsIec FeederDefaultsIec { get; }
    IFeederDefaultsUl FeederDefaultsUl { get; }
    IInfeedDefaultsIec InfeedDefaultsIec { get; }
    IInfeedDefaultsUl InfeedDefaultsUl { get; }
    ILoadDefaultsIec LoadDefaultsIec { get; }
    ILoadDefaultsUl LoadDefaultsUl { get; }
    IFeeder3 CreateFeeder(IReadOnlyGroup parent, string name);
    IEnumerable<IElectricalLoad3> GetElectricalLoads(IReadOnlyGroup group);
    IEnumerable<IReadOnlyDevice> GetFeederDevices(IReadOnlyGroup group, FeederRole role);
    IFeederProtectionFuses GetFeederProtectionFuses(IReadOnlyGroup group);
    IEnumerable<IFeeder3> GetFeeders();
    /// <summary>
    /// The three GetFeeders overloads differ only in scope: no argument, an IReadOnlyGraph, or an
    /// IReadOnlyGroup.
    /// </summary>
    IEnumerable<IFeeder3> GetFeeders(IReadOnlyGraph graph);
    IEnumerable<IFeeder3> GetFeeders(IReadOnlyGroup loadFeederGroup);
    IEnumerable<IInfeed> GetInfeeds(IReadOnlyGroup group);
    void Register(IFeederDeviceCreationListener3 listener);
    void RegisterDataProvider(IMainCircuitDataProvider3 provider);
    void RegisterFeederModule(PluginGroupModule module);
    void SetPending(IFeeder3 feeder, System.Guid calculationId);
    void UpdateCables(IFeeder3 feeder, IEnumerable<string> mlfbs);
    void UpdateResult(IFeeder3 feeder, System.Guid calculationId, CalculationResult result);
}
