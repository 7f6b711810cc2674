// ICatalogFactory: the interface that DefaultCatalogFactory implements and its callers use (missing from the first commit).
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleSelector.Models;

public interface ICatalogFactory
{
    string LookUpId { get; }
    bool HasArticles { get; }
    IEnumerable<string> AllMlfbs();
    IEnumerable<CatalogItem> GetRootChildren();
    IEnumerable<CatalogItem> GetChildren(CatalogItem parent);
}
