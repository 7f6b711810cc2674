using Cyravex.Rule;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Collections;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Rules.GeneralFinal;

/// <summary>
/// Optimizes the order quantity of articles so that all packings can be used at best.
/// </summary>
public class OptimizeArticleOrderQuantitiesAutoRule : BaseDeviceRule
{
    private const string OptimizedArticles = "OptimizedArticles";
    
    public OptimizeArticleOrderQuantitiesAutoRule()
    {
        RuleType = Rule.RuleTypes.Auto;
    }

    public ArticleContainer Container { get; set; }

    /// <summary>
    ///     Creates a new OrderDelta.
    /// </summary>
    /// <param name="mlfbGroup">The mlfb group.</param>
    /// <param name="mlfb">The mlfb.</param>
    /// <param name="unusedQuantity">The unused quantity.</param>
    private static OrderDelta CreateNewOrderDelta(IGrouping<string, Article> mlfbGroup, string mlfb, int unusedQuantity)
    {
        return new OrderDelta(mlfb)
        {
            Number = unusedQuantity,
            ProposedOrderQuantity = 0,
            EcString = mlfbGroup.Key,
            IsOrder = true
        };
    }

    /// <summary>
    ///     Gets the ec string.
    /// </summary>
    /// <param name="article">The article.</param>
    private string GetEcString(Article article)
    {
        // Articles are grouped by Mlfb plus their raw ec rows, so the same Mlfb with different ec
        // rows is optimized separately.
        return article.Mlfb + ";" + article.GetEcRowsAsRawText();
    }

    /// <summary>
    ///     Gets the minimum mall order quantity.
    /// </summary>
    /// <param name="mlfb">The mlfb.</param>
    /// <param name="proposedOrderQuantity">The order quantity.</param>
    /// <param name="isMoq">The is moq.</param>
    private int GetMinimumMallOrderQuantity(string mlfb, int proposedOrderQuantity, bool isMoq)
    {
        if (!isMoq)
        {
            return ProductService.GetArticlePropertyValue(mlfb, ArticleProperties.Keys.PackagingUnit).AsInt();
        }

        ValueWithUnit minimumMallOrderQuantity = ProductService.GetArticlePropertyValue(mlfb, ArticleProperties.Keys.MinProposedOrderQuantity);
        
        if (minimumMallOrderQuantity.IsNull)
        {
            // With no minimum property, 1 is returned, which makes every order a multiple and
            // keeps the modulo from dividing by zero.
            return 1;
        }
        
        // With zero ordered, the plain minimum is returned, so the modulo below gives the full
        // minimum and no delta is created.
        if (proposedOrderQuantity == 0)
        {
            return minimumMallOrderQuantity.AsInt();
        }
        
        ValueWithUnit priceQuantityUnit = ProductService.GetArticlePropertyValue(mlfb, ArticleProperties.Keys.PriceQuantityUnit);
        if (!priceQuantityUnit.IsNull && priceQuantityUnit.ToString() != "ST")
        {
            return minimumMallOrderQuantity.AsInt();
        }

        // The order is rounded up to a multiple of the minimum. For example, q=23 and minimum 10
        // give 30. Quantities in a unit other than pieces get just the minimum.
        return (int)Math.Ceiling(proposedOrderQuantity / minimumMallOrderQuantity.AsDouble()) * minimumMallOrderQuantity.AsInt();
    }

    /// <summary>
    ///     Gets the or create article container for manufactured articles.
    /// </summary>
    private ArticleContainer GetOrCreateArticleContainerForOptimizedArticles()
    {
        ArticleContainer articleContainer = SolutionGraph.GetArticleContainer(OptimizedArticles);
        if (null == articleContainer)
        {
            articleContainer = SolutionFactory.CreateArticleContainer(OptimizedArticles);
            SolutionGraph.GetSolution().Add(articleContainer, SolutionGraph);
        }
            
        return articleContainer;
    }

    /// <summary>
    ///     Gets the order quantity.
    /// </summary>
    /// <param name="mlfbGroup">The mlfb group.</param>
    private int GetOrderQuantity(IEnumerable<Article> mlfbGroup)
    {
        // Existing deltas count their Number and ordinary articles count their proposed quantity,
        // so deltas are part of the sum.
        return mlfbGroup.Sum(item => { return item is OrderDelta item1 ? item1.Number : item.ProposedOrderQuantity; });
    }

    /// <summary>
    ///     Handles an existing mall order delta. If no new order delta is needed
    ///     the existing one is deleted.
    /// </summary>
    /// <param name="delta">The delta.</param>
    /// <param name="unusedQuantity">The wasted quantity.</param>
    /// <param name="requiredMallQuantity">The minimum synthetical packing quantity.</param>
    /// <param name="sum"></param>
    /// <param name="isMoq"></param>
    private bool HandleExistingDelta(OrderDelta delta, int unusedQuantity, int requiredMallQuantity, int sum, bool isMoq)
    {
        if (null == delta) return false;

        // An unchanged delta is left alone. True is returned whenever a delta existed, so no
        // second delta is created for the group.
        if (delta.Number == unusedQuantity) return true;

        // For packs, a zero or full-pack remainder means no top-up, so the delta is removed.
        // Otherwise its number is updated.
        if (!isMoq && (unusedQuantity == 0 || unusedQuantity == requiredMallQuantity))
        {
            SolutionGraph.RemoveOrderDelta(delta);
        }
        else if (!isMoq)
        {
            delta.Number = unusedQuantity;
        }

        // For a minimum order quantity, the delta is removed once the real demand reaches the
        // minimum.
        if (isMoq && (sum >= requiredMallQuantity || requiredMallQuantity == unusedQuantity))
        {
            SolutionGraph.RemoveOrderDelta(delta);
        }
        else if (isMoq)
        {
            delta.Number = unusedQuantity;
        }

        return true;
    }

