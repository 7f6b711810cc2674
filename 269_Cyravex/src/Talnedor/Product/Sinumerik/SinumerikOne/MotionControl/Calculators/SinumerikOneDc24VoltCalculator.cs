/*
 * Reports 24 V DC current data for devices whose type id is "SinumerikOne", and treats every
 * article as drawing only on 1L supply. Own and maximum consumptions are article properties
 * fetched through the product service by Mlfb and taken in amperes. The overloads that take a
 * network interface first look up the interface's parent article in the solution graph and then
 * use the same property lookup. Load currents, 2L supply, separate infeeds and redundant
 * interfaces are answered with zero, false or an empty sequence, and the setters store nothing.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Business.Calculation.Dc24Volt;
using Cyravex.Shared.Units;
using System.Collections.Generic;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.MotionControl.Calculators;

public class SinumerikOneDc24VoltCalculator : IDc24VoltCalculator
{
    /// <summary>
    /// Source of every article property value; the only state the calculator holds.
    /// </summary>
    private readonly IProductService _productService;

    public SinumerikOneDc24VoltCalculator(IProductService productService)
    {
        _productService = productService;
    }

    public bool AreCurrentsDefinedByUser => false;

    public bool SupportsDetailedCalculation(Device device) => false;

    public string DeviceType => "SinumerikOne";

    /// <summary>
    /// Exact, case-sensitive string comparison, so ids that differ only in case or spelling are not
    /// matched.
    /// </summary>
    public bool IsCalculatorFor(Device device) => device.DeviceTypeId == DeviceType;

    public bool CanHaveInfeed2L(ISolutionGraph solutionGraph, Article article) => false;

    public bool CanHaveLoadCurrent2L(ISolutionGraph solutionGraph, Article article) => false;

    /// <summary>
    /// The yield break makes this an iterator that returns an empty sequence, never null.
    /// </summary>
    public IEnumerable<Article> GetArticlesWithMandatorySeparateInfeed(ISolutionGraph solutionGraph, Device device)
    {
        yield break;

    }

    public IEnumerable<Article> GetArticlesWithOptionalSeparateInfeed(ISolutionGraph solutionGraph, Device device)
    {
        yield break;
    }

    public double GetCurrentConsumption(ISolutionGraph solutionGraph, NetworkInterface networkInterface)
    {
        // Consumption is read from the article that owns the interface in the graph, so every
        // interface of one article reports the same value.
        Article article = solutionGraph.GetParent<Article>(networkInterface);
        return GetCurrentConsumption1L(article);
    }

    public double GetCurrentConsumption(ISolutionGraph solutionGraph, Article articleInSegment) => GetCurrentConsumption1L(articleInSegment);

    public double GetCurrentConsumption1L(Article article) => GetCurrentConsumptionOwn(article);

    /// <summary>
    /// Reads the article property under this key, expressed in Unit.Ampere and returned as a
    /// double.
    /// </summary>
    public double GetCurrentConsumptionOwn(Article article) => PropertyValue(article, "CurrentConsumtion").AsUnit(Unit.Ampere).AsDouble();

    public double GetCurrentConsumptionMax(ISolutionGraph solutionGraph, NetworkInterface networkInterface)
    {
        var article = solutionGraph.GetParent<Article>(networkInterface);
        return GetCurrentConsumptionMax1L(article, solutionGraph);
    }

    /// <summary>
    /// The solution graph is not consulted; the maximum depends only on the article's own property.
    /// </summary>
    public double GetCurrentConsumptionMax1L(Article article, ISolutionGraph solutionGraph) => GetCurrentConsumptionOwnMax(article);

    /// <summary>
    /// Reads its own property key, independent of the 1L maximum.
    /// </summary>
    public double GetCurrentConsumptionMax2L(Article article, ISolutionGraph solutionGraph) => PropertyValue(article, "SumCurrent2LMax").AsUnit(Unit.Ampere).AsDouble();

    public double GetCurrentConsumptionOwnMax(Article article) => PropertyValue(article, "CurrentConsumptionMax").AsUnit(Unit.Ampere).AsDouble();

    /// <summary>
    /// Returns 0 for any article, consistent with the load current setters that store nothing.
    /// </summary>
    public double GetLoadCurrent1L(ISolutionGraph graph, Article article)
    {
        return 0;
    }

    // Members of the interface's other version (1L/2L per network interface): every article here is supplied by 1L
    // only, so the 1L consumption is the interface's consumption and the 2L side carries nothing.
    public double GetCurrentConsumption1L(ISolutionGraph solutionGraph, NetworkInterface networkInterface) =>
        GetCurrentConsumption(solutionGraph, networkInterface);

    public double GetCurrentConsumption2L(ISolutionGraph solutionGraph, NetworkInterface networkInterface) => 0;

    public double GetLoadCurrent2L(ISolutionGraph graph, Article article) => 0;

    /// <summary>
    /// Load currents are never stored, as for SetLoadCurrent1L.
    /// </summary>
    public void SetLoadCurrent2L(Article article, double value)
    {
    }

    public double GetLoadCurrent(ISolutionGraph graph, Article article)
    {
        return 0;
    }

    public bool HasOtherSupplyVoltage(Article article) => false;

    public bool IsDataValid(Device device) => true;

    public bool IsSuppliedBy1L(ISolutionGraph solutionGraph, Article article) => true;

    public bool IsSuppliedBy2L(ISolutionGraph solutionGraph, Article article) => false;

    public bool IsSupplyFor1L(ISolutionGraph solutionGraph, Article article) => false;

    public bool IsSupplyFor2L(ISolutionGraph solutionGraph, Article article) => false;

    /// <summary>
    /// True only for a positive 1L consumption: a property value of 0 A gives false, 0.3 A gives
    /// true.
    /// </summary>
    public bool NeedsNetworkInterface1L(ISolutionGraph solutionGraph, Article article) => GetCurrentConsumption1L(article) > 0;

    public void SetLoadCurrent1L(Article article, double value)
    {
    }

    public void SetLoadCurrent(Article article, double value)
    {
    }

    public IEnumerable<Article> GetArticlesWhichShouldHaveRedundantNetworkInterfaces(ISolutionGraph solutionGraph, Device device)
    {
        yield break;
    }

    /// <summary>
    /// Shared lookup for all current properties, keyed by the article's Mlfb and the property name.
    /// </summary>
    private ValueWithUnit PropertyValue(Article article, string key) => _productService.GetArticlePropertyValue(article.Mlfb, key);
}
