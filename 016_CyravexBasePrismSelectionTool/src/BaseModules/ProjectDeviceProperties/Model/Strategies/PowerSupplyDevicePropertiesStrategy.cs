/*
 * Handles the listed power-supply device types. It shows prices and chooses a PowerSupply-group
 * article as the main article.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ProjectDeviceProperties.Model.Strategies;

internal class PowerSupplyDevicePropertiesStrategy : DevicePropertiesStrategy
{
    private readonly IProductService _productService;

    public PowerSupplyDevicePropertiesStrategy(IProductService productService)
    {
        _productService = productService;
    }

    public override bool DisplayPrices(ISolutionGraph graph, Device device)
    {
        return true;
    }

    public override Article GetMainArticle(ISolutionGraph graph, Device device)
    {
        var articles = device.GetArticlesAllWithOrderOnly<Article>(graph).ToList();

        // Takes the first ordered article in the PowerSupply group, otherwise the first ordered
        // article, otherwise null for a device with no ordered articles. For example, if a
        // device's ordered articles are an accessory followed by a supply, the supply is returned.
        return articles.FirstOrDefault(a =>
                   _productService.IsMemberOfArticleGroup(a.Mlfb, "PowerSupply")) ??
               articles.FirstOrDefault();
    }

    public override bool IsSuitableFor(Device device)
    {
        // Matching is an exact string comparison against this fixed list. A type id that is not
        // listed falls through to later strategies or the default.
        switch (device.DeviceTypeId)
        {
            case "LogoPower":
            case "SitopLite":
            case "SitopCompact":
            case "SitopModular":
            case "SitopPsu4200":
            case "SitopPsu6200":
            case "SitopPsu8400":
            case "SitopPsu8600":
            case "SitopDcConverter":
            case "SitopSmart":
            case "SitopSpecialDesign":
            case "SitopSystem":
                return true;
            default:
                return false;
        }
    }
}