    private bool HasMinProposedOrderQuantity(Article article)
    {
        return OrderHelper.GetMinProposedOrderQuantityValue(ProductService, article.Mlfb) > 1;
    }

    private bool IsArticleInPackage(Article article)
    {
        return ProductService.GetArticlePropertyValue(article.Mlfb, ArticleProperties.Keys.PackagingUnit) >
               1.As(Unit.Number);
    }

    /// <summary>
    ///     Takes a list of articles and optimizes the wasted quantity between
    ///     the articles with same ecstrings and creates new order deltas or changes
    ///     existing ones.
    /// </summary>
    /// <param name="articles"></param>
    /// <param name="isMoq"></param>
    private void Optimize(IEnumerable<Article> articles, bool isMoq)
    {
        List<IGrouping<string, Article>> ecStringGroups =
            articles.GroupBy(GetEcString).ToList();

        var articleOrderDeltas = SolutionGraph.GetOrderDeltas(Container).ToList();

        foreach (IGrouping<string, Article> ecStringGroup in ecStringGroups)
        {
            string mlfb = ecStringGroup.First().Mlfb;

            OrderDelta delta =
                articleOrderDeltas.FirstOrDefault(x =>
                    x.EcString == ecStringGroup.Key);

            IEnumerable<Article> ecStringGroupOrders = ecStringGroup.Where(x => x.IsOrder);

            // The quantity of an existing delta is subtracted, so it is not counted as real demand
            // when it is recomputed.
            var orderQuantity = (delta == null) ? GetOrderQuantity(ecStringGroupOrders) : GetOrderQuantity(ecStringGroupOrders) - delta.Number;
            var minimumMallOrderQuantity = GetMinimumMallOrderQuantity(mlfb, orderQuantity, isMoq);

            //HandleExistingDelta only works with the new delta!

            if (orderQuantity < 0)
            {
                HandleExistingDelta(delta, unusedQuantity: 0, requiredMallQuantity: 0, sum: 0, isMoq: true);
                continue;
            }

            // Here, m is the packaging unit or minimum quantity and q is the order. With m=10 and
            // q=23, this gives 7. With q=20, it gives 10, which equals m and means no top-up is
            // needed.
            var unusedQuantity = minimumMallOrderQuantity - orderQuantity % minimumMallOrderQuantity;
            
            if (HandleExistingDelta(delta, unusedQuantity, minimumMallOrderQuantity, orderQuantity, isMoq))
            {
                continue;
            }

            //Packs
            if (!isMoq && unusedQuantity != minimumMallOrderQuantity)
            {
                //Add OrderDelta, not higher than MOQ
                WhenResults.Add(new RuleConstraint(CreateNewOrderDelta(ecStringGroup, mlfb, unusedQuantity), this));
            }

            //MOQ
            if (isMoq && orderQuantity < minimumMallOrderQuantity && orderQuantity != 0)
            {
                //Add OrderDelta, not higher than MOQ
                WhenResults.Add(new RuleConstraint(CreateNewOrderDelta(ecStringGroup, mlfb, unusedQuantity), this));
            }
        }
    }

    
    /// <summary>
    ///     Optimizes all articles with min order quantity.
    /// </summary>
    /// <param name="graph"></param>
    private void OptimizeArticlesWithMinOrderQuantity(ISolutionGraph graph)
    {
        var articlesWithMinOrderQuantity = graph.GetIdentifiables<Article>().Where(HasMinProposedOrderQuantity).ToList();
        if (articlesWithMinOrderQuantity.Any())
        {
            Optimize(articlesWithMinOrderQuantity, true);
        }
    }
    
    /// <summary>
    ///     Optimizes packs.
    /// </summary>
    /// <param name="graph"></param>
    private void OptimizePacks(ISolutionGraph graph)
    {
        var articlesInPack = graph.GetIdentifiables<Article>().Where(IsArticleInPackage).ToList(); 
        if (articlesInPack.Any())
        {
            Optimize(articlesInPack, false);
        }
    } 

    public override void Then()
    {
        base.Then();
        IEnumerable<OrderDelta> whenResultObjects = GetWhenResultObjects<OrderDelta>();
        // Single assumes When added exactly one container constraint.
        ArticleContainer container = GetWhenResultObjects<ArticleContainer>().Single();
        whenResultObjects.ForEach(orderDelta => { SolutionGraph.AddOrderDelta(container, orderDelta); });

        MarkAsDone<OptimizeArticleOrderQuantitiesAutoRule>();
    }

    public override bool When()
    {
        ISolutionGraph? graph = FactLocator.ResolveGlobal<ISolutionGraph>();
        ArgumentNullException.ThrowIfNull(graph, "solutionGraph");
        
        
        // The container is created in When, which changes the graph even if Then never runs.
        Container = GetOrCreateArticleContainerForOptimizedArticles();
        WhenResults.Add(new RuleConstraint(Container, this));

        // Packs run before minimum order quantities. Both passes read the same delta list, and new
        // deltas are only added in Then.
        OptimizePacks(graph);
        OptimizeArticlesWithMinOrderQuantity(graph);

        // This always returns true, so the rule fires on every evaluation.
        return true;
    }
}
