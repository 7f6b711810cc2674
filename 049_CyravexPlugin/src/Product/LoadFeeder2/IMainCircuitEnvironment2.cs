/*
 * Main-circuit services with IEC defaults for infeeds, loads and feeders, feeder creation and
 * lookup, and per-group queries for loads, infeeds, devices by FeederRole and protection fuses.
 * Calculation state is reported through SetPending and UpdateResult, which both take the feeder
 * and a calculation Guid. Creation listeners have both Register and Unregister.
 */
using System.Collections.Generic;
using Cyravex.Plugin.Product.LoadFeeder;
using Cyravex.Shared.Units;


namespace Cyravex.Plugin.Product.LoadFeeder2;

[PublicAPI]
public interface IMainCircuitEnvironment2
{
    IIecInfeedDefaults InfeedDefaults { get; }
    IIecLoadDefaults LoadDefaults { get; }
    IIecLoadFeederDefaults LoadFeederDefaults { get; }
    IFeeder2 CreateFeeder(IReadOnlyGroup parent, string name);
    IEnumerable<IElectricalLoad2> GetElectricalLoads(IReadOnlyGroup group);
    IEnumerable<IReadOnlyDevice> GetFeederDevices(IReadOnlyGroup group, FeederRole role);
    IFeederProtectionFuses GetFeederProtectionFuses(IReadOnlyGroup group);
    IEnumerable<IFeeder2> GetFeeders();
    IEnumerable<IFeeder2> GetFeeders(IReadOnlyGroup loadFeederGroup);
    IEnumerable<IInfeed> GetInfeeds(IReadOnlyGroup group);
    void Register(FeederDeviceCreationListener listener);
    /// <summary>
    /// The provider's two methods have the same signatures as this interface's GetElectricalLoads
    /// and GetInfeeds.
    /// </summary>
    void RegisterDataProvider(IMainCircuitDataProvider2 provider);
    void RegisterFeederModule(PluginGroupModule module);
    void SetPending(IFeeder2 feeder, System.Guid calculationId);
    void Unregister(FeederDeviceCreationListener listener);
    void UpdateCables(IFeeder2 feeder, IEnumerable<string> mlfbs);
    void UpdateResult(IFeeder2 feeder, System.Guid calculationId, CalculationResult result);
}
