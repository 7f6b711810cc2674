using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Plugin;
using Cyravex.Shared.Units;
using Cyravex.SelectionTool.Business.Calculation.Dc24Volt.Supply;

namespace Cyravex.Base.Prism.SelectionTool.Plugin;

/// <summary>
/// A calculator from the web plugin that reads calculation data from a plugin.
/// </summary>
internal class WebPluginDc24VoltSupplyCalculator : IDc24VoltSupplyCalculator
{
  /// <summary>
  /// Shared zero reference used both as the threshold for supplying interfaces and as the fixed
  /// reserve.
  /// </summary>
  private static readonly ValueWithUnit NoCurrent = 0.As( Unit.Ampere );

  /// <summary>
  /// Initializes a new instance of the <see cref="WebPluginDc24VoltSupplyCalculator"/> class.
  /// </summary>
  /// <param name="dataProvider">The data provider.</param>
  /// <param name="deviceTypeId">The device type identifier.</param>
  public WebPluginDc24VoltSupplyCalculator( IElectricalDataProvider dataProvider, string deviceTypeId )
  {
    _dataProvider = dataProvider;
    DeviceTypeId = deviceTypeId;
  }

  /// <summary>
  /// Gets the device type this supply calculator was created for.
  /// </summary>
  /// <value>This is a standard device type of the Siemens TIA Selection Tool.</value>
  public string DeviceTypeId { get; }

  /// <summary>
  /// Determines whether the specified <see cref="NetworkInterface" /> has an output current.
  /// </summary>
  /// <param name="solutionGraph">The solution graph.</param>
  /// <param name="networkInterface">The network interface.</param>
  /// <returns>Returns true if there is a power supplying interface, otherwise false.</returns>
  public bool IsPowerSupplyingInterface( ISolutionGraph solutionGraph, NetworkInterface networkInterface )
  {
    // Strictly greater than zero; a zero output current does not count as supplying. How a
    // null-valued current compares depends on ValueWithUnit.
    return GetOutputCurrent( solutionGraph, networkInterface ) > NoCurrent;
  }

  /// <summary>
  /// Gets the output current <see cref="ValueWithUnit"/> for the specified device and the network interface.
  /// </summary>
  /// <param name="graph">The solution graph.</param>
  /// <param name="networkInterface">The network interface.</param>
  /// <returns>
  /// The output current <see cref="ValueWithUnit" /> for the specified device and the network interface.
  /// </returns>
  public ValueWithUnit GetOutputCurrent( ISolutionGraph graph, NetworkInterface networkInterface )
  {
    var accessorNetworkInterface = new SolutionGraph.ReadOnlyNetworkInterfaceAccessor(
      SolutionGraph.PrismGraphAccessorServices.Create(), networkInterface
    );
    // Without a provider a null ampere value is returned instead of zero, so callers can tell
    // "unknown" apart from "no current".
    return _dataProvider != null
      ? _dataProvider.GetSuppliedCurrent( accessorNetworkInterface )
      : ValueWithUnit.CreateNull( Unit.Ampere );
  }

  /// <summary>
  /// Gets the persistent concurrency factor in percent used for the calculation for the given power supply.
  /// </summary>
  /// <param name="powerSupply">The power supply.</param>
  /// <returns>The persistent concurrency factor in percent.</returns>
  public int GetPersistentConcurrencyFactor( Device powerSupply )
  {
    // Fixed at 100 percent, so every load counts in full.
    return 100;
  }

  /// <summary>
  /// Gets the persistent load current reserve.
  /// </summary>
  /// <param name="powerSupply">The power supply.</param>
  /// <returns>The persistent load current reserve in [A].</returns>
  public ValueWithUnit GetPersistentLoadCurrentReserve( Device powerSupply )
  {
    // No reserve is ever added for plugin-backed supplies.
    return NoCurrent;
  }

  #region Fields
  private readonly IElectricalDataProvider _dataProvider;

  #endregion
}
