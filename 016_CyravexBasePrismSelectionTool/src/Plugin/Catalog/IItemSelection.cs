// IItemSelection: the interface that PluginCatalogItemSelection implements and its callers use (missing from the first commit).
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.Catalog;

public interface IItemSelection
{
    int? GetValue(ICatalogItem catalogItem);
    int? GetMax(ICatalogItem catalogItem);
    int? GetMin(ICatalogItem catalogItem);
    int? GetMax(List<ICatalogItem> catalogItems, ICatalogItem catalogItem);
    bool IsSelected(ICatalogItem catalogItem);
}
