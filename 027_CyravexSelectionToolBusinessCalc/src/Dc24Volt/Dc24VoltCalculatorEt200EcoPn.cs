using System.Linq;
using System.Collections.Generic;
using System.Globalization;

using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Shared.Units;

using SolutionModel = Cyravex.Business.SelectionTool.Model.ISolutionGraph;

namespace Cyravex.SelectionTool.Business.Calculation.Dc24Volt
{
  /// <summary>
  /// <see cref="Dc24VoltDefaultCalculator"/> implementation for ET200ECO devices.
  /// </summary>
  internal class Dc24VoltCalculatorEt200EcoPn : Dc24VoltDefaultCalculator
  {

    #region Private Fields
    private readonly IList<string> _articleGroupsWith2LLoad = new List<string>()
        {
          "AnalogInputOutput",
          "Interfacemodule",
          "DigitalInputOutput",
          "DigitalOutput",
          "CommunicationModule"
        };
    /// <summary>
    /// This IO-Link master is excluded from multiplying by the outputs count.
    /// </summary>
    private const string NonMultiplicableArticle = "6ES7148-6JA00-0AB0";
    /// <summary>
    /// For this article, the worst-case input current is added to the per-output maximum.
    /// </summary>
    private const string SpecialHandledArticle = "6ES7148-6JG00-0BB0";
    #endregion

    #region Constructor
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="productService">The articles service to work with.</param>
    public Dc24VoltCalculatorEt200EcoPn(IProductService productService)
      : base(productService)
    {
    }
    #endregion

    #region Base overrides
    /// <summary>
    /// Support detailed calculation for all racks.
    /// </summary>
    public override bool SupportsDetailedCalculation(Cyravex.Business.SelectionTool.Model.Device device)
    {
      return true;
    }

    /// <summary>
    /// Returns if currents for modules are defined by this base class(<c>false</c>), the calculator itself(<c>true</c>).
    /// </summary>
    public override bool AreCurrentsDefinedByUser { get { return false; } }

    /// <summary>
    /// Returns if an article needs a network interface (directly supplied, not plugged).
    /// </summary>
    public override bool NeedsNetworkInterface1L(SolutionModel solutionGraph, Cyravex.Business.SelectionTool.Model.Article article)
    {
      // ECO modules never need a separate network interface supply.
      return false;
    }

    /// <summary>
    /// Returns all modules which have new power supply in device with 2L level.
    /// </summary>
    /// <param name="solutionGraph">Solution to use.</param>
    /// <param name="device">The device to fetch the modules of.</param>
    public override IEnumerable<Cyravex.Business.SelectionTool.Model.Article> GetArticlesWithMandatorySeparateInfeed(SolutionModel solutionGraph, Cyravex.Business.SelectionTool.Model.Device device)
    {
      // The first plugged module of each rack that is not plugged is treated as having a mandatory
      // separate infeed. Racks with no modules are skipped.
      return device
        .GetArticlesUnplugged<Cyravex.Business.SelectionTool.Model.Rack>(solutionGraph)
        .Select(r => r.GetPluggedModules(solutionGraph).FirstOrDefault())
        .Where(m => m != null);
    }

    #endregion

    #region Base overrides
    /// <summary>
    /// The sum of all currents of 1L and 2L.
    /// </summary>
    public override double GetCurrentConsumption(SolutionModel solutionGraph, NetworkInterface networkInterface)
    {
      // The total is the 1L sum plus the 2L sum. Both are 0 for interfaces that are not 2L.
      return GetCurrentConsumption1L(solutionGraph, networkInterface)
            + GetCurrentConsumption2L(solutionGraph, networkInterface);
    }

    /// <summary>
    /// The sum of all currents of 1L.
    /// </summary>
    public override double GetCurrentConsumption1L(SolutionModel solutionGraph, NetworkInterface networkInterface)
    {
      if (!IsNetworkInterface2L(networkInterface))
      {
        return 0;
      }

      Cyravex.Business.SelectionTool.Model.Article article = NetworkHelper.GetArticleForNetworkInterface(solutionGraph, networkInterface);
      // The segment runs up to the first module with its own 2L infeed. Each module adds its 1L
      // load plus its own consumption.
      return GetSegmentOfPluggedModules(solutionGraph, article, m => !HasInfeed2L(m))
        .Sum(m => GetLoadCurrent1L(solutionGraph, m) + GetCurrentConsumptionOwn(m));
    }

