/*
 * Adapts a plugin device type to the 24 V DC calculator interface. The electrical data provider is
 * created from the device type and the plugin service container on first access and then cached.
 * If creation fails, the failure is logged, the property yields null, and the next access tries
 * again. Consumption queries wrap the network interface in a read-only accessor, ask the provider,
 * and convert the result to amperes as a double. NaN stands for no value, no provider or a
 * provider exception. Several capability queries answer with fixed values such as false or an
 * empty sequence.
 */
#nullable enable
using System;
using System.Collections.Generic;
using Cyravex.Base.Prism.SelectionTool.Plugin.SolutionGraph;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Logging;
using Cyravex.Plugin;
using Cyravex.Shared.Units;
using Cyravex.SelectionTool.Business.Calculation.Dc24Volt;

namespace Cyravex.Base.Prism.SelectionTool.Plugin;

internal class PluginDc24VoltCalculator : IDc24VoltCalculator
{
    private readonly PluginDeviceType _deviceType;
    private readonly IServiceContainer _services;
    /// <summary>
    /// Stays null while creation fails or returns null, so each read of Provider retries creation.
    /// </summary>
    private IElectricalDataProvider? _provider;

    public PluginDc24VoltCalculator(PluginDeviceType deviceType, IServiceContainer pluginServiceContainer)
    {
        // Captured once; IsCalculatorFor matches devices against this id.
        DeviceType = deviceType.GetId();
        _deviceType = deviceType;

        _services = pluginServiceContainer;
    }

    private IElectricalDataProvider? Provider
    {
        get
        {
            if (_provider == null)
            {
                try
                {
                    _provider = _deviceType.ElectricalDataProvider(_services);
                }
                catch (Exception e)
                {
                    GLog.Error(typeof(PluginDc24VoltCalculator), e, "Failed to get ElectricalDataProvider from DeviceType");
                }
            }

            return _provider;
        }
    }

    public bool AreCurrentsDefinedByUser => false;

    public string DeviceType { get; }

    public bool SupportsDetailedCalculation(Device device) => false;

    public bool CanHaveInfeed2L(ISolutionGraph? solutionGraph, Article article) => false;
    public bool CanHaveLoadCurrent2L(ISolutionGraph? solutionGraph, Article article) => false;

    /// <summary>
    /// An iterator with only yield break returns an empty sequence, never null; the two methods
    /// below behave the same.
    /// </summary>
    public IEnumerable<Article> GetArticlesWhichShouldHaveRedundantNetworkInterfaces(ISolutionGraph solutionGraph, Device device)
    {
        yield break;
    }

    public IEnumerable<Article> GetArticlesWithMandatorySeparateInfeed(ISolutionGraph solutionGraph, Device device)
    {
        yield break;
    }

    public IEnumerable<Article> GetArticlesWithOptionalSeparateInfeed(ISolutionGraph solutionGraph, Device device)
    {
        yield break;
    }

    /// <summary>
    /// The solutionGraph argument is not used; only the network interface reaches the provider.
    /// Because the result can be NaN, callers must test it with double.IsNaN, since NaN compares
    /// unequal to everything including itself.
    /// </summary>
    public double GetCurrentConsumption(ISolutionGraph? solutionGraph, NetworkInterface networkInterface)
    {
        // Built outside the try block, so a failure here propagates instead of yielding NaN; a new
        // accessor services instance is created on every call.
        var readOnlyNetworkInterface = new ReadOnlyNetworkInterfaceAccessor(PrismGraphAccessorServices.Create(), networkInterface);
        try
        {
            var value = Provider?.GetCurrentConsumption(readOnlyNetworkInterface);
            // A missing provider and a value flagged IsNull both map to NaN, so NaN does not tell
            // these cases apart.
            return value == null || value.IsNull
                ? double.NaN
                : value.AsUnit(Unit.Ampere).AsDouble();
        }
        catch (Exception e)
        {
            // Logs the provider's assembly-qualified type name, falling back to its plain type
            // name, or an empty string when there is no provider.
            GLog.Error(this, e, "Exeception in {provider} during GetCurrentConsumption()", Provider?.GetType().AssemblyQualifiedName ?? Provider?.GetType().ToString() ?? "");
            return double.NaN;
        }
    }

