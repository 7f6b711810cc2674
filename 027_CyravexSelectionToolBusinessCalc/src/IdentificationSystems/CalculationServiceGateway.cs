/*
 * Supplies gateway-specific calculations on top of the shared identification-systems base, which
 * receives the product service and the "Gateway" article group. Requests for
 * "Limits.CurrentConsumption" are summarized over the articles the base selects for dimensioning.
 * Every other value name goes to the base. The current consumption of a single article is computed
 * by the 24 V DC helper.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.SelectionTool.Business.Calculation.IdentificationSystems;

internal class CalculationServiceGateway : CalculationServiceIdentificationSystemsBase
{
    public CalculationServiceGateway(IProductService productService) : base(productService)
    {
    }

    protected override string DeviceTypeArticleGroup => "Gateway";

    public override CalculationResult CalculateAsResult(string valueName, Device device, ISolutionGraph solutionGraph)
    {
        // The match is exact and case-sensitive, so any other name, including null, falls through
        // to the base implementation.
        if (valueName == "Limits.CurrentConsumption")
        {
            return CalculateCurrentConsumptionSummary(device, solutionGraph);
        }

        return base.CalculateAsResult(valueName, device, solutionGraph);
    }

    private CalculationResult CalculateCurrentConsumptionSummary(Device device, ISolutionGraph solutionGraph)
    {
        // The article list comes from the base class for this device and graph, and the helper
        // then totals their consumption.
        var articles = ArticlesForDimensionCalculation(device, solutionGraph);
        return CalculationHelperDc24V.CalculateCurrentConsumptionSummary(ProductService, articles, false);
    }

    public override CurrentConsumptionInfo CalculateCurrentConsumption(Article article,
        ISolutionGraph solutionGraph)
    {
        // The single-article maximum is calculated first and then turned into a normal value, so
        // the solution graph plays no part here.
        return CalculationHelperDc24V.CalculateNormalFromMax(
            CalculationHelperDc24V.CalculateCurrentConsumptionForSingleArticle(ProductService, article));
    }
}
