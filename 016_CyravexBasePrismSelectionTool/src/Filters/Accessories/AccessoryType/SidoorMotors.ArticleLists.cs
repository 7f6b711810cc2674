// SidoorMotors.RemoveFromArticleLists: the removed accessories are switched off in the article lists of the
// accessories group (missing from the first commit; the door-weight filter calls it beside RemoveFromConditionedActions).
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.Structure;

namespace Cyravex.Base.Prism.SelectionTool.Filters.Accessories.AccessoryType;

internal partial class SidoorMotors
{
    private void RemoveFromArticleLists(ICollection<string> accessoryMlfbsToRemove, IProductDefinitionGraph accessoryTypeGraph,
        global::Cyravex.Business.ProductDefinition.Model.Structure.Group accessoriesGroup)
    {
        if (accessoriesGroup == null) return;

        foreach (var articleOption in accessoryTypeGraph.GetOptionsFromGroup(accessoriesGroup).OfType<ArticleOption>())
        {
            foreach (var value in accessoryTypeGraph.GetOptionValues(articleOption).OfType<ArticleOptionValue>())
            {
                var mlfb = accessoryTypeGraph.GetArticle(value)?.Mlfb;
                if (mlfb != null && accessoryMlfbsToRemove.Contains(mlfb)) DisableArticleOption(value);
            }
        }
    }
}
