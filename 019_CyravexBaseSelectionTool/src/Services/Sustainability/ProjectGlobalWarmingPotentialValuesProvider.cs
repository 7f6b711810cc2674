/*
 * Builds the sustainability summary for the whole project. Every Article in the solution graph
 * goes to the article provider, which drops pseudo-articles and merges rows per Mlfb. The result
 * is wrapped with four localized column titles and four culture-formatted sums. Unlike the device
 * summary it has no link and no null return.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Base.SelectionTool.Services.Sustainability;

public sealed class ProjectGlobalWarmingPotentialValuesProvider(
    ISolutionGraph solutionGraph,
    IArticlesGlobalWarmingPotentialValuesProvider articlesGlobalWarmingProvider,
    Locale.ILocaleAppComponent localeAppComponent,
    IProductService productService) : IProjectGlobalWarmingPotentialValuesProvider
{
    private readonly ISolutionGraph _solutionGraph = solutionGraph;
    private readonly IArticlesGlobalWarmingPotentialValuesProvider _articlesGlobalWarmingProvider = articlesGlobalWarmingProvider;
    private readonly Locale.ILocaleAppComponent _localeAppComponent = localeAppComponent;
    private readonly IProductService _productService = productService;


    public ProjectGlobalWarmingPotential GetProjectGlobalWarmingPotential()
    {
        // Articles come from the whole graph, not one device, so articles with the same Mlfb in
        // several devices end up in one merged row.
        var articles = _solutionGraph.GetIdentifiables<Article>();
        var articleGlobalWarmingPotentials =
            _articlesGlobalWarmingProvider.GetArticlesGlobalWarmingPotentials(articles);
        // Titles use each descriptor's Id with the current culture, while the values use its Key.
        // Each sum runs over the merged rows, so order quantities are already included.
        return new ProjectGlobalWarmingPotential
        {
            ArticleGlobalWarmingPotentials = articleGlobalWarmingPotentials,
            Titles = new GlobalWarmingPotentialTitles
            {
                SumOfGlobalWarmingPotentialTotalTitle = _productService. GetTechnicalText(
                    SustainabilityPmds.PotentialTotal.Id, _localeAppComponent.CurrentCulture),
                SumOfGlobalWarmingPotentialDuringProductionTitle = _productService.GetTechnicalText(
                    SustainabilityPmds.PotentialProduction.Id, _localeAppComponent.CurrentCulture),
                SumOfGlobalWarmingPotentialDuringOperationTitle = _productService.GetTechnicalText(
                    SustainabilityPmds.PotentialOperation.Id, _localeAppComponent.CurrentCulture),
                SumOfGlobalWarmingPotentialAtTheEndOfLifeCycleTitle = _productService.GetTechnicalText(
                    SustainabilityPmds.PotentialLifeCycle.Id, _localeAppComponent.CurrentCulture)
            },
            SumOfGlobalWarmingPotentialTotal = articleGlobalWarmingPotentials.CalculateSumOf(
                x => x.GlobalWarmingPotentialTotalWithUnit, _localeAppComponent.CurrentCulture),
            SumOfGlobalWarmingPotentialDuringOperation = articleGlobalWarmingPotentials.CalculateSumOf(
                x => x.GlobalWarmingPotentialDuringOperationWithUnit, _localeAppComponent.CurrentCulture),
            SumOfGlobalWarmingPotentialDuringProduction = articleGlobalWarmingPotentials.CalculateSumOf(
                x => x.GlobalWarmingPotentialDuringProductionWithUnit, _localeAppComponent.CurrentCulture),
            SumOfGlobalWarmingPotentialAtTheEndOfLifeCycle = articleGlobalWarmingPotentials.CalculateSumOf(
                x => x.GlobalWarmingPotentialAtTheEndOfLifeCycleWithUnit, _localeAppComponent.CurrentCulture)
        };
    }
}
