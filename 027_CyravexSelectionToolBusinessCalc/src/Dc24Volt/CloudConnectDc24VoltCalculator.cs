/*
 * Supplies 24 V current figures to the calculation framework for devices whose type id is
 * "CloudConnect7". Own and maximum consumption are both read from the product catalog and
 * converted to amperes. The network-interface overloads look up the interface's parent article in
 * the graph and then delegate to the article-based methods. Infeed, 2L and supply queries return
 * fixed false or zero answers or throw NotSupportedException, and the load-current setters store
 * nothing.
 */
using System;
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Calculation.Dc24Volt;

/// <summary>
/// The calculator for 24V power supplies
/// </summary>
public class CloudConnectDc24VoltCalculator : IDc24VoltCalculator
{
    /// <summary>
    /// Catalog lookup used by every consumption method, keyed by the article's Mlfb.
    /// </summary>
    private readonly IProductService _productService;

    /// <summary>
    /// IsCalculatorFor compares this value with Device.DeviceTypeId by exact, case-sensitive string
    /// equality.
    /// </summary>
    public string DeviceType { get; } = "CloudConnect7";

    public CloudConnectDc24VoltCalculator(IProductService productService)
    {
        _productService = productService;
    }

    /// <summary>
    /// Never assigned, so this is always false.
    /// </summary>
    public bool AreCurrentsDefinedByUser { get; }

    public bool SupportsDetailedCalculation(Device device)
    {
        return false;
    }

    public bool IsCalculatorFor(Device device)
    {
        return device.DeviceTypeId == DeviceType;
    }

    public bool CanHaveInfeed2L(ISolutionGraph solutionGraph, Article article)
    {
        return false;
    }

    public bool CanHaveLoadCurrent2L(ISolutionGraph solutionGraph, Article article)
    {
        return false;
    }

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
        // Only the interface's parent article is counted, so the result is that one article's
        // catalog consumption.
        var first = solutionGraph.GetParent<Article>(networkInterface);
        return GetCurrentConsumption1L(first);
    }

    /// <summary>
    /// Only the unsuffixed interface overload works; the 1L and 2L interface variants always throw.
    /// </summary>
    public double GetCurrentConsumption1L(ISolutionGraph solutionGraph, NetworkInterface networkInterface)
    {
        throw new NotSupportedException();
    }

    public double GetCurrentConsumption2L(ISolutionGraph solutionGraph, NetworkInterface networkInterface)
    {
        throw new NotSupportedException();
    }

    public double GetCurrentConsumption(ISolutionGraph solutionGraph, Article articleInSegment)
    {
        return GetCurrentConsumption1L(articleInSegment);
    }

    public double GetCurrentConsumption1L(Article article)
    {
        return GetCurrentConsumptionOwn(article);
    }

    public double GetCurrentConsumptionOwn(Article article)
    {
        // The property key is passed exactly as written and must match the catalog's property name
        // character for character.
        var value = _productService.GetArticlePropertyValue(article.Mlfb, "CurrentConsumtion");
        // The value is converted to amperes before being read as a double, so callers always
        // receive amperes.
        return value.AsUnit(Unit.Ampere).AsDouble();
    }

    public double GetCurrentConsumptionMax(ISolutionGraph solutionGraph, NetworkInterface networkInterface)
    {
        var first = solutionGraph.GetParent<Article>(networkInterface);
        return GetCurrentConsumptionMax1L(first, solutionGraph);
    }

    public double GetCurrentConsumptionMax1L(Article article, ISolutionGraph solutionGraph)
    {
        // The maximum is the same catalog value as the own consumption; the graph argument is
        // ignored.
        return GetCurrentConsumptionOwnMax(article);
    }

    public double GetCurrentConsumptionMax2L(Article article, ISolutionGraph solutionGraph)
    {
        // Reads a separate catalog property, and the article is the only input used.
        var value = _productService.GetArticlePropertyValue(article.Mlfb, "SumCurrent2LMax");
        return value.AsUnit(Unit.Ampere).AsDouble();
    }

    public double GetCurrentConsumptionOwnMax(Article article)
    {
        var value = _productService.GetArticlePropertyValue(article.Mlfb, "CurrentConsumtion");
        return value.AsUnit(Unit.Ampere).AsDouble();
    }

    /// <summary>
    /// There is no load current, and the Set methods below discard any value, so zero is always
    /// returned.
    /// </summary>
    public double GetLoadCurrent1L(ISolutionGraph graph, Article article)
    {
        return 0;
    }

    public double GetLoadCurrent2L(ISolutionGraph graph, Article article)
    {
        throw new NotSupportedException();
    }

    public double GetLoadCurrent(ISolutionGraph graph, Article article)
    {
        return 0;
    }

    public bool HasOtherSupplyVoltage(Article article)
    {
        return false;
    }

    public bool IsDataValid(Device device)
    {
        return true;
    }

    public bool IsSuppliedBy1L(ISolutionGraph solutionGraph, Article article)
    {
        return true;
    }

    public bool IsSuppliedBy2L(ISolutionGraph solutionGraph, Article article)
    {
        return false;
    }

    public bool IsSupplyFor1L(ISolutionGraph solutionGraph, Article article)
    {
        return false;
    }

    public bool IsSupplyFor2L(ISolutionGraph solutionGraph, Article article)
    {
        return false;
    }

    public bool NeedsNetworkInterface1L(ISolutionGraph solutionGraph, Article article)
    {
        // A 1L interface is required only for positive catalog consumption, e.g. 0.2 A gives true
        // and 0 A gives false.
        return GetCurrentConsumption1L(article) > 0d;
    }

    /// <summary>
    /// Intentionally empty, like the two setters after it: values are accepted and dropped.
    /// </summary>
    public void SetLoadCurrent1L(Article article, double value)
    {
    }

    public void SetLoadCurrent2L(Article article, double value)
    {
    }

    public void SetLoadCurrent(Article article, double value)
    {
    }

    public IEnumerable<Article> GetArticlesWhichShouldHaveRedundantNetworkInterfaces(ISolutionGraph solutionGraph, Device device)
    {
        // Returns an empty sequence, so no article is ever marked as needing redundant interfaces.
        yield break;
    }
}
