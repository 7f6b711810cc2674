// Missing from the first commit: caches ArticleImages.xml as the image properties of each article (order number), without the ignored articles.
using System.Collections.Generic;
using Cyravex.Base.Services.Resources;
using Cyravex.SelectionTool.Platform.Data.XmlDatabaseService.Schemas;

namespace Cyravex.SelectionTool.Platform.Data.XmlDatabaseService.Caches;

internal class ArticleImagesCache : XmlDatabaseServiceCache<Dictionary<string, IList<ArticleImagesArticleImage>>>
{
    public ArticleImagesCache(IXmlResourceService xmlResourceService, IReadOnlyCollection<string> ignoredIds)
        : base(xmlResourceService, ignoredIds)
    {
    }

    protected override Dictionary<string, IList<ArticleImagesArticleImage>> GetContent()
    {
        var cache = new Dictionary<string, IList<ArticleImagesArticleImage>>();
        AddToCache(cache, FilterByIgnoredIds(LoadXmlSchemaFile<ArticleImages>(XmlSchemas.ArticleImages).ArticleImage, item => item.Mlfb), item => GetInterned(item.Mlfb));
        return cache;
    }
}
