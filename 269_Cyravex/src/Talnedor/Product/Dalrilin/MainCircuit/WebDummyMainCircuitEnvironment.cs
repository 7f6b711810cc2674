/*
 * Satisfies the same main-circuit interfaces as MainCircuitEnvironment but holds no data. No
 * property is ever assigned, so every defaults object, every property name and Graph read as null.
 * Queries return empty sequences or null, and registration and update calls discard their
 * arguments.
 */
using System;
using System.Collections.Generic;
using Cyravex.Base.Prism.SelectionTool.Plugin.Product.LoadFeeder;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Plugin;
using Cyravex.Plugin.Product.ElectricalSettings;
using Cyravex.Plugin.Product.LoadFeeder;
using Cyravex.Plugin.Product.LoadFeeder2;

namespace Cyravex.Talnedor.Product.Dalrilin.MainCircuit;

public class WebDummyMainCircuitEnvironment :
    IInternalMainCircuitEnvironment, IMainCircuitEnvironment2, IMainCircuitEnvironment3
{
    /// <summary>
    /// Get-only with no initializer or constructor, so it stays null. Callers expecting a populated
    /// defaults object, as MainCircuitEnvironment returns, get null here.
    /// </summary>
    public IIecInfeedDefaults InfeedDefaults { get; }

    public IIecLoadDefaults LoadDefaults { get; }

    public IIecLoadFeederDefaults LoadFeederDefaults { get; }
    public IFeederDefaultsIec FeederDefaultsIec { get; }
    public IFeederDefaultsUl FeederDefaultsUl { get; }
    public IInfeedDefaultsIec InfeedDefaultsIec { get; }
    public IInfeedDefaultsUl InfeedDefaultsUl { get; }
    public ILoadDefaultsIec LoadDefaultsIec { get; }
    public ILoadDefaultsUl LoadDefaultsUl { get; }

    IFeeder2 IMainCircuitEnvironment2.CreateFeeder(IReadOnlyGroup parent, string name)
    {
        return null;
    }
    IFeeder3 IMainCircuitEnvironment3.CreateFeeder(IReadOnlyGroup parent, string name)
    {
        return null;
    }

    /// <summary>
    /// An iterator whose only statement is yield break returns an empty sequence that never
    /// produces items.
    /// </summary>
    IEnumerable<IElectricalLoad2> IMainCircuitEnvironment2.GetElectricalLoads(IReadOnlyGroup group)
    {
        yield break;
    }

    IEnumerable<IElectricalLoad3> IMainCircuitEnvironment3.GetElectricalLoads(IReadOnlyGroup group)
    {
        yield break;
    }

    public IEnumerable<IReadOnlyDevice> GetFeederDevices(IReadOnlyGroup group, FeederRole role)
    {
        yield break;
    }

    /// <summary>
    /// Returns null rather than a fuses object with null ratings.
    /// </summary>
    public IFeederProtectionFuses GetFeederProtectionFuses(IReadOnlyGroup group)
    {
        return null;
    }

    IEnumerable<IFeeder2> IMainCircuitEnvironment2.GetFeeders()
    {
        yield break;
    }
    IEnumerable<IFeeder3> IMainCircuitEnvironment3.GetFeeders()
    {
        yield break;
    }
    IEnumerable<IFeeder2> IMainCircuitEnvironment2.GetFeeders(IReadOnlyGroup loadFeederGroup)
    {
        yield break;
    }
    IEnumerable<IFeeder3> IMainCircuitEnvironment3.GetFeeders(IReadOnlyGroup loadFeederGroup)
    {
        yield break;
    }
    /// <summary>
    /// Unlike the other GetFeeders members here, this one returns null instead of an empty
    /// sequence, so callers must check for null.
    /// </summary>
    IEnumerable<IFeeder3> IMainCircuitEnvironment3.GetFeeders(IReadOnlyGraph graph)
    {
        return null;
    }

    public IEnumerable<IInfeed> GetInfeeds(IReadOnlyGroup group)
    {
        yield break;
    }

    public void Register(FeederDeviceCreationListener listener)
    {
    }

    public void Register(IFeederDeviceCreationListener3 listener)
    {
    }

    /// <summary>
    /// The provider is discarded, so the load and infeed queries stay empty whatever is registered.
    /// </summary>
    public void RegisterDataProvider(IMainCircuitDataProvider2 provider)
    {
    }
    public void RegisterDataProvider(IMainCircuitDataProvider3 provider)
    {
    }

    public void RegisterFeederModule(PluginGroupModule module)
    {
    }

    /// <summary>
    /// Pending and update calls have no effect and keep no state.
    /// </summary>
    public void SetPending(IFeeder2 feeder, Guid calculationId)
    {
    }

    public void SetPending(IFeeder3 feeder, Guid calculationId)
    {
    }

    public void Unregister(FeederDeviceCreationListener listener)
    {
    }

    public void UpdateCables(IFeeder2 feeder, IEnumerable<string> mlfbs)
    {
    }

    public void UpdateCables(IFeeder3 feeder, IEnumerable<string> mlfbs)
    {
    }

    public void UpdateResult(IFeeder2 feeder, Guid calculationId, CalculationResult result)
    {
    }

    public void UpdateResult(IFeeder3 feeder, Guid calculationId, CalculationResult result)
    {
    }

    /// <summary>
    /// Never assigned, so each property-name getter and Graph return null.
    /// </summary>
    public string FeederDefaultsIecPropertyName {get;}
    public string FeederDefaultsUlPropertyName {get;}
    public ISolutionGraph Graph {get;}
    public string InfeedDefaultsIecPropertyName {get;}
    public string InfeedDefaultsUlPropertyName {get;}
    public string LoadDefaultsIecPropertyName {get;}
    public string LoadDefaultsUlPropertyName {get;}

    /// <summary>
    /// Empty, matching MainCircuitEnvironment, which also returns no IEC feeders.
    /// </summary>
    public IEnumerable<ExtensibleGroup> GetAllIecFeeders()
    {
        yield break;
    }
}