    public double GetCurrentConsumption1L(ISolutionGraph? solutionGraph, NetworkInterface networkInterface) => throw new NotImplementedException();

    public double GetCurrentConsumption2L(ISolutionGraph? solutionGraph, NetworkInterface networkInterface) => throw new NotImplementedException();

    public double GetCurrentConsumption(ISolutionGraph? solutionGraph, Article articleInSegment) => throw new NotImplementedException();

    public double GetCurrentConsumption1L(Article article) => throw new NotImplementedException();

    public double GetCurrentConsumptionOwn(Article article) => throw new NotImplementedException();

    /// <summary>
    /// Same flow as GetCurrentConsumption, but asks the provider for the maximum consumption; again
    /// the graph is ignored and NaN means no value.
    /// </summary>
    public double GetCurrentConsumptionMax(ISolutionGraph? solutionGraph, NetworkInterface networkInterface)
    {
        var readOnlyNetworkInterface = new ReadOnlyNetworkInterfaceAccessor(PrismGraphAccessorServices.Create(), networkInterface);
        try
        {
            var value = Provider?.GetCurrentConsumptionMax(readOnlyNetworkInterface);
            return value == null || value.IsNull
                ? double.NaN
                : value.AsUnit(Unit.Ampere).AsDouble();
        }
        catch (Exception e)
        {
            GLog.Error(this, e, "Exeception in {provider} during GetCurrentCnsumptionMax()", Provider?.GetType().AssemblyQualifiedName ?? Provider?.GetType().ToString() ?? "");
            return double.NaN;
        }
    }

    public double GetCurrentConsumptionMax1L(Article article, ISolutionGraph? solutionGraph) => throw new NotImplementedException();

    public double GetCurrentConsumptionMax2L(Article article, ISolutionGraph? solutionGraph) => throw new NotImplementedException();

    public double GetCurrentConsumptionOwnMax(Article article) => throw new NotImplementedException();

    public double GetLoadCurrent1L(ISolutionGraph graph, Article article) => throw new NotImplementedException();

    public double GetLoadCurrent2L(ISolutionGraph graph, Article article) => throw new NotImplementedException();

    public double GetLoadCurrent(ISolutionGraph graph, Article article) => throw new NotImplementedException();

    public bool HasOtherSupplyVoltage(Article article) => false;

    /// <summary>
    /// A device matches only if a provider could be created and its DeviceTypeId equals this type's
    /// id, so when provider creation fails this calculator claims no devices.
    /// </summary>
    public bool IsCalculatorFor(Device device)
    {
        if (Provider == null) return false;
        return device.DeviceTypeId == DeviceType;
    }

    public bool IsDataValid(Device device) => true;

    public bool IsSuppliedBy1L(ISolutionGraph solutionGraph, Article article) => throw new NotImplementedException();

    public bool IsSuppliedBy2L(ISolutionGraph solutionGraph, Article article) => throw new NotImplementedException();

    public bool IsSupplyFor1L(ISolutionGraph solutionGraph, Article article) => throw new NotImplementedException();

    public bool IsSupplyFor2L(ISolutionGraph solutionGraph, Article article) => throw new NotImplementedException();

    public bool NeedsNetworkInterface1L(ISolutionGraph solutionGraph, Article article) => false;

    public void SetLoadCurrent1L(Article article, double value) => throw new NotImplementedException();

    public void SetLoadCurrent2L(Article article, double value) => throw new NotImplementedException();

    public void SetLoadCurrent(Article article, double value) => throw new NotImplementedException();
}
