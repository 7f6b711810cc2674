// ICatalogFactory: the interface that DefaultCatalogFactory implements and its callers use (missing from the first commit).
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleSelector.Models;

public interface ICatalogFactory
{
    string LookUpId { get; }
    bool HasArticles { get; }
    IEnumerable<string> AllMlfbs();
    IEnumerable<CatalogItem> GetRootChildren();
    IEnumerable<CatalogItem> GetChildren(CatalogItem parent);
}
