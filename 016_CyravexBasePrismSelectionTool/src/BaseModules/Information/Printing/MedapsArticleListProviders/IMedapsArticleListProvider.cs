// IMedapsArticleListProvider: the article-list provider that the Medaps providers implement (missing from the first commit).
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing.ValueObjects;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing.MedapsArticleListProviders;

public interface IMedapsArticleListProvider
{
    IEnumerable<ArticleCatalogLeaf> ProduceArticleList(ICatalogItem catalogItem);
}
