/*
 * Removes order deltas that have no matching context. When examines each OrderDelta in the
 * solution graph. It keeps deltas that have no parent, or that sit in an "OrderCountChanges" or
 * "OptimizedArticles" container. It keeps deltas whose container holds regular articles with the
 * same Mlfb, after clamping them. It keeps deltas whose Mlfb equals the Id of a "DriveTrain"
 * network. Every other delta is recorded, and Then removes it from the graph.
 * DeleteEmptyArticleContainersAutoRule only proceeds once a passed fact for this rule exists.
 */
using Cyravex.Business.Rules;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Shared.Attributes;

namespace Cyravex.SelectionTool.Business.Rules.GeneralFinal;

[RulePriority(95)]
[AutoRule]
public class DeleteContextlessOrderDeltasAutoRule : BaseRule
{
    public override void Then()
    {
        base.Then();

        foreach (var orderDelta in GetWhenResultObjects<OrderDelta>()) SolutionGraph.Remove(orderDelta);

        MarkAsDone<DeleteContextlessOrderDeltasAutoRule>();
    }

    public override bool When()
    {
        if (!base.When()) return false;

        foreach (var orderDelta in SolutionGraph.GetIdentifiables<OrderDelta>())
        {
            var container = SolutionGraph.GetParent(orderDelta);

            if (container == null) continue;

            if (container is ArticleContainer articleContainer && articleContainer.ContainerType == "OrderCountChanges")
                continue;

            if (container is ArticleContainer optimizedContainer)
                if (optimizedContainer.ContainerType == "OptimizedArticles")
                    continue;

            var articlesInSameContainer = SolutionGraph.GetChildren<Article>(container)
                .Where(article => article is not OrderDelta && article.Mlfb == orderDelta.Mlfb).ToList();

            if (articlesInSameContainer.Any())
            {
                // The clamp runs inside When, so the graph can change even though this delta is
                // never recorded for removal.
                AdjustDeltaNumber(orderDelta, articlesInSameContainer);
                continue;
            }

            if (NetworkHelper.GetNetworks(SolutionGraph, "DriveTrain")
                .Any(n => n.Id == orderDelta.Mlfb)) continue;

            WhenResults.Add(new RuleConstraint(orderDelta, this));
        }

        return true;
    }

    /// <summary>
    /// Leaves positive deltas alone and limits non-positive ones to minus the total proposed
    /// quantity of the matching articles. Example: quantities 2 and 3 give a total of 5. A delta of
    /// -8 becomes -5, while -3 and 0 stay as they are.
    /// </summary>
    private void AdjustDeltaNumber(OrderDelta delta, IEnumerable<Article> articlesInSameContainer)
    {
        if (delta.Number > 0) return;

        var total = articlesInSameContainer.Sum(x => x.ProposedOrderQuantity);

        if (delta.Number < -total) delta.Number = -total;
    }
}
