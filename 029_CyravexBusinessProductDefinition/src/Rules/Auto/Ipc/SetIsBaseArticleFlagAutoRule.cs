/*
 * Marks the articles that stand for Ipc product type groups as base articles. When1 needs an Ipc
 * product definition with no product type selected. It turns every article whose Text equals the
 * name of a group flagged as ProductType into a constraint. Then1 sets IsBaseArticle to true on
 * each such article that has no IsBaseArticle property yet, and logs a warning for it.
 */
using Cyravex.Collections.Generic;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.Article;
using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.Business.ProductDefinition.Rules.Base;
using Cyravex.Logging;
using Cyravex.Rule;
using Cyravex.Rule.Fact;

namespace Cyravex.Business.ProductDefinition.Rules.Auto.Ipc;

/// <summary>
/// AutoRule to set default base article flag for ipc base articles
/// </summary>
public class SetIsBaseArticleFlagAutoRule : BaseRule
{
    /// <inheritdoc />
    public override void Then1()
    {
        foreach (var whenResult in WhenResults)
        {
            var article = whenResult.Object as Article;

            if (article == null)
            {
                continue;
            }

            // An existing value, including "False", is left unchanged.
            if (article.GetProperty("IsBaseArticle") != null)
            {
                continue;
            }

            article.SetProperty("IsBaseArticle", bool.TrueString, false);

            GLog.Warning(this, $"IsBaseArticle flag added for IPC base article '{article.Name}'");
        }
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

        // A selected product type ends the check with false, so the rule matches only while none
        // is selected.
        if (productDefinitionGraph.GetProductDefinition() == null ||
            productDefinitionGraph.GetSelectedProductType() != null ||
            productDefinitionGraph.GetProductDefinition().ProductFamily != ProductFamilies.Ipc)
        {
            return false;
        }

        var ipcTypeGroups = productDefinitionGraph.GetInputElements<Group>().Where(group => group.ProductType);

        // Each article whose Text equals the Name of any type group gets one constraint, so
        // duplicates in the facts give duplicate constraints.
        var constraints = articles.Where(article => ipcTypeGroups.Any(group => group.Name == article.Text))
            .Select(article => new RuleConstraint(article, this))
            .ToList();

        WhenResults.AddRange(constraints);

        return constraints.Any();
    }
}
