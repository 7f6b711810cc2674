/*
 * Turns a list of articles into one sustainability row per distinct order number. Pseudo-articles
 * are dropped, the rest are grouped by Mlfb with their quantities summed, and each of the four
 * potentials is read from the product service and scaled by that sum. A stored value of exactly 0
 * kg counts as missing, not as zero. Each row also carries the localized designation and the
 * environmental declaration link.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;


namespace Cyravex.Base.SelectionTool.Services.Sustainability;

public sealed class ArticlesGlobalWarmingPotentialValuesProvider(
    IProductService productService,
    ISustainabilityUrlProvider sustainabilityUrlProvider,
    Locale.ILocaleAppComponent localeAppComponent) : IArticlesGlobalWarmingPotentialValuesProvider
{
    private readonly IProductService _productService = productService;
    private readonly ISustainabilityUrlProvider _sustainabilityUrlProvider = sustainabilityUrlProvider;
    private readonly Locale.ILocaleAppComponent _localeAppComponent = localeAppComponent;

    public List<ArticleGlobalWarmingPotential> GetArticlesGlobalWarmingPotentials(IEnumerable<Article> articles)
    {
        // Example: two articles with the same Mlfb and quantities 2 and 3 give one row with Count
        // 5, and each of its potentials is multiplied by 5.
        return articles
            .Where(article => !_productService.IsMemberOfArticleGroup(article.Mlfb, "PseudoArticle"))
            .GroupBy(a => a.Mlfb)
            .Select(g => ToGlobalWarmingPotential(g.Key, GetProposedOrderQuantity(g)))
            .ToList();
    }

    private ArticleGlobalWarmingPotential ToGlobalWarmingPotential(string mlfb, int orderQuantity)
    {
        return new ArticleGlobalWarmingPotential
        {
            GlobalWarmingPotentialTotalWithUnit =
                GetPotentialValueWithUnit(mlfb, orderQuantity, SustainabilityPmds.PotentialTotal),
            GlobalWarmingPotentialDuringProductionWithUnit =
                GetPotentialValueWithUnit(mlfb, orderQuantity, SustainabilityPmds.PotentialProduction),
            GlobalWarmingPotentialDuringOperationWithUnit =
                GetPotentialValueWithUnit(mlfb, orderQuantity, SustainabilityPmds.PotentialOperation),
            GlobalWarmingPotentialAtTheEndOfLifeCycleWithUnit =
                GetPotentialValueWithUnit(mlfb, orderQuantity, SustainabilityPmds.PotentialLifeCycle),
            Epd = _sustainabilityUrlProvider.GetArticleSustainabilityUrlEnvironmentalDeclarationById(mlfb),
            Mlfb = mlfb,
            Designation = _productService.GetIdText(mlfb, _localeAppComponent.CurrentCulture, false),
            Count = orderQuantity
        };
    }

    private Cyravex.Shared.Units.ValueWithUnit GetPotentialValueWithUnit(string mlfb, int orderQuantity,
        Pmd potentialTypeKey)
    {
        var potentialValue = GetValueById(mlfb, potentialTypeKey);
        // Null values skip the scaling and are returned unchanged.
        if (!potentialValue.IsNull)
        {
            potentialValue *= Cyravex.Shared.Units.ValueWithUnit.Create(orderQuantity, Cyravex.Shared.Units.Unit.Number);
        }

        return potentialValue;
    }

    private Cyravex.Shared.Units.ValueWithUnit GetValueById(string mlfb, Pmd pmdKey)
    {
        var valueWithUnit = _productService.GetPropertyValueById(mlfb, pmdKey.Key, true);
        // Zero in kilograms is swapped for a kilogram null value, so GetPotentialValueWithUnit
        // passes it through without multiplying.
        if (Shared.Units.ValueWithUnitExtensions.As(0, Shared.Units.Unit.KiloGram) == valueWithUnit)
        {
            return Shared.Units.ValueWithUnit.CreateNull(Shared.Units.Unit.KiloGram);
        }

        return valueWithUnit;
    }

    /// <summary>
    /// Order deltas add their Number; every other article adds its ProposedOrderQuantity.
    /// </summary>
    private static int GetProposedOrderQuantity(IEnumerable<Article> articles) =>
        articles.Sum(a => a is OrderDelta delta ? delta.Number : a.ProposedOrderQuantity);
}
