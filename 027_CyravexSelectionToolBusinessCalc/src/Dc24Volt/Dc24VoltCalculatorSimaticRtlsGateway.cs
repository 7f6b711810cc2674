/*
 * Sums 24 V current for a device over its gateways, an article being a gateway when its catalog
 * places it in both the SimaticRtls and Gateway groups. For an interface, it collects the device's
 * articles through GetArticlesAllWithOrderOnly, keeps the gateways and adds up their 1L currents
 * from the base class. For a single article, a non-gateway counts as 0. Gateways need a 1L
 * interface, even though no article is reported as supplied by 1L or as a supply for 1L.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.SelectionTool.Business.Calculation.Dc24Volt;



internal class Dc24VoltCalculatorSimaticRtlsGateway : Dc24VoltCalculatorBase
{
    public Dc24VoltCalculatorSimaticRtlsGateway(IProductService productService) : base(productService)
    {
    }
    
    public override bool AreCurrentsDefinedByUser => false;

    public override bool SupportsDetailedCalculation(Device device)
    {
        return false;
    }

    private IEnumerable<Article> GetConsumers(ISolutionGraph solutionGraph, NetworkInterface networkInterface)
    {
        return solutionGraph.GetDevice(networkInterface)
            .GetArticlesAllWithOrderOnly<Article>(solutionGraph)
            .Where(IsGateway);
    }

    public override double GetCurrentConsumption(ISolutionGraph solutionGraph, NetworkInterface networkInterface)
    {
        // Two gateways of 0.2 A each give 0.4 A; with no gateway the sum is 0.
        return GetConsumers(solutionGraph, networkInterface)
            .Select(GetCurrentConsumption1L)
            .DefaultIfEmpty(0)
            .Sum();
    }
    
    public override double GetCurrentConsumption(ISolutionGraph solutionGraph, Article articleInSegment)
    {
        if (!IsGateway(articleInSegment))
        {
            return 0d;
        }
        
        return GetCurrentConsumption1L(articleInSegment);
        
    }

    public override double GetCurrentConsumptionMax(ISolutionGraph solutionGraph, NetworkInterface networkInterface)
    {
        // Uses the same selection as GetCurrentConsumption but adds up the maximum 1L current of
        // each gateway.
        return GetConsumers(solutionGraph, networkInterface)
            .Select(consumer => GetCurrentConsumptionMax1L(consumer, solutionGraph))
            .DefaultIfEmpty(0)
            .Sum();
    }

    private bool IsGateway(Article article)
    {
        // Both groups are required, so an article in only one of them is not a gateway.
        return ProductService.IsMemberOfArticleGroup(article.Mlfb, "SimaticRtls") && ProductService.IsMemberOfArticleGroup(article.Mlfb, "Gateway");
    }

    public override bool IsSuppliedBy1L(ISolutionGraph solutionGraph, Article article)
    {
        return false;
    }

    public override bool IsSupplyFor1L(ISolutionGraph solutionGraph, Article article)
    {
        return false;
    }

    public override bool NeedsNetworkInterface1L(ISolutionGraph solutionGraph, Article article)
    {
        return IsGateway(article);
    }
}
