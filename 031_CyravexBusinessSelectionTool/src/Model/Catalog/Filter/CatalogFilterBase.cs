/*
 * A node passes when the subclass test accepts it or when it still has visible children. A folder
 * therefore stays as long as any descendant matches.
 */
namespace Cyravex.Business.SelectionTool.Model.Catalog.Filter;

public abstract class CatalogFilterBase : ICatalogFilter
{
    public bool Filter(ICatalogNode item)
    {
        return FilterInternal(item) || IsParent(item);
    }

    protected abstract bool FilterInternal(ICatalogNode item);

    private static bool IsParent(ICatalogNode item)
    {
        return item.Children.Any();
    }
}
