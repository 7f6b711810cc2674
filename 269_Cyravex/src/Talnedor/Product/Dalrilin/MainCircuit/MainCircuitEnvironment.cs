/*
 * Serves main-circuit data for a solution graph. Default settings are read from solution
 * properties that hold JSON string maps, and electrical loads and infeeds are gathered from data
 * providers registered at run time. Each defaults getter builds a fresh object through
 * ReadDataFromGraph. GetElectricalLoads and GetInfeeds lazily chain the registered providers, and
 * a provider that throws becomes a log entry and an empty contribution. Feeder creation and lookup
 * return null or empty sequences, and the feeder update overloads funnel into InternalFeeder
 * methods that do nothing.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.Plugin.Product.ElectricalSettings;
using Cyravex.Base.Prism.SelectionTool.Plugin.Product.LoadFeeder;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Logging;
using Cyravex.Plugin;
using Cyravex.Plugin.Product.ElectricalSettings;
using Cyravex.Plugin.Product.LoadFeeder;
using Cyravex.Plugin.Product.LoadFeeder2;

namespace Cyravex.Talnedor.Product.Dalrilin.MainCircuit;


public class MainCircuitEnvironment : IInternalMainCircuitEnvironment, IMainCircuitEnvironment2, IMainCircuitEnvironment3
{
    // BE1-2027 Unify data loading for electrical data in DalrilinHelper
    // For technical reasons we use a seperate list here, because the old 
    // implementation of IMainCircuitDataProvider2 has to be used too.
    private readonly List<IMainCircuitDataProvider2> _electricalLoadProviders2 = [];
    /// <summary>
    /// Feeds both the version-3 load query and GetInfeeds; providers registered through the
    /// version-2 overload go only into the other list.
    /// </summary>
    private readonly List<Cyravex.Plugin.Product.ElectricalSettings.IMainCircuitDataProvider3> _electricalLoadProviders3 = [];

    /// <summary>
    /// Graph is the only state set here; both provider lists start empty and are filled through
    /// RegisterDataProvider.
    /// </summary>
    public MainCircuitEnvironment(ISolutionGraph graph)
    {
        Graph = graph;
    }

    public IEnumerable<ExtensibleGroup> GetAllIecFeeders()
    {
        return [];
    }

    /// <summary>
    /// Wraps one provider call so that a failing provider is logged and yields no loads, instead of
    /// stopping the SelectMany over the other providers. The try covers the GetElectricalLoads call
    /// itself, not a later enumeration of the sequence it returns.
    /// </summary>
    private IEnumerable<IElectricalLoad2> ElectricalLoads2(IReadOnlyGroup group, IMainCircuitDataProvider2 provider)
    {
        try
        {
            return provider.GetElectricalLoads(group);
        }
        catch (Exception ex)
        {
            // The assembly-qualified type name identifies which provider failed in the log entry.
            string providerInfoDescription = provider.GetType().AssemblyQualifiedName;
            GLog.Error($"Exception during GetElectricalLoads for {providerInfoDescription}: {ex}", this);
        }

        return [];
    }
    /// <summary>
    /// Same guard as ElectricalLoads2, for version-3 providers.
    /// </summary>
    private IEnumerable<IElectricalLoad3> ElectricalLoads3(IReadOnlyGroup group, IMainCircuitDataProvider3 provider)
    {
        try
        {
            return provider.GetElectricalLoads(group);
        }
        catch (Exception ex)
        {
            string providerInfoDescription = provider.GetType().AssemblyQualifiedName;
            GLog.Error($"Exception during GetElectricalLoads for {providerInfoDescription}: {ex}", this);
        }

        return [];
    }

    IEnumerable<IFeeder3> IMainCircuitEnvironment3.GetFeeders(IReadOnlyGraph graph)
    {
        return [];
    }

    /// <summary>
    /// Same guard, applied to GetInfeeds of a version-3 provider.
    /// </summary>
    private IEnumerable<IInfeed> Infeeds(IReadOnlyGroup group, IMainCircuitDataProvider3 provider)
    {
        try
        {
            return  provider.GetInfeeds(group);
        }
        catch (Exception ex)
        {
            string providerInfoDescription = provider.GetType().AssemblyQualifiedName;
            GLog.Error($"Exception during GetInfeeds for {providerInfoDescription}: {ex}", this);
        }

        return [];
    }

    /// <summary>
    /// Returns null for a missing, empty or non-numeric value, so each fuse rating stays
    /// independent; parsing uses the invariant culture, so a point is the decimal separator on
    /// every locale.
    /// </summary>
    private static double? ParseProtectionFuseProperty(string fuseProperty)
    {
        // Float allows a sign, an exponent and surrounding whitespace, and AllowThousands allows
        // commas. So "1,250.5" gives 1250.5, "1e2" gives 100, and "16 A" gives null.
        if (double.TryParse(fuseProperty, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out double value))
        {
            return value;
        }

        return null;
    }

    /// <summary>
    /// Looks up a solution property by name and deserializes its text as JSON into T. A missing
    /// solution, a missing property or empty text yields a new empty T, while text that is not
    /// valid JSON for T throws from the deserializer.
    /// </summary>
    private T ReadDataFromGraph<T>(string settingName)
        where T : class, new()
    {
        string propertyValue = Graph.GetSolution()?.GetProperty(settingName)?.ToString();
        if (string.IsNullOrEmpty(propertyValue))
        {
            return new T();
        }

        return System.Text.Json.JsonSerializer.Deserialize<T>(propertyValue);
    }

    public ISolutionGraph Graph {get;}

    public void SetPending(InternalFeeder feeder, Guid calculationId)
    {
        // Not used by DalrilinHelper
    }

    public void UpdateCables(InternalFeeder feeder, IEnumerable<string> mlfbs)
    {
        // Not used by DalrilinHelper
    }
    
    public void UpdateResult(InternalFeeder feeder, Guid calculationId, CalculationResult result)
    {
        // Not used by DalrilinHelper
    }

    /// <summary>
    /// Built fresh on every read, so changes made to the returned object are not seen by the next
    /// read.
    /// </summary>
    public IIecInfeedDefaults InfeedDefaults 
    {
        get 
        {
            var data = new IecInfeedDefaults();
            // The stored JSON must be an object of string values, such as {"Key":"Value"}; under
            // the default serializer options a bare number value does not bind to string and
            // throws.
            var dict = ReadDataFromGraph<Dictionary<string, string>>(DefaultInfeedPropertyName);
            data.FromDictionary(dict);
            return data;
        }
    }
    /// <summary>
    /// Same read-and-fill pattern as InfeedDefaults; each defaults property below differs only in
    /// the concrete type it builds and the property name it reads.
    /// </summary>
    public IIecLoadDefaults LoadDefaults
    {
        get 
        {
            var data = new IecLoadDefaults();
            var dict = ReadDataFromGraph<Dictionary<string, string>>(DefaultLoadPropertyName);
            data.FromDictionary(dict);
            return data;
        }
    }
    public IIecLoadFeederDefaults LoadFeederDefaults 
    {
        get 
        {
            var data = new IecLoadFeederDefaults();
            var dict = ReadDataFromGraph<Dictionary<string, string>>(DefaultFeederPropertyName);
            data.FromDictionary(dict);
            return data;
        }
    }

    public IFeederDefaultsIec FeederDefaultsIec
    {
        get 
        {
            var data = new FeederDefaultsIec();
            var dict = ReadDataFromGraph<Dictionary<string, string>>(FeederDefaultsIecPropertyName);
            data.FromDictionary(dict);
            return data;
        }
    }

    public IFeederDefaultsUl FeederDefaultsUl
    {
        get 
        {
            var data = new FeederDefaultsUl();
            var dict = ReadDataFromGraph<Dictionary<string, string>>(FeederDefaultsUlPropertyName);
            data.FromDictionary(dict);
            return data;
        }
    }

    public IInfeedDefaultsIec InfeedDefaultsIec
    {
        get 
        {
            var data = new InfeedDefaultsIec();
            var dict = ReadDataFromGraph<Dictionary<string, string>>(InfeedDefaultsIecPropertyName);
            data.FromDictionary(dict);
            return data;
        }
    }

    public IInfeedDefaultsUl InfeedDefaultsUl
    {
        get 
        {
            var data = new InfeedDefaultsUl();
            var dict = ReadDataFromGraph<Dictionary<string, string>>(InfeedDefaultsUlPropertyName);
            data.FromDictionary(dict);
            return data;
        }
    }

    public ILoadDefaultsIec LoadDefaultsIec
    {
        get 
        {
            var data = new LoadDefaultsIec();
            var dict = ReadDataFromGraph<Dictionary<string, string>>(LoadDefaultsIecPropertyName);
            data.FromDictionary(dict);
            return data;
        }
    }

    public ILoadDefaultsUl LoadDefaultsUl
    {
        get 
        {
            var data = new LoadDefaultsUl();
            var dict = ReadDataFromGraph<Dictionary<string, string>>(LoadDefaultsUlPropertyName);
            data.FromDictionary(dict);
            return data;
        }
    }


    /// <summary>
    /// No feeder is created; callers receive null from both CreateFeeder versions.
    /// </summary>
    IFeeder2 IMainCircuitEnvironment2.CreateFeeder(IReadOnlyGroup parent, string name)
    {
        return null;
    }
    IFeeder3 IMainCircuitEnvironment3.CreateFeeder(IReadOnlyGroup parent, string name)
    {
        return null;
    }

    /// <summary>
    /// Concatenates loads from each version-2 provider in registration order. The sequence is lazy,
    /// so providers are called each time it is enumerated, and any provider registered before
    /// enumeration is included.
    /// </summary>
    IEnumerable<IElectricalLoad2> IMainCircuitEnvironment2.GetElectricalLoads(IReadOnlyGroup group)
    {
        return _electricalLoadProviders2.SelectMany(p => ElectricalLoads2(group, p));
    }

    IEnumerable<IElectricalLoad3> IMainCircuitEnvironment3.GetElectricalLoads(IReadOnlyGroup group)
    {
        return _electricalLoadProviders3.SelectMany(p => ElectricalLoads3(group, p));
    }

    /// <summary>
    /// Keeps devices whose FeederRole property equals role.ToString(), which is the enum member's
    /// name; the filtering happens on enumeration.
    /// </summary>
    public IEnumerable<IReadOnlyDevice> GetFeederDevices(IReadOnlyGroup group, FeederRole role)
    {
        return group.GetDevices().Where(d => d.GetProperty("FeederRole") == role.ToString());
    }

    /// <summary>
    /// Each fuse property is parsed on its own. A group with ProtectionGg "63" and no other fuse
    /// properties yields am null, bs88 null and gg 63.
    /// </summary>
    public IFeederProtectionFuses GetFeederProtectionFuses(IReadOnlyGroup group)
    {
        string ggValue = group.GetProperty("ProtectionGg");
        string amValue = group.GetProperty("ProtectionAm");
        string bs88Value = group.GetProperty("ProtectionBs88");

        double? amFuse = ParseProtectionFuseProperty(amValue);
        double? bs88Fuse = ParseProtectionFuseProperty(bs88Value);
        double? ggFuse = ParseProtectionFuseProperty(ggValue);

	    // The constructor takes the values in am, bs88, gg order, which differs from the order the
	    // properties are read above.
	    return new FeederProtectionFuses(amFuse, bs88Fuse, ggFuse);
    }

    /// <summary>
    /// Feeder lookups of both versions return empty sequences, with or without a group.
    /// </summary>
    IEnumerable<IFeeder2> IMainCircuitEnvironment2.GetFeeders()
    {
        return [];
    }
    IEnumerable<IFeeder3> IMainCircuitEnvironment3.GetFeeders()
    {
        return [];
    }
    IEnumerable<IFeeder2> IMainCircuitEnvironment2.GetFeeders(IReadOnlyGroup loadFeederGroup)
    {
        return [];
    }
    IEnumerable<IFeeder3> IMainCircuitEnvironment3.GetFeeders(IReadOnlyGroup loadFeederGroup)
    {
        return [];
    }

    /// <summary>
    /// Only version-3 providers supply infeeds, and each one is guarded by Infeeds.
    /// </summary>
    public IEnumerable<IInfeed> GetInfeeds(IReadOnlyGroup group)
    {
        return _electricalLoadProviders3.SelectMany(p => Infeeds(group, p));
    }

    /// <summary>
    /// Listeners are not stored, so they are never notified.
    /// </summary>
    public void Register(FeederDeviceCreationListener listener)
    {
    }
    public void Register(IFeederDeviceCreationListener3 listener)
    {
    }

    /// <summary>
    /// Null providers are ignored. Duplicates are not checked, so registering the same provider
    /// twice returns its loads twice.
    /// </summary>
    public void RegisterDataProvider(IMainCircuitDataProvider2 provider)
    {
        if (provider != null)
        {
            _electricalLoadProviders2.Add(provider);
        }
    }
    public void RegisterDataProvider(IMainCircuitDataProvider3 provider)
    {
        if (provider != null)
        {
            _electricalLoadProviders3.Add(provider);
        }
    }

    public void RegisterFeederModule(PluginGroupModule module)
    {
    }

    /// <summary>
    /// Any feeder that is not an InternalFeeder becomes null here; the target overload does nothing
    /// either way.
    /// </summary>
    public void SetPending(IFeeder2 feeder, Guid calculationId)
    {
        SetPending(feeder as InternalFeeder, calculationId);
    }
    public void SetPending(IFeeder3 feeder, Guid calculationId)
    {
        SetPending(feeder as InternalFeeder, calculationId);
    }

    public void Unregister(FeederDeviceCreationListener listener)
    {
    }

    public void UpdateCables(IFeeder2 feeder, IEnumerable<string> mlfbs)
    {
        UpdateCables(feeder as InternalFeeder, mlfbs);
    }
    public void UpdateCables(IFeeder3 feeder, IEnumerable<string> mlfbs)
    {
        UpdateCables(feeder as InternalFeeder, mlfbs);
    }

    public void UpdateResult(IFeeder2 feeder, Guid calculationId, CalculationResult result)
    {
        UpdateResult(feeder as InternalFeeder, calculationId, result);
    }
    public void UpdateResult(IFeeder3 feeder, Guid calculationId, CalculationResult result)
    {
        UpdateResult(feeder as InternalFeeder, calculationId, result);
    }

    /// <summary>
    /// Solution property names read by ReadDataFromGraph. The first three back the older defaults
    /// interfaces and are private; the rest are public.
    /// </summary>
    string DefaultFeederPropertyName => "MainCircuit.LoadFeederDefaults";
    string DefaultInfeedPropertyName => "MainCircuit.InfeedDefaults";
    string DefaultLoadPropertyName => "MainCircuit.ElectricalLoadDefaults";

    public string FeederDefaultsIecPropertyName => "MainCircuit.FeederDefaultsIec";
    public string FeederDefaultsUlPropertyName => "MainCircuit.FeederDefaultsUl";
    public string InfeedDefaultsIecPropertyName => "MainCircuit.InfeedDefaultsIec";
    public string InfeedDefaultsUlPropertyName => "MainCircuit.InfeedDefaultsUl";
    public string LoadDefaultsIecPropertyName => "MainCircuit.LoadDefaultsIec";
    public string LoadDefaultsUlPropertyName => "MainCircuit.LoadDefaultsUl";
}
