using System.Linq;
using System.Collections.Generic;

using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Shared.Units;

using SolutionModel = Cyravex.Business.SelectionTool.Model.ISolutionGraph;

namespace Cyravex.SelectionTool.Business.Calculation.Dc24Volt
{
  /// <summary>
  /// <see cref="Dc24VoltDefaultCalculator"/> implementation for ET200iSp devices.
  /// </summary>
  internal class Dc24VoltCalculatorEt200iSp : Dc24VoltDefaultCalculator
  {
    #region Constructor
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="productService">The articles service to work with.</param>
    public Dc24VoltCalculatorEt200iSp(IProductService productService)
      : base(productService)
    {
    }
    #endregion

    #region Base overrides
    /// <summary>
    /// Returns if currents for modules are defined by this base class(<c>false</c>), the calculator itself(<c>true</c>).
    /// </summary>
    public override bool AreCurrentsDefinedByUser { get { return false; } }

    /// <summary>
    /// No detailed calculation is supported.
    /// </summary>
    public override bool SupportsDetailedCalculation(Cyravex.Business.SelectionTool.Model.Device device)
    {
      // ET200iSp reports only plain sums per device, with no detailed rack calculation.
      return false;
    }

    /// <summary>
    /// The sum of all currents of 1L and 2L.
    /// </summary>
    public override double GetCurrentConsumption(SolutionModel solutionGraph, NetworkInterface networkInterface)
    {
      return GetCurrentConsumptionSum(solutionGraph, networkInterface).AsDouble();
    }

    /// <summary>
    /// The sum of all max currents of 1L and 2L.
    /// </summary>
    public override double GetCurrentConsumptionMax(SolutionModel solutionGraph, NetworkInterface networkInterface)
    {
      return GetCurrentConsumptionMaxSum(solutionGraph, networkInterface).AsDouble();
    }

    /// <summary>
    /// Returns if the given article is supplied with 1L current by other module.
    /// </summary>
    /// <param name="solutionGraph">The solution graph <paramref name="article"/> is part of.</param>
    /// <param name="article">The article to check.</param>
    public override bool IsSuppliedBy1L(SolutionModel solutionGraph, Cyravex.Business.SelectionTool.Model.Article article)
    {
      // Every ET200iSp module counts as supplied by another module for both 1L and 2L.
      return true;
    }

    /// <summary>
    /// Returns if the given article is supplied with 2L current by other module.
    /// </summary>
    /// <param name="solutionGraph">The solution graph <paramref name="article"/> is part of.</param>
    /// <param name="article">The article to check.</param>
    public override bool IsSuppliedBy2L(SolutionModel solutionGraph, Cyravex.Business.SelectionTool.Model.Article article)
    {
      return true;
    }

    /// <summary>
    /// Returns if the data of the device is valid.
    /// </summary>
    /// <param name="device">The device to check.</param>
    public override bool IsDataValid(Cyravex.Business.SelectionTool.Model.Device device)
    {
      // The data is always accepted as valid, so this calculator never flags a device.
      return true;
    }

    /// <summary>
    /// Returns if an article needs a network interface (directly supplied, not plugged).
    /// </summary>
    public override bool NeedsNetworkInterface1L(SolutionModel solutionGraph, Cyravex.Business.SelectionTool.Model.Article article)
    {
      // Only the first CPU or IM found in the device needs the network interface. Later ones
      // return false, and so does a device that has none.
      return solutionGraph.GetDevice(article).GetArticlesPluggedAnywhere<Cyravex.Business.SelectionTool.Model.Module>(solutionGraph).FirstOrDefault(m => (IsCpu(m) || IsIm(m))) == article;
    }

    #endregion

    #region private Methods
    private ValueWithUnit GetCurrentConsumptionSum(SolutionModel solutionGraph, NetworkInterface networkInterface)
    {
      // The sum covers every module plugged in a rack anywhere in the device that owns the
      // interface, not just one segment.
      List<Cyravex.Business.SelectionTool.Model.Module> modules = NetworkHelper.GetDeviceForNetworkInterface(solutionGraph, networkInterface).GetArticlesPluggedInRacks<Cyravex.Business.SelectionTool.Model.Module>(solutionGraph).ToList();
      List<ValueWithUnit> currentConsumptionValues = modules.Select(article => ProductService.GetPropertyValueById(article.Mlfb, "CurrentConsumption", false)).ToList();
      IEnumerable<ValueWithUnit> curConsValuesFromBus = modules.Select(a => ProductService.GetPropertyValueById(a.Mlfb, "CurrentConsumptionBackplaneBus", false));

      // Both the module's own consumption and its backplane bus consumption are summed for each
      // module.
      currentConsumptionValues.AddRange(curConsValuesFromBus);
      // Missing values are dropped before summing, so a module with neither value adds nothing.
      return currentConsumptionValues.Where(value => !value.IsNull).Sum();
    }

    private ValueWithUnit GetCurrentConsumptionMaxSum(SolutionModel solutionGraph, NetworkInterface networkInterface)
    {
      List<Cyravex.Business.SelectionTool.Model.Module> modules = NetworkHelper.GetDeviceForNetworkInterface(solutionGraph, networkInterface).GetArticlesPluggedInRacks<Cyravex.Business.SelectionTool.Model.Module>(solutionGraph).ToList();
      // This mirrors the normal sum, but uses the maximum own consumption. The backplane bus term
      // stays the same as in the normal sum.
      List<ValueWithUnit> currentConsumptionValues = modules.Select(article => ProductService.GetPropertyValueById(article.Mlfb, "CurrentConsumptionMax", false)).ToList();
      IEnumerable<ValueWithUnit> curConsValuesFromBus = modules.Select(a => ProductService.GetPropertyValueById(a.Mlfb, "CurrentConsumptionBackplaneBus", false));

      currentConsumptionValues.AddRange(curConsValuesFromBus);
      return currentConsumptionValues.Where(value => !value.IsNull).Sum();
    }

    #endregion
  }
}
