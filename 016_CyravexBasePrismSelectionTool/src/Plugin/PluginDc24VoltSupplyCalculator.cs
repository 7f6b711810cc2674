/*
 * Adapts a plugin device type to the 24 V DC supply calculator interface. Like the consumer
 * calculator, it creates the electrical data provider from the device type and service container
 * on first access. It caches the provider once non-null and logs creation failures. Supplied
 * current is read through a read-only network interface accessor. An interface counts as supplying
 * power when that current exceeds zero amperes, and the concurrency factor and load current
 * reserve are fixed.
 */
using System;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.Plugin.SolutionGraph;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Logging;
using Cyravex.Plugin;
using Cyravex.Shared.Units;
using Cyravex.SelectionTool.Business.Calculation.Dc24Volt;
using Cyravex.SelectionTool.Business.Calculation.Dc24Volt.Supply;

namespace Cyravex.Base.Prism.SelectionTool.Plugin;

internal class PluginDc24VoltSupplyCalculator : IDc24VoltSupplyCalculator
{
    /// <summary>
    /// Zero-ampere value that serves both as the threshold for supplying interfaces and as the
    /// fixed reserve.
    /// </summary>
    private static readonly ValueWithUnit NoCurrent = 0.As(Unit.Ampere);
    private readonly PluginDeviceType _deviceType;
    private readonly IServiceContainer _services;
    /// <summary>
    /// Null until creation succeeds, so every read of Provider retries after a failure.
    /// </summary>
    private IElectricalDataProvider? _provider;

    public PluginDc24VoltSupplyCalculator(PluginDeviceType deviceType, IServiceContainer services)
    {
        _deviceType = deviceType;

        _services = services;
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

    public string DeviceTypeId => _deviceType.DeviceTypeId;

    public int NumberOfNetworkInterfacesNeededForArticle(Article article, string interfaceType,
        ISolutionGraph? solutionGraph = null)
    {
        throw new NotImplementedException();
    }

    public bool SupportsDc24Volt(Article article)
    {
        throw new NotImplementedException();
    }

    public bool MayOnlyProvideOneConsumerPerSupplyInterface(ISolutionGraph? solutionGraph, Article article)
    {
        throw new NotImplementedException();
    }

    public bool IsPowerSupplyingInterface(ISolutionGraph? solutionGraph, NetworkInterface networkInterface)
    {
        // Example: a supplied current of 2 A gives true and 0 A gives false.
        return GetOutputCurrent(solutionGraph, networkInterface) > NoCurrent;
    }

    public ValueWithUnit GetOutputCurrent(ISolutionGraph graph, NetworkInterface networkInterface)
    {
        var readOnlyNetworkInterface = new ReadOnlyNetworkInterfaceAccessor(PrismGraphAccessorServices.Create(), networkInterface);
        // Without a provider the result is a null value in amperes, which is distinct from a zero
        // current; the graph argument is not used.
        return Provider != null
            ? Provider.GetSuppliedCurrent(readOnlyNetworkInterface)
            : ValueWithUnit.CreateNull(Unit.Ampere);
    }

    /// <summary>
    /// Fixed at 100 for every power supply.
    /// </summary>
    public int GetPersistentConcurrencyFactor(Device powerSupply)
    {
        return 100;
    }

    /// <summary>
    /// The reserve is always zero amperes.
    /// </summary>
    public ValueWithUnit GetPersistentLoadCurrentReserve(Device powerSupply)
    {
        return NoCurrent;
    }
}
