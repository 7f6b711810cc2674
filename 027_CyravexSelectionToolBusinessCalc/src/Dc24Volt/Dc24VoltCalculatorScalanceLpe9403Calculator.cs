/*
 * Calculates 24 V data for devices whose DeviceTypeId equals Industrial_IoT_Gateways_Devices,
 * treating each article as a plain 1L consumer. Network interface queries resolve the parent
 * article of the interface and read its catalog CurrentConsumtion property in amperes; nothing is
 * computed from child articles. The device never supplies 1L or 2L and has no separate infeeds or
 * redundant interfaces. It reports zero load current, ignores load current writes and is never
 * offered detailed calculation.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Calculation.Dc24Volt;

public class Dc24VoltCalculatorScalanceLpe9403Calculator : IDc24VoltCalculator
{
    private readonly IProductService _productService;
    public string DeviceType { get; } = "Industrial_IoT_Gateways_Devices";

    public Dc24VoltCalculatorScalanceLpe9403Calculator(IProductService productService)
    {
        _productService = productService;
    }

    /// <summary>
    /// Get-only with no initializer and never set in the constructor, so it always reads false.
    /// </summary>
    public bool AreCurrentsDefinedByUser { get; }

    public bool SupportsDetailedCalculation(Device device)
    {
        return false;
    }

    /// <summary>
    /// Selects this calculator by an exact, case-sensitive match of the device type id.
    /// </summary>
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

    public IEnumerable<Article> GetArticlesWithMandatorySeparateInfeed(ISolutionGraph solutionGraph,
        Device device)
    {
        yield break;
    }

    public IEnumerable<Article> GetArticlesWithOptionalSeparateInfeed(ISolutionGraph solutionGraph, Device device)
    {
        yield break;
    }

    public double GetCurrentConsumption(ISolutionGraph solutionGraph, NetworkInterface networkInterface)
    {
        // The consumption belongs to the article owning the interface, so the value for the
        // interface is that article's own catalog current.
        var article = solutionGraph.GetParent<Article>(networkInterface);
        return GetCurrentConsumption1L(article);
    }

    public double GetCurrentConsumption1L(ISolutionGraph solutionGraph, NetworkInterface networkInterface)
    {
        throw new System.NotImplementedException();
    }

    public double GetCurrentConsumption2L(ISolutionGraph solutionGraph, NetworkInterface networkInterface)
    {
        throw new System.NotImplementedException();
    }

    public double GetCurrentConsumption(ISolutionGraph solutionGraph, Article articleInSegment)
    {
        return GetCurrentConsumption1L(articleInSegment);
    }

    public double GetCurrentConsumption1L(Article article)
    {
        return GetCurrentConsumptionOwn(article);
    }

    /// <summary>
    /// Reads the catalog property spelled CurrentConsumtion and expresses it in amperes before
    /// turning it into a plain double.
    /// </summary>
    public double GetCurrentConsumptionOwn(Article article)
    {
        return _productService.GetArticlePropertyValue(article.Mlfb, "CurrentConsumtion")
            .AsUnit(Unit.Ampere).AsDouble();
    }

    public double GetCurrentConsumptionMax(ISolutionGraph solutionGraph, NetworkInterface networkInterface)
    {
        var article = solutionGraph.GetParent<Article>(networkInterface);
        return GetCurrentConsumptionMax1L(article, solutionGraph);
    }

    public double GetCurrentConsumptionMax1L(Article article, ISolutionGraph solutionGraph)
    {
        return GetCurrentConsumptionOwnMax(article);
    }

    /// <summary>
    /// Reads the SumCurrent2LMax catalog property, even though IsSuppliedBy2L always answers false
    /// for this device.
    /// </summary>
    public double GetCurrentConsumptionMax2L(Article article, ISolutionGraph solutionGraph)
    {
        return _productService.GetArticlePropertyValue(article.Mlfb, "SumCurrent2LMax")
            .AsUnit(Unit.Ampere).AsDouble();
    }

    /// <summary>
    /// Uses the same catalog property as GetCurrentConsumptionOwn, so nominal and maximum current
    /// are always equal for this device type.
    /// </summary>
    public double GetCurrentConsumptionOwnMax(Article article)
    {
        return _productService.GetArticlePropertyValue(article.Mlfb, "CurrentConsumtion")
            .AsUnit(Unit.Ampere).AsDouble();
    }

    /// <summary>
    /// Always 0; SetLoadCurrent1L stores nothing, so a written value is never read back.
    /// </summary>
    public double GetLoadCurrent1L(ISolutionGraph graph, Article article)
    {
        return 0;
    }

    public double GetLoadCurrent2L(ISolutionGraph graph, Article article)
    {
        throw new System.NotImplementedException();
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

    /// <summary>
    /// Every article counts as a 1L consumer, whatever its catalog data.
    /// </summary>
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

    /// <summary>
    /// Gives an article a 1L interface only when its catalog current is above 0, so an article
    /// listing 0 A gets none.
    /// </summary>
    public bool NeedsNetworkInterface1L(ISolutionGraph solutionGraph, Article article)
    {
        return GetCurrentConsumption1L(article) > 0;
    }

    /// <summary>
    /// Discards the value, so GetLoadCurrent1L still returns 0 afterwards.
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
        yield break;
    }
}
