using System;
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Logging;
using Cyravex.Plugin;
using Cyravex.Shared.Units;
using Cyravex.SelectionTool.Business.Calculation.Dc24Volt;

namespace Cyravex.Base.Prism.SelectionTool.Plugin;

/// <summary>
/// A calculator from the web plugin that reads calculation data from a plugin.
/// </summary>
internal class WebPluginDc24VoltCalculator : IDc24VoltCalculator
{
  /// <summary>
  /// Initializes a new instance of the <see cref="WebPluginDc24VoltCalculator"/> class.
  /// </summary>
  /// <param name="dataProvider">The data provider.</param>
  public WebPluginDc24VoltCalculator( IElectricalDataProvider dataProvider )
  {
    // May be null; the consumption methods then report NaN, while IsCalculatorFor needs it set.
    _dataProvider = dataProvider;
  }

  /// <summary>
  /// Gets a value indicating whether currents are user-defined for this calculator.
  /// </summary>
  /// <value><c>true</c> if the currents are user-defined; otherwise, <c>false</c>.</value>
  /// <remarks>This is only important in the case of an undervoltage calculation. If this is
  /// true, the user needs to define the device's corresponding currents himself, for example by using a
  /// power supply unit which is not present in the TIA Selection Tool. If this is true,
  /// we will not warn about a missing network interface to the device's optional
  /// power supply, because we will assume that some other power supply unit will take care
  /// of that. For example, if the device acquires the power from a specific port of this power
  /// supply unit.</remarks>
  public bool AreCurrentsDefinedByUser => false;

  /// <summary>
  /// Gets the device type string.
  /// </summary>
  /// <value>The device type string.</value>
  public string DeviceType { get; }

  /// <summary>
  /// Determines whether [supports detailed calculation] [the specified device].
  /// </summary>
  /// <param name="device">The device.</param>
  /// <returns>Returns true if the device is supported, otherwise false.</returns>
  public bool SupportsDetailedCalculation( Device device )
  {
    // Plugin calculators only ever take the simple path; the capability queries below all answer
    // no or empty.
    return false;
  }

  /// <summary>
  /// Determines whether this instance can have infeed2 l the specified solution graph.
  /// </summary>
  /// <param name="solutionGraph">The solution graph.</param>
  /// <param name="article">The article.</param>
  /// <returns>Returns true if article can have infeed 2L, otherwise false.</returns>
  public bool CanHaveInfeed2L( ISolutionGraph solutionGraph, Article article )
  {
    return false;
  }

  /// <summary>
  /// Determines whether this instance can have Load current 2L in the specified solution graph.
  /// </summary>
  /// <param name="solutionGraph">The solution graph.</param>
  /// <param name="article">The article.</param>
  /// <returns>Returns true if article can have infeed 2L, otherwise false.</returns>
  public bool CanHaveLoadCurrent2L( ISolutionGraph solutionGraph, Article article )
  {
    return false;
  }

  /// <summary>
  /// Gets all articles in the first segment of the <see cref="device" />, which need to have redundant network interfaces.
  /// </summary>
  /// <param name="solutionGraph">The solution graph in which the <paramref name="device" /> belongs to.</param>
  /// <param name="device">The device for which to get these articles.</param>
  /// <returns>All articles in the first segment, which need to have redundant network interfaces.</returns>
  /// <remarks>Use <see cref="INetworkInterface.IsRedundant"/> to figure out if the supply interface is redundant.</remarks>
  /// <exception cref="ArgumentNullException">Either <paramref name="solutionGraph"/> or <paramref name="device"/> are null.</exception>
  /// <exception cref="ArgumentException">If the graph does not contain the device.</exception>
  public IEnumerable<Article> GetArticlesWhichShouldHaveRedundantNetworkInterfaces(
    ISolutionGraph solutionGraph,
    Device device
  )
  {
    // Yields nothing and performs none of the argument checks the documentation lists, so no
    // exception is thrown for null or foreign devices.
    yield break;
  }

  /// <summary>
  /// Gets all articles in the first segment of the <see cref="device" />, which have a mandatory 3 digit code in their MLFB
  /// specifying that they need a separate infeed.
  /// </summary>
  /// <param name="solutionGraph">The solution graph of the <paramref name="device" />.</param>
  /// <param name="device">The device which may contain articles with a mandatory 3 digit code in their MLFB.</param>
  /// <returns>All articles in the first segment with a mandatory 3 digit code in its MLFB, which specifies that it needs a
  /// separate infeed.</returns>
  /// <remarks>Use <see cref="INetworkInterface.PowerMlfb"/> to figure out if the supply interface refers to a
  /// mandatory separate infeed.</remarks>
  /// <exception cref="ArgumentNullException">Either <paramref name="solutionGraph"/> or <paramref name="device"/> are null.</exception>
  /// <exception cref="ArgumentException">If the graph does not contain the device.</exception>
  public IEnumerable<Article> GetArticlesWithMandatorySeparateInfeed(
    ISolutionGraph solutionGraph,
    Device device
  )
  {
    yield break;
  }

