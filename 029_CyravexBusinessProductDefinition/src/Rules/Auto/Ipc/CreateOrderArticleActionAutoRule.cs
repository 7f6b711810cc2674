/*
 * Adds a conditioned action that orders the base article of the selected Ipc product type. When1
 * requires at least one article fact, an Ipc product definition with a selected product type, and
 * an article whose Text equals that type's name. It also requires that no product-type-level
 * conditioned action already assigns an article. Then1 looks up the base article through
 * IpcArticleHelper, has the helper create the ordering action and logs a warning.
 */
using Cyravex.Business.ProductDefinition.Helper.Ipc;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.Article;
using Cyravex.Business.ProductDefinition.Model.ConditionedActions;
using Cyravex.Business.ProductDefinition.Rules.Base;
using Cyravex.Graph;
using Cyravex.Logging;
using Cyravex.Rule.Fact;

namespace Cyravex.Business.ProductDefinition.Rules.Auto.Ipc;

/// <summary>
/// AutoRule to create a diagram action for ordering articles in ipc project
/// </summary>
public class CreateOrderArticleActionAutoRule : BaseRule
{
    /// <inheritdoc />
    public override void Then1()
    {
        var graph = FactLocator.ResolveGlobal<IProductDefinitionGraph>();

        // The article is looked up again through the helper instead of reusing the Text match from
        // When1. If the helper yields null, nothing is created or logged.
        var article = IpcArticleHelper.GetBaseArticle(graph, graph.GetSelectedProductType());

        if (article == null)
        {
            return;
        }

        IpcArticleHelper.CreateArticleOrderingConditionedAction(graph, article);

        GLog.Warning(this, $"Conditioned Action for ordering default article added for IPC '{graph.GetSelectedProductType().Name}'");
    }

    /// <inheritdoc />
    public override bool When1()
    {
        var articles = FactLocator.Resolve<ObjectsFact<Article>>(this).SelectMany(fact => fact.Objects);

        if (!articles.Any())
        {
            return false;
        }

        var productDefinitionGraph = FactLocator.ResolveGlobal<IProductDefinitionGraph>();

        // The product definition is checked for null before its ProductFamily is read, so a graph
        // without a definition ends with false.
        if (productDefinitionGraph.GetProductDefinition() == null ||
            productDefinitionGraph.GetSelectedProductType() == null ||
            productDefinitionGraph.GetProductDefinition().ProductFamily != ProductFamilies.Ipc)
        {
            return false;
        }

        var ipcTypeGroup = productDefinitionGraph.GetSelectedProductType();

        // Matching is by exact equality of the article's Text with the selected type's Name; only
        // the first such article counts.
        var article = articles.FirstOrDefault(article => article.Text == ipcTypeGroup.Name);
        if (article == null)
        {
            return false;
        }

        //no order ca needed of article orderable by substitution (== has order ca)
        return !productDefinitionGraph.GetInputElements<ConditionedAction>()
            .Where(ca => ca.DefinedIn == ProductLevels.ProductType)
            .Where(ca => productDefinitionGraph.GetActionExpressions(ca)
                .Any(ae => ae.Operator == ActionOperators.Assign &&
                           productDefinitionGraph.GetOperands(ae)
                               .Any(op => op.Target is Article)))
            .Any();
    }
}
