using System.Collections.Generic;
using System.Linq;
using System.Globalization;

using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Shared.Units;

using SolutionModel = Cyravex.Business.SelectionTool.Model.ISolutionGraph;

namespace Cyravex.SelectionTool.Business.Calculation.Dc24Volt
{
  /// <summary>
  /// <see cref="Dc24VoltCalculatorBase"/> implementation for ET200AL devices.
  /// </summary>
  internal class Dc24VoltCalculatorEt200Al : Dc24VoltCalculatorBase
  {

    #region Private Fields
    /// <summary>
    /// Article group names that allow a 2L load current. A module qualifies if any one of its
    /// groups from the product service appears here; the match is an exact, case-sensitive string
    /// comparison.
    /// </summary>
    private readonly IList<string> _articleGroupsWith2LLoad = new List<string>()
        {
          "AnalogInputOutput",
          "Interfacemodule",
          "DigitalInputOutput",
          "DigitalOutput",
          "CommunicationModule"
        };
    #endregion

    #region Constructor
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="productService">The articles service to work with.</param>
    public Dc24VoltCalculatorEt200Al(IProductService productService)
      : base(productService)
    {
    }
    #endregion

    #region Public Properties
    /// <summary>
    /// Returns if currents for modules are defined by this base class(<c>false</c>), the calculator itself(<c>true</c>).
    /// </summary>
    public override bool AreCurrentsDefinedByUser { get { return false; } }
    #endregion

    #region Protected Properties
    /// <summary>
    /// Contains articles which are considered to calculate infeed load for the 1L segment.
    /// </summary>
    protected override IEnumerable<string> InfeedInclusion
    {
      get
      {
        // Only these two groups count toward the 1L infeed load. Any other group is left out of
        // that sum.
        yield return "Interfacemodule";
        yield return "ElectronicModule";
      }
    }
    #endregion

    #region Protected Methods
    /// <summary>
    /// Returns if a certain module can have a 24V 1L load current.
    /// </summary>
    /// <param name="solutionGraph">The solution the associated network interface is part of.</param>
    /// <param name="article">The article to check.</param>
    /// <returns>Returns if the article can have a 1L load current.</returns>
    protected override bool CanHaveLoadCurrent1L(SolutionModel solutionGraph, Cyravex.Business.SelectionTool.Model.Article article)
    {
      // Every ET200AL module may carry a 1L load, whatever its article group.
      return true;
    }
    #endregion

    #region Base overrides
    /// <summary>Can have 2L load currents.</summary>
    public override bool CanHaveLoadCurrent2L(SolutionModel solutionGraph, Cyravex.Business.SelectionTool.Model.Article article)
    {
      // True as soon as one article group overlaps the list. An article with no groups returns
      // false, so its 2L load reads as 0.
      return _articleGroupsWith2LLoad.Intersect(this.ProductService.GetArticleGroupNames(article.Mlfb)).Any();
    }

    /// <summary>Support detailed calculation for all racks.</summary>
    public override bool SupportsDetailedCalculation(Cyravex.Business.SelectionTool.Model.Device device)
    {
      return true;
    }

    /// <summary>Returns all modules which have new power supply in device with 2L level.</summary>
    public override IEnumerable<Cyravex.Business.SelectionTool.Model.Article> GetArticlesWithMandatorySeparateInfeed(SolutionModel solutionGraph, Cyravex.Business.SelectionTool.Model.Device device)
    {
      // Each rack that is not plugged contributes its first plugged module. Racks with no modules
      // yield null, and the null is filtered out, so empty racks add nothing.
      return device
        .GetArticlesUnplugged<Cyravex.Business.SelectionTool.Model.Rack>(solutionGraph)
        .Select(r => r.GetPluggedModules(solutionGraph).FirstOrDefault())
        .Where(m => m != null);
    }

    /// <summary>The sum of all currents of rack.</summary>
    public override double GetCurrentConsumption(SolutionModel solutionGraph, NetworkInterface networkInterface)
    {
      return GetCurrentConsumptionInRack(solutionGraph, networkInterface);
    }

    /// <summary>The sum of all currents of 1L.</summary>
    public override double GetCurrentConsumption1L(SolutionModel solutionGraph, NetworkInterface networkInterface)
    {
      // Only 2L network interfaces have a 1L sum here. Any other interface reports 0.
      if (!IsNetworkInterface2L(networkInterface))
      {
        return 0;
      }

      Cyravex.Business.SelectionTool.Model.Article article = NetworkHelper.GetArticleForNetworkInterface(solutionGraph, networkInterface);
      // A positive value stored under the modified 1L key overrides the computed segment sum. A
      // value of 0 or below falls through to the sum.
      double articleValue = GetDoubleFromPropertiesContainer(article, PropertyKeyModified1L);
      if (articleValue > 0)
      {
        return articleValue;
      }

      // Modules are summed only until the segment ends at a module that has its own 2L infeed.
      // Each summed module adds its 1L load plus its own consumption.
      return GetSegmentOfPluggedModules(solutionGraph, article, m => !HasInfeed2L(m))
        .Sum(m => GetLoadCurrent1L(solutionGraph, m) + GetCurrentConsumptionOwn(m));
    }

