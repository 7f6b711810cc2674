/*
 * Supplies the fallback rules for picking a device's main article, used when no more specific
 * strategy claims the device; this class always shows prices and accepts every device.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ProjectDeviceProperties.Model.Strategies;

public class DefaultDevicePropertiesStrategy : DevicePropertiesStrategy
{
    private const string PowerModuleArticleGroupName = "Powermodule";
    private const string PseudoArticleGroupName = "PseudoArticle";
    private readonly IProductService _productService;

    public DefaultDevicePropertiesStrategy(IProductService productService)
    {
        _productService = productService;
    }

    /// <summary>
    /// Candidates are ordered central racks outside the PseudoArticle group, followed by ordered
    /// modules allowed for device creation, and the first candidate not in the Powermodule group
    /// wins. The method falls back to the first ordered article allowed for device creation only
    /// when there is no candidate at all, so a candidate list made only of power modules yields
    /// null.
    /// </summary>
    public override Article GetMainArticle(ISolutionGraph graph, Device device)
    {
        var potentialMainArticles = device.GetArticlesAllWithOrderOnly<Rack>(graph)
            .Where(rack => rack.RackType == "Central" && !_productService.IsMemberOfArticleGroup(rack.Mlfb, PseudoArticleGroupName)).Concat<Article>(device.GetArticlesAllWithOrderOnly<Module>(graph).Where(AllowedForDeviceCreation)).ToList();
        if (potentialMainArticles.Any())
        {
            return potentialMainArticles.FirstOrDefault(article => !_productService.GetArticleGroupNames(article.Mlfb).Contains(PowerModuleArticleGroupName));
        }

        return device.GetArticlesAllWithOrderOnly<Article>(graph).FirstOrDefault(AllowedForDeviceCreation);
    }

    public override bool DisplayPrices(ISolutionGraph graph, Device device)
    {
        return true;
    }

    public override bool IsSuitableFor(Device device)
    {
        return true;
    }

    /// <summary>
    /// An article is excluded when its ArticleNotForDeviceCreation property reads as true.
    /// </summary>
    private bool AllowedForDeviceCreation(Article article)
    {
        return !_productService.GetArticlePropertyValue(article.Mlfb, "ArticleNotForDeviceCreation").AsBool();
    }
}