    /// <summary>
    /// The sum of all currents of 2L.
    /// </summary>
    public override double GetCurrentConsumption2L(SolutionModel solutionGraph, NetworkInterface networkInterface)
    {
      if (!IsNetworkInterface2L(networkInterface))
      {
        return 0;
      }

      Cyravex.Business.SelectionTool.Model.Article article = NetworkHelper.GetArticleForNetworkInterface(solutionGraph, networkInterface);
      return GetSegmentOfPluggedModules(solutionGraph, article, m => !HasInfeed2L(m))
        .Sum(m => GetLoadCurrent2L(solutionGraph, m));
    }

    /// <summary>
    /// Returns the sum of the load currents and own consumptions of the modules in the segment of the network interface.
    /// </summary>
    /// <param name="solutionGraph">The solution the associated network interface is part of.</param>
    /// <param name="networkInterface">The network interface to calculate the load current for.</param>
    /// <returns>The summed current of the segment.</returns>
    protected override double GetCurrentConsumptionInRack(SolutionModel solutionGraph, NetworkInterface networkInterface)
    {
      if (!IsNetworkInterface2L(networkInterface))
      {
        return 0;
      }

      Cyravex.Business.SelectionTool.Model.Article article = NetworkHelper.GetArticleForNetworkInterface(solutionGraph, networkInterface);
      // GetLoadCurrent already includes both 1L and 2L, so each module adds its full load plus its
      // own consumption.
      return GetSegmentOfPluggedModules(solutionGraph, article, m => !HasInfeed2L(m))
        .Sum(m => GetLoadCurrent(solutionGraph, m) + GetCurrentConsumptionOwn(m));
    }

    /// <summary>
    /// Returns the sum of the maximum load currents for the given network interface.
    /// </summary>
    public override double GetCurrentConsumptionMax(SolutionModel solutionGraph, NetworkInterface networkInterface)
    {
      return GetCurrentConsumptionInRackMax(solutionGraph, networkInterface);
    }

    /// <summary>Returns the sum of the maximum load currents for 1L for the given article.</summary>
    public override double GetCurrentConsumptionMax1L(Cyravex.Business.SelectionTool.Model.Article article, SolutionModel solutionGraph)
    {
      // This comes from the catalogue maximum, not from the user-set load. A missing value gives
      // 0.
      ValueWithUnit articleValue = this.ProductService.GetPropertyValueById(article.Mlfb, "SumCurrent1LMax", false);
      if (articleValue.IsNull)
        return 0d;

      // The per-output maximum is scaled by the outputs count. For example, 0.5 A with 8 outputs
      // gives 4 A. If the count is missing, the unscaled value is used.
      if (ShouldCalcWithOutputsCount(article))
      {
        ValueWithUnit outputsCount = OutputsCountFor(article);
        if (!(outputsCount.IsNull))
        {
          if (article.Mlfb == SpecialHandledArticle)
          {
            // For the special article, the result is the all-inputs worst case plus the scaled
            // output maximum.
            return CalculateInputCurrentMax(article) + (articleValue * outputsCount).AsDouble();
          }
          else
          {
            return (articleValue * outputsCount).AsDouble();
          }
        }
      }
      return articleValue.AsDouble();
    }

    /// <summary>
    /// Returns the sum of the maximum load currents for the given network interface and the connected racks.
    /// </summary>
    /// <param name="solutionGraph">The solution to work with.</param>
    /// <param name="networkInterface">The network interface to work with.</param>
    protected override double GetCurrentConsumptionInRackMax(SolutionModel solutionGraph, NetworkInterface networkInterface)
    {
      if (!IsNetworkInterface2L(networkInterface))
      {
        return 0;
      }

      Cyravex.Business.SelectionTool.Model.Article article = NetworkHelper.GetArticleForNetworkInterface(solutionGraph, networkInterface);
      // GetLoadCurrent already contains the 1L load, so each module adds its full load plus its
      // own maximum consumption.
      return GetSegmentOfPluggedModules(solutionGraph, article, m => !HasInfeed2L(m))
        .Sum(m => GetLoadCurrent(solutionGraph, m) + GetCurrentConsumptionOwnMax(m));
    }

    /// <summary>
    /// Returns the sum of the 1L and 2L load currents for the given article.
    /// </summary>
    public override double GetLoadCurrent(SolutionModel graph, Cyravex.Business.SelectionTool.Model.Article article)
    {
      return GetLoadCurrent1L(graph, article) + GetLoadCurrent2L(graph, article);
    }

    /// <summary>Returns if the given article can have a 2L load current.</summary>
    public override bool CanHaveLoadCurrent2L(SolutionModel solutionGraph, Cyravex.Business.SelectionTool.Model.Article article)
    {
      return _articleGroupsWith2LLoad.Intersect(this.ProductService.GetArticleGroupNames(article.Mlfb)).Any();
    }

