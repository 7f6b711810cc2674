/*
 * Handles devices of type RfidSystems. It shows prices and chooses a reader article as the main
 * article.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ProjectDeviceProperties.Model.Strategies;

internal class IdentReaderDevicePropertiesStrategy : DevicePropertiesStrategy
{
    private readonly IProductService _productService;

    public IdentReaderDevicePropertiesStrategy(IProductService productService)
    {
        _productService = productService;
    }

    public override bool DisplayPrices(ISolutionGraph graph, Device device)
    {
        return true;
    }

    /// <summary>
    /// Takes the first ordered article in the Reader group, otherwise the first ordered article of
    /// any kind, otherwise null when the device has none. Unlike the default strategy, it applies
    /// no ArticleNotForDeviceCreation filter.
    /// </summary>
    public override Article GetMainArticle(ISolutionGraph graph, Device device)
    {
        // The list is materialised once, so both searches walk the same list instead of querying
        // the graph twice.
        List<Article> articles = device.GetArticlesAllWithOrderOnly<Article>(graph).ToList();
        Article readerArticle = articles.FirstOrDefault(a => _productService.IsMemberOfArticleGroup(a.Mlfb, "Reader"));
        if (readerArticle != null)
        {
            return readerArticle;
        }
        return articles.FirstOrDefault();
    }

    public override bool IsSuitableFor(Device device)
    {
        return device.DeviceTypeId == "RfidSystems";
    }
}
