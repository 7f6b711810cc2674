namespace Cyravex.Business.SelectionTool.Model.Catalog;

/// <summary>
/// Searching of the catalog tree (the ICatalogNode search members).
/// </summary>
public abstract partial class CatalogItem
{
    /// <summary>
    /// The nodes of this subtree (this node first, then depth-first in child order) that are of
    /// type T and match; only children that the filters let through are followed.
    /// </summary>
    public IEnumerable<T> Find<T>(System.Func<T, bool> searchFunction) where T : ICatalogNode =>
        Subtree(this, node => node.Children).OfType<T>().Where(searchFunction);

    /// <summary>
    /// Like <see cref="Find{T}"/>, but follows all children, filtered or not.
    /// </summary>
    public IEnumerable<T> FindInUnfiltered<T>(System.Func<T, bool> searchFunction) where T : ICatalogNode =>
        Subtree(this, node => node.ChildrenUnfiltered).OfType<T>().Where(searchFunction);

    private static IEnumerable<ICatalogNode> Subtree(ICatalogNode root, System.Func<ICatalogNode, IEnumerable<ICatalogNode>> children)
    {
        yield return root;
        foreach (var child in children(root))
        {
            foreach (var node in Subtree(child, children))
            {
                yield return node;
            }
        }
    }
}