    /// <summary>The sum of all currents of 1L.</summary>
    public override double GetCurrentConsumption1L(Cyravex.Business.SelectionTool.Model.Article article)
    {
      double articleValue = GetDoubleFromPropertiesContainer(article, PropertyKeySumCurrent1L);
      // The negated test also sends NaN to the base calculation, not only 0 or negative values.
      if (!(articleValue > 0))
      {
        return base.GetCurrentConsumption1L(article);
      }

      // The stored 1L sum covers load only, so the article's own consumption is added on top. For
      // example, 0.5 stored plus 0.1 own gives 0.6.
      return articleValue + GetCurrentConsumptionOwn(article);
    }

    /// <summary>The sum of all currents of 2L.</summary>
    public override double GetCurrentConsumption2L(SolutionModel solutionGraph, NetworkInterface networkInterface)
    {
      if (!IsNetworkInterface2L(networkInterface))
      {
        return 0;
      }

      Cyravex.Business.SelectionTool.Model.Article article = NetworkHelper.GetArticleForNetworkInterface(solutionGraph, networkInterface);
      // This uses the same segment as the 1L sum, but adds only 2L loads, with no own consumption.
      return GetSegmentOfPluggedModules(solutionGraph, article, m => !HasInfeed2L(m))
        .Sum(m => GetLoadCurrent2L(solutionGraph, m));
    }

    /// <summary>The sum of max currents of rack.</summary>
    public override double GetCurrentConsumptionMax(SolutionModel solutionGraph, NetworkInterface networkInterface)
    {
      return GetCurrentConsumptionInRackMax(solutionGraph, networkInterface);
    }

    /// <summary>
    /// Returns the sum of the 1L and 2L load currents for the given article.
    /// </summary>
    public override double GetLoadCurrent(SolutionModel graph, Cyravex.Business.SelectionTool.Model.Article article)
    {
      return GetLoadCurrent1L(graph, article) + GetLoadCurrent2L(graph, article);
    }

    /// <summary>
    /// Returns the 2L load current for the given article.
    /// </summary>
    public override double GetLoadCurrent2L(SolutionModel graph, Cyravex.Business.SelectionTool.Model.Article article)
    {
      // Articles outside the 2L groups always report 0, even if a 2L value is stored on them.
      if (!CanHaveLoadCurrent2L(graph, article))
      {
        return 0;
      }

      return GetDoubleFromPropertiesContainer(article, PropertyKeySumCurrent2L);
    }

    /// <summary>Sets the 2L load current for the given article.</summary>
    public override void SetLoadCurrent2L(Cyravex.Business.SelectionTool.Model.Article article, double value)
    {
      // The value is written with the invariant culture so it parses back the same under any UI
      // culture, for example "0.5" and never "0,5".
      article.SetProperty(PropertyKeySumCurrent2L, value.ToString(CultureInfo.InvariantCulture), true);
    }

    /// <summary>
    /// Returns if the given article is supplied with 1L current by other module.
    /// </summary>
    public override bool IsSuppliedBy1L(SolutionModel solutionGraph, Cyravex.Business.SelectionTool.Model.Article article)
    {
      // Having either key present counts as supplied, even when its value is 0.
      return article.Properties.ContainsKey(PropertyKeySumCurrent1L) || article.Properties.ContainsKey(PropertyKeyModified1L);
    }

    /// <summary>
    /// Returns if the given article is supplied with 2L current by other module.
    /// </summary>
    public override bool IsSuppliedBy2L(SolutionModel solutionGraph, Cyravex.Business.SelectionTool.Model.Article article)
    {
      return article.Properties.ContainsKey(PropertyKeySumCurrent2L) || article.Properties.ContainsKey(PropertyKeyModified2L);
    }

    /// <summary>
    /// Returns if the given article supplies other modules with 1L current.
    /// </summary>
    public override bool IsSupplyFor1L(SolutionModel solutionGraph, Cyravex.Business.SelectionTool.Model.Article article)
    {
      return false;
    }

    /// <summary>
    /// Returns if an article needs a network interface (directly supplied, not plugged).
    /// </summary>
    public override bool NeedsNetworkInterface1L(SolutionModel solutionGraph, Cyravex.Business.SelectionTool.Model.Article article)
    {
      return false;
    }
    #endregion
  }
}
