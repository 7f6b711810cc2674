/*
 * Works out 24 V supply roles for a rack-based device. CPU and IM modules, and any article whose
 * catalog gives a positive maximum current, draw from 1L. Members of the PowerSupply group feed
 * 1L, and nothing draws from 2L. Interface currents come from the rack totals of the base class. A
 * device gets a single 1L interface, on its first CPU or IM module, and only when no power supply
 * module is plugged into its racks.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Calculation.Dc24Volt;

internal class Dc24VoltCalculatorS7300Et200M : Dc24VoltCalculatorBase
{
    public Dc24VoltCalculatorS7300Et200M(IProductService productService) : base(productService)
    {
    }

    public override bool AreCurrentsDefinedByUser => false;

    /// <summary>
    /// Three article group names that this override hands to the base class.
    /// </summary>
    protected override IEnumerable<string> InfeedInclusion
    {
        get
        {
            yield return "CpuCompact";
            yield return "DigitalOutput";
            yield return "DigitalInputOutput";
        }
    }

    public override bool SupportsDetailedCalculation(Device device)
    {
        return true;
    }

    private bool CanHaveInterface1L(Article article)
    {
        return IsCpu(article) || IsIm(article);
    }

    private static IEnumerable<Module> GetAllPluggedModules(ISolutionGraph solutionGraph, Article article)
    {
        return solutionGraph.GetDevice(article).GetArticlesPluggedInRacks<Module>(solutionGraph);
    }

    public override double GetCurrentConsumption(ISolutionGraph solutionGraph, NetworkInterface networkInterface)
    {
        return GetCurrentConsumptionInRack(solutionGraph, networkInterface);
    }
    
    public override double GetCurrentConsumptionMax(ISolutionGraph solutionGraph, NetworkInterface networkInterface)
    {
        return GetCurrentConsumptionInRackMax(solutionGraph, networkInterface);
    }

    private bool IsPowerSupply(Article article)
    {
        return ProductService.IsMemberOfArticleGroup(article.Mlfb, "PowerSupply");
    }

    /// <summary>
    /// CPU and IM modules count as 1L consumers without any catalog check. Other articles count
    /// only if the product data value CurrentConsumptionMax is above 0, so a zero value excludes
    /// them.
    /// </summary>
    public override bool IsSuppliedBy1L(ISolutionGraph solutionGraph, Article article)
    {
        if (CanHaveInterface1L(article))
        {
            return true;
        }

        return GetDoubleFromProductData(article, "CurrentConsumptionMax") > 0;
    }

    public override bool IsSuppliedBy2L(ISolutionGraph solutionGraph, Article article)
    {
        return false;
    }

    public override bool IsSupplyFor1L(ISolutionGraph solutionGraph, Article article)
    {
        return IsPowerSupply(article);
    }

    public override bool NeedsNetworkInterface1L(ISolutionGraph solutionGraph, Article article)
    {
        // Materialized because the list is scanned twice: once for power supplies and once for the
        // first CPU or IM.
        var modules = GetAllPluggedModules(solutionGraph, article).ToList();
        if (modules.Any(IsPowerSupply))
        {
            return false;
        }

        // Only the first CPU or IM, in the order the racks are enumerated, gets the interface. For
        // example, with a CPU followed by two IMs, only the CPU returns true. With neither
        // present, connectorModule is null and the comparison is false.
        var connectorModule = modules.FirstOrDefault(CanHaveInterface1L);
        return article == connectorModule;
    }
}
