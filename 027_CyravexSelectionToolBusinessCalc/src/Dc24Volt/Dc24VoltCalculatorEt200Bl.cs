using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Model.Network;

using SolutionModel = Cyravex.Business.SelectionTool.Model.ISolutionGraph;

namespace Cyravex.SelectionTool.Business.Calculation.Dc24Volt
{
  /// <summary>
  /// <see cref="Dc24VoltCalculatorBase"/> implementation for ET200BL devices.
  /// </summary>
  internal class Dc24VoltCalculatorEt200Bl : Dc24VoltCalculatorBase
  {
    #region Constructor
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="productService">The articles service to work with.</param>
    public Dc24VoltCalculatorEt200Bl(IProductService productService)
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
    /// Returns if the given article is supplied with 1L current by other module.
    /// </summary>
    public override bool IsSuppliedBy1L(SolutionModel solutionGraph, Cyravex.Business.SelectionTool.Model.Article article)
    {
      // Only CPUs and IMs can be fed 1L from elsewhere. Every other module reports false.
      if (!IsCpu(article) && !IsIm(article))
      {
        return false;
      }

      // A CPU or IM is externally supplied only when its device holds no power supply module.
      return !DeviceHasPowerSupply(solutionGraph, solutionGraph.GetDevice(article));
    }

    /// <summary>
    /// Returns if the given article supplies other modules with 1L current.
    /// </summary>
    public override bool IsSupplyFor1L(SolutionModel solutionGraph, Cyravex.Business.SelectionTool.Model.Article article)
    {
      // Only power supply modules feed 1L to other modules.
      return IsPowerSupply(article);
    }

    /// <summary>Support detailed calculation for all racks.</summary>
    public override bool SupportsDetailedCalculation(Cyravex.Business.SelectionTool.Model.Device device)
    {
      return true;
    }
    #endregion

    #region NetworkInterface access
    /// <summary>The sum of all currents of rack.</summary>
    public override double GetCurrentConsumption(SolutionModel solutionGraph, NetworkInterface networkInterface)
    {
      return GetCurrentConsumptionInRack(solutionGraph, networkInterface);
    }

    /// <summary>The sum of max currents of rack.</summary>
    public override double GetCurrentConsumptionMax(SolutionModel solutionGraph, NetworkInterface networkInterface)
    {
      return GetCurrentConsumptionInRackMax(solutionGraph, networkInterface);
    }
    #endregion

    #region NetworkInterface access
    /// <summary>
    /// Returns if an article needs a network interface (directly supplied, not plugged).
    /// </summary>
    public override bool NeedsNetworkInterface1L(SolutionModel solutionGraph, Cyravex.Business.SelectionTool.Model.Article article)
    {
      // A CPU or IM with no power supply in its device needs its own network interface supply.
      return IsSuppliedBy1L(solutionGraph, article);
    }
    #endregion
  }
}
