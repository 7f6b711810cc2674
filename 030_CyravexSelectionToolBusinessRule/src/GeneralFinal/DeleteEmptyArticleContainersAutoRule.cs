/*
 * Removes article containers that hold neither articles nor order deltas. When waits until a
 * passed fact for DeleteContextlessOrderDeltasAutoRule exists, so containers emptied by that
 * rule's removals count as empty. It always skips "OrderCountChanges" containers. Then removes
 * every recorded container from the globally resolved graph and inserts its own passed fact.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Shared.Attributes;

namespace Cyravex.SelectionTool.Business.Rules.GeneralFinal;

[RulePriority(96)]
[AutoRule]
public class DeleteEmptyArticleContainersAutoRule : BaseDeviceAutoRule
{
    public override void Then()
    {
        base.Then();

        var solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();

        // A missing global graph stops the rule with an exception instead of silently skipping the
        // cleanup.
        if (solutionGraph == null)
            throw new NullReferenceException(nameof(solutionGraph));

        foreach (var item in GetWhenResultObjects<ArticleContainer>()) solutionGraph.Remove(item);

        FactLocator.Insert(new RulePassedFact<DeleteEmptyArticleContainersAutoRule>(), this);
    }

    public override bool When()
    {
        if (!base.When()) return false;

        // Until the order-delta cleanup has reported success, When returns false and nothing is
        // recorded.
        if (FactLocator.Resolve<IRulePassedFact<DeleteContextlessOrderDeltasAutoRule>>(this).FirstOrDefault() == null)
            return false;

        var solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();

        if (solutionGraph == null)
            throw new NullReferenceException(nameof(solutionGraph));

        var articleContainers = solutionGraph.GetArticleContainers();

        foreach (var container in articleContainers)
        {
            if (container.ContainerType == "OrderCountChanges") continue;

            // Both regular articles and order deltas count as content, so a container holding only
            // deltas is kept.
            var articles = solutionGraph.GetArticles<Article>(container)
                .Union(solutionGraph.GetOrderDeltas(container));

            if (articles.Any()) continue;

            WhenResults.Add(new RuleConstraint(container, this));
        }

        return true;
    }
}
