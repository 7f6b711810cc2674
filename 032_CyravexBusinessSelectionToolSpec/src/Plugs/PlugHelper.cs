/*
 * Chooses plugs for a port. Candidates are the members common to the port's plug type group, the
 * cable type group and "Plug", reduced by MlfbFilterHelper. FC cable group members are removed
 * when the relevant interface module reports FC plugs as unavailable.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;


namespace Cyravex.Business.SelectionTool.Specific.Plugs;

public static class PlugHelper
{
    /// <summary>
    /// Checks the article itself if it is in the Interfacemodule group, otherwise its parent, and
    /// returns false when there is no parent. Only an explicit false FcPlugsAvailable triggers
    /// filtering; a null value or true does not.
    /// </summary>
    public static bool NeedToFilterFcPlugs(Article article, ISolutionGraph solutionGraph,
        IProductService productService)
    {
        var relevantArticle = article;
        if (!productService.IsMemberOfArticleGroup(relevantArticle.Mlfb, "Interfacemodule"))
        {
            relevantArticle = solutionGraph.GetParent<Article>(article);
            if (relevantArticle == null)
            {
                return false;
            }
        }

        var value = productService.GetPropertyValueById(relevantArticle.Mlfb,
            "FcPlugsAvailable", false);
        return !value.IsNull && !value.AsBool();
    }

    public static List<Plug> GetPossiblePlugs(Port port, string cableTypeGroup,
        IGroupService groupService, ISolutionGraph solutionGraph, IProductService productService)
    {
        var plugs = groupService
            .GetIntersectGroupMembers([port.PlugTypeGroup, cableTypeGroup, "Plug"])
            .ToList();
        plugs = MlfbFilterHelper.ExceptBaseOn(productService, plugs).ToList();
        // The port's source is cast to an identifiable to find the article above it, and that
        // article is checked for FC plug filtering.
        var parent = solutionGraph.GetParent<Article>((IIdentifiable<string>)port.Source);
        if (NeedToFilterFcPlugs(parent, solutionGraph, productService))
        {
            return plugs
                .Where(mlfb => !productService.IsMemberOfArticleGroup(mlfb, "IE_FC_Cable_2x2")
                               && !productService.IsMemberOfArticleGroup(mlfb, "IE_FC_Cable_4x2"))
                .Select(plugMlfb => new Plug(plugMlfb))
                .ToList();
        }

        return plugs
            .Select(plugMlfb => new Plug(plugMlfb))
            .ToList();
    }
}
