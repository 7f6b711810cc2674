/*
 * Removes the "EquipmentLabel" property from every article in the solution graph that belongs to
 * the "PseudoArticle" group. When sets the done flag and passes whenever the base check does. Then
 * scans the whole graph rather than single devices.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.GeneralFinal.EquipmentIdentifier.Auto;

/// <summary>
/// Diese Rule initiiert, dass die Pseudoartikel in keiner Geräteausweisung dargestellt werden.
/// </summary>
public class RemoveEquipmentIdentifierFromPseudoArticlesAutoRule : BaseDeviceAutoRule
{
    /// <inheritdoc />
    public RemoveEquipmentIdentifierFromPseudoArticlesAutoRule()
    {
        RuleType = "Auto";
    }

    private IEnumerable<Article> GetAllPseudoArticle()
    {
        // Lazy sequence over all articles of the whole graph, evaluated again each time it is
        // enumerated.
        return SolutionGraph.GetIdentifiables<Article>().Where(IsPseudoArticle);
    }

    private bool IsPseudoArticle(Article article)
    {
        // Group membership is looked up by the article's Mlfb, not by the article object.
        return ProductService.IsMemberOfArticleGroup(article.Mlfb, "PseudoArticle");
    }

    /// <inheritdoc />
    public override void Then()
    {
        base.Then();

        foreach (var pseudoArticle in GetAllPseudoArticle())
        {
            pseudoArticle.RemoveProperty("EquipmentLabel");
        }
    }

    /// <inheritdoc />
    public override bool When()
    {
        if (!base.When())
            return false;
        // The flag is set in When, before Then has removed anything.
        MarkAsDone<RemoveEquipmentIdentifierFromPseudoArticlesAutoRule>();
        return true;
    }
}
