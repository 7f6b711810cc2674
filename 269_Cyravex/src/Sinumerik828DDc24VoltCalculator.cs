/*
 * Implements the 24 V DC calculator for devices of type "Sinumerik828D". Supply is modelled
 * through the 1L path only, and every article's 1L consumption comes from its own product property
 * read by Mlfb and converted to amperes. Queries about network interfaces resolve the parent
 * article in the solution graph first. The 2L queries return false or throw NotSupportedException,
 * load currents are always zero, and the setters have no effect.
 */
using System;
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Business.Calculation.Dc24Volt;

public class Sinumerik828DDc24VoltCalculator : IDc24VoltCalculator
{
    readonly IProductService _productService;

    public Sinumerik828DDc24VoltCalculator(IProductService productService)
    {
        _productService = productService;
    }


    /// <summary>
    /// Getter-only auto-property that is never assigned, so it always returns false.
    /// </summary>
    public bool AreCurrentsDefinedByUser { get; }
    public bool SupportsDetailedCalculation(Device device)
    {
        return false;
    }
    public string DeviceType => "Sinumerik828D";

    public bool IsCalculatorFor(Device device)
    {
        // Matches on the DeviceType constant, so only devices whose type ID is exactly
        // "Sinumerik828D" are handled.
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
        // Resolves the article that owns the interface and returns its own 1L consumption. The
        // graph is used only for this lookup.
        var parent = solutionGraph.GetParent<Article>(networkInterface);
        return GetCurrentConsumption1L(parent);
    }

    public double GetCurrentConsumption1L(ISolutionGraph solutionGraph, NetworkInterface networkInterface)
    {
        // The per-interface 1L and 2L overloads are not supported. Callers must use the overload
        // without the line suffix or the article-based overloads.
        throw new NotSupportedException();
    }

    public double GetCurrentConsumption2L(ISolutionGraph solutionGraph, NetworkInterface networkInterface)
    {
        throw new NotSupportedException();
    }

    public double GetCurrentConsumption(ISolutionGraph solutionGraph, Article articleInSegment)
    {
        // Ignores the graph; the result depends only on the article's own product data.
        return GetCurrentConsumption1L(articleInSegment);
    }

    public double GetCurrentConsumption1L(Article article)
    {
        return GetCurrentConsumptionOwn(article);
    }

    public double GetCurrentConsumptionOwn(Article article)
    {
        // Reads the "CurrentConsumtion" property for the article's Mlfb and converts it to amperes
        // before returning it as a double.
        return _productService.GetArticlePropertyValue(article.Mlfb, "CurrentConsumtion").AsUnit(Cyravex.Shared.Units.Unit.Ampere).AsDouble();
    }

    public double GetCurrentConsumptionMax(ISolutionGraph solutionGraph, NetworkInterface networkInterface)
    {
        var parent = solutionGraph.GetParent<Article>(networkInterface);
        // Same parent lookup as GetCurrentConsumption, but returns the article's own maximum from
        // CurrentConsumptionMax.
        return GetCurrentConsumptionMax1L(parent, solutionGraph);
    }
    public double GetCurrentConsumptionMax1L(Article article, ISolutionGraph solutionGraph)
    {
        return GetCurrentConsumptionOwnMax(article);
    }
    public double GetCurrentConsumptionMax2L(Article article, ISolutionGraph solutionGraph)
    {
        // Read from a separate "SumCurrent2LMax" property, even though IsSuppliedBy2L always
        // returns false for this calculator.
        return _productService.GetArticlePropertyValue(article.Mlfb, "SumCurrent2LMax").AsUnit(Cyravex.Shared.Units.Unit.Ampere).AsDouble();
    }

    public double GetCurrentConsumptionOwnMax(Article article)
    {
        return _productService.GetArticlePropertyValue(article.Mlfb, "CurrentConsumptionMax").AsUnit(Cyravex.Shared.Units.Unit.Ampere).AsDouble();
    }

    public double GetLoadCurrent1L(ISolutionGraph graph, Article article)
    {
        // Load currents are fixed at zero, and SetLoadCurrent1L and SetLoadCurrent discard their
        // values, so setting then getting still returns 0.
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
        // True only when the article's own consumption is above zero. For example, 0.0 A gives
        // false and 0.5 A gives true; this costs one product property read per call.
        return GetCurrentConsumption1L(article) > 0;
    }

    public void SetLoadCurrent1L(Article article, double value)
    {

    }

    public void SetLoadCurrent2L(Article article, double value)
    {
        // Throws like the other 2L members, whereas the 1L and generic setters silently ignore
        // their value.
        throw new NotSupportedException();
    }

    public void SetLoadCurrent(Article article, double value)
    {
        //do nothing
    }

    public IEnumerable<Article> GetArticlesWhichShouldHaveRedundantNetworkInterfaces(ISolutionGraph solutionGraph, Device device)
    {
        yield break;
    }
}