  /// <summary>
  /// Gets all articles in the first segment of the <see cref="device" />, which have a optional 3 digit code in their MLFB
  /// specifying that they need a separate infeed.
  /// </summary>
  /// <param name="solutionGraph">The solution graph of the <paramref name="device" />.</param>
  /// <param name="device">The device which may contain articles with a optional 3 digit code in their MLFB.</param>
  /// <returns>All articles in the first segment with a optional 3 digit code in its MLFB, which specifies that it needs a
  /// separate infeed.</returns>
  /// <remarks>Use <see cref="INetworkInterface.PowerMlfb"/> to figure out if the supply interface refers to an
  /// optional separate infeed.</remarks>
  /// <exception cref="ArgumentNullException">Either <paramref name="solutionGraph"/> or <paramref name="device"/> are null.</exception>
  /// <exception cref="ArgumentException">If the graph does not contain the device.</exception>
  public IEnumerable<Article> GetArticlesWithOptionalSeparateInfeed(
    ISolutionGraph solutionGraph,
    Device device
  )
  {
    yield break;
  }

  /// <summary>
  /// Gets the current consumption for a device connected to a power supply unit in [A] or [AT].
  /// </summary>
  /// <param name="solutionGraph">The solution graph.</param>
  /// <param name="networkInterface">The supply interface connecting the device to its power supply.</param>
  /// <returns>The current consumption of the device supplied by the given supply interface in [A] or [AT].</returns>
  public double GetCurrentConsumption( ISolutionGraph solutionGraph, NetworkInterface networkInterface )
  {
    // The plugin only receives a read-only wrapper over the interface, never the model object
    // itself; the graph argument is not used.
    var accessorNetworkInterface = new SolutionGraph.ReadOnlyNetworkInterfaceAccessor(
      SolutionGraph.PrismGraphAccessorServices.Create(), networkInterface
    );
    try
    {
      // A null data provider also reaches the NaN result through the null check below.
      ValueWithUnit current = _dataProvider?.GetCurrentConsumption( accessorNetworkInterface );
      // NaN, not zero, marks an unknown value so it is not mistaken for a real zero load. A known
      // value is converted to amperes, e.g. 500 mA becomes 0.5.
      return current == null || current.IsNull ? double.NaN : current.AsUnit( Shared.Units.Unit.Ampere ).AsDouble();
    }
    catch ( Exception ex )
    {
      // Plugin exceptions are logged and swallowed so one faulty plugin cannot abort the whole
      // calculation.
      GLog.Error(
        this, ex, "Exeception in {provider} during GetCurrentConsumption()",
        _dataProvider?.GetType()?.AssemblyQualifiedName
      );
      return double.NaN;
    }
  }

  /// <summary>
  /// Gets the maximum current consumption for a device connected to a power supply unit in [A] or [AT].
  /// </summary>
  /// <param name="solutionGraph">The solution graph.</param>
  /// <param name="networkInterface">The supply interface connecting the device to its power supply.</param>
  /// <returns>The maximum current consumption of the device supplied by the given supply interface in [A] or [AT].</returns>
  public double GetCurrentConsumptionMax( ISolutionGraph solutionGraph, NetworkInterface networkInterface )
  {
    var accessorNetworkInterface = new SolutionGraph.ReadOnlyNetworkInterfaceAccessor(
      SolutionGraph.PrismGraphAccessorServices.Create(), networkInterface
    );
    try
    {
      ValueWithUnit current = _dataProvider?.GetCurrentConsumptionMax( accessorNetworkInterface );
      // Same conversion and NaN rules as the non-maximum consumption.
      return current == null || current.IsNull ? double.NaN : current.AsUnit( Shared.Units.Unit.Ampere ).AsDouble();
    }
    catch ( Exception ex )
    {
      GLog.Error(
        this, ex, "Exeception in {provider} during GetCurrentCnsumptionMax()",
        _dataProvider?.GetType()?.AssemblyQualifiedName ?? _dataProvider?.GetType()?.ToString()
      );
      return double.NaN;
    }
  }

  /// <summary>
  /// Determines whether there is another supply voltage for the specified device.
  /// This is used for bus level power supplies, which may have another supply voltage than 24V.
  /// </summary>
  /// <param name="article">The device to determine whether a different supply voltage is given.</param>
  /// <returns>true if a different supply voltage is configured for this article, otherwise false.</returns>
  public bool HasOtherSupplyVoltage( Article article )
  {
    return false;
  }

  /// <summary>
  /// Determines whether this calculator is responsible for the specified device.
  /// </summary>
  /// <param name="device">The device whose article, article container or type to examine.</param>
  /// <returns>
  /// true if this instance is responsible for the specified device; otherwise, false.
  /// </returns>
  /// <exception cref="ArgumentNullException">If <paramref name="device"/> is null.</exception>
  public bool IsCalculatorFor( Device device )
  {
    // Throws NullReferenceException, not ArgumentNullException, when either the device or the data
    // provider is null.
    return _dataProvider.IsForDeviceType( device.DeviceTypeId );
  }

  /// <summary>
  /// Checks the device, if the article and device type of it has all required data to make a sensible 24 Volt calculation, if not
  /// it should return false.
  /// </summary>
  /// <param name="device">The device to check.</param>
  /// <returns>
  /// True if device has all necessary data needed for a 24 Volt supply calculation.
  /// False if not.
  /// </returns>
  public bool IsDataValid( Device device )
  {
    // Always accepts the device, so plugin data is never rejected as incomplete at this stage.
    return true;
  }

  /// <summary>
  /// Determines whether this load needs a network interface in its 1L network.
  /// </summary>
  /// <param name="solutionGraph">The solution graph.</param>
  /// <param name="article">The article.</param>
  /// <returns>True of the article needs a network interface</returns>
  public bool NeedsNetworkInterface1L( ISolutionGraph solutionGraph, Article article )
  {
    return false;
  }

  #region Fields
  private readonly IElectricalDataProvider _dataProvider;

  #endregion
}