    /// <summary>
    /// Returns the 2L load current for the given article.
    /// </summary>
    /// <param name="graph">The solution graph <paramref name="article"/> is part of.</param>
    /// <param name="article">The article to fetch the 2L load current of.</param>
    public override double GetLoadCurrent2L(SolutionModel graph, Cyravex.Business.SelectionTool.Model.Article article)
    {
      if (!CanHaveLoadCurrent2L(graph, article))
      {
        return 0;
      }

      // The stored 2L sum is read only for articles in the 2L groups.
      return GetDoubleFromPropertiesContainer(article, PropertyKeySumCurrent2L);
    }

    /// <summary>
    /// Sets the 2L load current for the given article.
    /// </summary>
    /// <param name="article">The article to set the 2L load current for.</param>
    /// <param name="value">The new 2L load current value.</param>
    public override void SetLoadCurrent2L(Cyravex.Business.SelectionTool.Model.Article article, double value)
    {
      // This uses the invariant culture for the same reason as the reader, so the stored text
      // parses the same under any culture.
      article.SetProperty(PropertyKeySumCurrent2L, value.ToString(CultureInfo.InvariantCulture), true);
    }

    /// <summary>
    /// Returns if the given article is supplied with 1L current by other module.
    /// </summary>
    /// <param name="solutionGraph">The solution graph <paramref name="article"/> is part of.</param>
    /// <param name="article">The article to check.</param>
    public override bool IsSuppliedBy1L(SolutionModel solutionGraph, Cyravex.Business.SelectionTool.Model.Article article)
    {
      // Every ECO module is treated as supplied with 1L by another module.
      return true;
    }

    /// <summary>
    /// Returns if the given article is supplied with 2L current by other module.
    /// </summary>
    /// <param name="solutionGraph">The solution graph <paramref name="article"/> is part of.</param>
    /// <param name="article">The article to check.</param>
    public override bool IsSuppliedBy2L(SolutionModel solutionGraph, Cyravex.Business.SelectionTool.Model.Article article)
    {
      return false;
    }

    /// <summary>
    /// Returns if the given article supplies other modules with 1L current.
    /// </summary>
    /// <param name="solutionGraph">The solution graph <paramref name="article"/> is part of.</param>
    /// <param name="article">The article to check.</param>
    public override bool IsSupplyFor1L(SolutionModel solutionGraph, Cyravex.Business.SelectionTool.Model.Article article)
    {
      return false;
    }

    /// <summary>
    /// Contains articles which are considered to calculate infeed load for the 1L segment.
    /// </summary>
    protected override IEnumerable<string> InfeedInclusion
    {
      get
      {
        yield return "Interfacemodule";
        yield return "ElectronicModule";
      }
    }

    /// <summary>
    /// Returns if a certain module can have a 1L load current.
    /// </summary>
    /// <param name="solutionGraph">Solution to use.</param>
    /// <param name="article">The article to check.</param>
    /// <returns>Returns if the article can have a 1L load current.</returns>
    protected override bool CanHaveLoadCurrent1L(SolutionModel solutionGraph, Cyravex.Business.SelectionTool.Model.Article article)
    {
      return true;
    }

    private bool ShouldCalcWithOutputsCount(Cyravex.Business.Model.IArticle article)
    {
      var groups = ProductService.GetArticleGroupNames(article.Mlfb).ToList();
      // Scaling applies to pure digital input modules, not mixed DI/DO, and to IO-Link masters
      // other than the excluded article. Because && binds tighter than ||, the two clauses are
      // evaluated separately.
      return
        groups.Contains("DigitalInput") && !groups.Contains("DigitalInputOutput")
        || groups.Contains("IoLinkMaster") && article.Mlfb != NonMultiplicableArticle;
    }

    private ValueWithUnit OutputsCountFor(Cyravex.Business.Model.IArticle article)
    {
      return ProductService.GetArticlePropertyValue(article.Mlfb, "OutputsCount");
    }

    /// <summary>
    /// Estimated max input current of all digital inputs assuming worst case (all inputs at 100% signal).
    /// </summary>
    private double CalculateInputCurrentMax(Cyravex.Business.Model.IArticle article)
    {
      ValueWithUnit inputsCount = ProductService.GetArticlePropertyValue(article.Mlfb, "DigitalInputCount");
      ValueWithUnit signal = ProductService.GetArticlePropertyValue(article.Mlfb, "InputCurrentSignal1");
      // If either the count or the signal current is missing, the product is taken as null and 0
      // is returned. For example, 8 inputs at 7 mA gives 56 mA.
      ValueWithUnit inputsCurrent = inputsCount * signal;

      if (!inputsCurrent.IsNull)
      {
        return inputsCurrent.AsDouble();
      }
      else
      {
        return 0;
      }
    }
    #endregion
  }
}
