/*
 * Finds articles of type M whose fixed price has price type LN and, in the repair step, changes
 * that price's type to L. When1 skips the whole check when no product type is selected in the
 * global graph and records each matching article as a constraint. Then1 looks the price up again
 * through PriceHelper for every recorded article.
 */
using Cyravex.Business.ProductDefinition.Exceptions;
using Cyravex.Business.ProductDefinition.Helper;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.Article;
using Cyravex.Business.ProductDefinition.Model.Prices;
using Cyravex.Business.ProductDefinition.Rules.Base;
using Cyravex.Rule;
using Cyravex.Rule.Fact;

namespace Cyravex.Business.ProductDefinition.Rules.Auto.Articles;

public class RepairPlainArticlePricesRule : BaseBusinessRule
{
    public override void Then1()
    {
        foreach (var article in WhenResults
                               .Select(result => result.Object as Article)
                               .Where(x => x != null))
        {
            // When1 only recorded articles whose single fixed price is of type LN, so this lookup
            // by LN is expected to find that price.
            PriceHelper.GetFixedPriceForElement(
                FactLocator.ResolveGlobal<IProductDefinitionGraph>(),
                article!,
                PriceType.LN)!.PriceType = PriceType.L;
        }
    }


    public override bool When1()
    {
        var articlesFact = FactLocator.Resolve<ObjectsFact<Article>>(this).FirstOrDefault();

        if (articlesFact == null)
            return false;

        var productDefinitionGraph = FactLocator.ResolveGlobal<IProductDefinitionGraph>();

        if (productDefinitionGraph.GetSelectedProductType() == null)
            return false;
        
        foreach (var article in articlesFact.Objects.Where(a => a.ArticleType == ArticleTypes.M))
        {
            var allPrices = PriceHelper.GetFixedPricesForElement(productDefinitionGraph, article).ToList();

            // Two or more fixed prices on an M article abort the whole check with an exception
            // carrying the first price. An article with no price is left unflagged.
            if (allPrices.Count() > 1)
            {
                throw new TypeGraphIsInconsistentException("Only one price element was expected", allPrices.First());
            }

            
            if (allPrices.FirstOrDefault(price =>
                                             price.PriceType == PriceType.LN) !=
                null)
                WhenResults.Add(new RuleConstraint(article, this));
        }

        if (WhenResults.Any())
            return true;

        return false;
    }
}
