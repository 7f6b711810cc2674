/*
 * Lists the articles of one device type as ProductLineArticle objects. Each article carries four
 * article-group flags read from the product service. The service is resolved through the resolver
 * on every Articles call rather than held in a field.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Plugin;

namespace Cyravex.ApplicationWizard.Data;

/// <summary>
/// The articles of one device type from the product catalog, classified by their article groups
/// ("Cpu", "MemoryCard", "Siplus", "Software").
/// </summary>
public abstract class ProductLine
{
    private readonly IResolver _resolver;
    private readonly string _deviceTypeId;

    protected ProductLine(IResolver resolver, string deviceTypeId)
    {
        _resolver = resolver;
        _deviceTypeId = deviceTypeId;
    }

    public IEnumerable<ProductLineArticle> Articles()
    {
        var productService = _resolver.Resolve<IProductService>();
        // Select is deferred, so the four group checks run per article only when the result is
        // enumerated, and again on every further enumeration.
        return productService.GetArticlesForDeviceType(_deviceTypeId)
            .Select(mlfb => new ProductLineArticle(
                mlfb,
                productService.IsMemberOfArticleGroup(mlfb, "Cpu"),
                productService.IsMemberOfArticleGroup(mlfb, "MemoryCard"),
                productService.IsMemberOfArticleGroup(mlfb, "Siplus"),
                productService.IsMemberOfArticleGroup(mlfb, "Software")));
    }
}
