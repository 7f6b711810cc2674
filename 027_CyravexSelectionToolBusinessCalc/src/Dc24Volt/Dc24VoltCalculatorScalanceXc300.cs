/*
 * Calculates 24 V data for devices whose DeviceTypeId equals ScalanceXC300, treating each article
 * as a plain 1L consumer. Nominal current comes from the catalog property CurrentConsumtion and
 * maximum current from CurrentConsumptionMax, both in amperes. Interface queries resolve the
 * parent article of the interface and return that article's own value. The device never supplies
 * 1L or 2L and has no separate infeeds or redundant interfaces. It reports zero load current,
 * ignores load current writes and is never offered detailed calculation.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Calculation.Dc24Volt;

public class Dc24VoltCalculatorScalanceXc300 : IDc24VoltCalculator
{
    private readonly IProductService _productService;
    public string DeviceType { get; } = "ScalanceXC300";

    public Dc24VoltCalculatorScalanceXc300(IProductService productService)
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
        // Resolves the parent article of the interface and reports that article's own nominal
        // current. For example, an article listing 0.4 A gives 0.4.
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

    public double GetCurrentConsumptionOwn(Article article)
    {
        return _productService.GetArticlePropertyValue(article.Mlfb, "CurrentConsumtion")
            .AsUnit(Unit.Ampere).AsDouble();
    }

    public double GetCurrentConsumptionMax(ISolutionGraph solutionGraph, NetworkInterface networkInterface)
    {
        // Resolves the article the same way as GetCurrentConsumption but reads the maximum
        // property, so the two results may differ for the same article.
        var article = solutionGraph.GetParent<Article>(networkInterface);
        return GetCurrentConsumptionMax1L(article, solutionGraph);
    }

    public double GetCurrentConsumptionMax1L(Article article, ISolutionGraph solutionGraph)
    {
        return GetCurrentConsumptionOwnMax(article);
    }

    public double GetCurrentConsumptionMax2L(Article article, ISolutionGraph solutionGraph)
    {
        // Reads the SumCurrent2LMax catalog property, even though IsSuppliedBy2L always answers
        // false for this device.
        return _productService.GetArticlePropertyValue(article.Mlfb, "SumCurrent2LMax")
            .AsUnit(Unit.Ampere).AsDouble();
    }

    public double GetCurrentConsumptionOwnMax(Article article)
    {
        // Unlike GetCurrentConsumptionOwn, this reads CurrentConsumptionMax, so the maximum can
        // differ from the nominal value.
        return _productService.GetArticlePropertyValue(article.Mlfb, "CurrentConsumptionMax")
            .AsUnit(Unit.Ampere).AsDouble();
    }

    public double GetLoadCurrent1L(ISolutionGraph graph, Article article)
    {
        return 0;
    }

    public double GetLoadCurrent2L(ISolutionGraph graph, Article article)
    {
        throw new System.NotImplementedException();
    }

    /// <summary>
    /// Always 0; the setters below store nothing, so written values are never read back.
    /// </summary>
    public double GetLoadCurrent(ISolutionGraph graph, Article article)
    {
        return 0d;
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

    public bool NeedsNetworkInterface1L(ISolutionGraph solutionGraph, Article article)
    {
        // Decided on nominal current, not maximum. An article listing 0 A nominal but a positive
        // maximum still gets no 1L interface.
        return GetCurrentConsumption1L(article) > 0;
    }

    public void SetLoadCurrent1L(Article article, double value)
    {
    }

    public void SetLoadCurrent2L(Article article, double value)
    {
    }

    public void SetLoadCurrent(Article article, double value)
    {
    }
    
    public IEnumerable<Article> GetArticlesWhichShouldHaveRedundantNetworkInterfaces(
        ISolutionGraph solutionGraph, Device device)
    {
        yield break;
    }
} 
