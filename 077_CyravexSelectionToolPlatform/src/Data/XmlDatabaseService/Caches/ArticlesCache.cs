// Missing from the first commit: caches Articles.xml as the type code of each article (order number), without the ignored articles.
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Services.Resources;
using Cyravex.SelectionTool.Platform.Data.XmlDatabaseService.Schemas;

namespace Cyravex.SelectionTool.Platform.Data.XmlDatabaseService.Caches;

internal class ArticlesCache : XmlDatabaseServiceCache<Dictionary<string, string>>
{
    public ArticlesCache(IXmlResourceService xmlResourceService, IReadOnlyCollection<string> ignoredIds)
        : base(xmlResourceService, ignoredIds)
    {
    }

    protected override Dictionary<string, string> GetContent()
    {
        return FilterByIgnoredIds(LoadXmlSchemaFile<Articles>(XmlSchemas.Articles).Article, article => article.Mlfb)
            .ToDictionary(article => GetInterned(article.Mlfb), article => GetInterned(article.Type));
    }
}
