/*
 * A catalog tree node that keeps its children in insertion order and exposes them filtered and
 * sorted. Filters and the sort comparer are inherited from the parent chain. Parent links and
 * child lists are kept in step by pairing MakeChildOf with Insert, and RemoveFromParent with
 * Remove. Each side checks state before calling the other, so the mutual calls stop after one
 * round. AsSubCatalog builds a detached deep copy of the visible tree.
 */
using System.Diagnostics;
using Cyravex.Business.SelectionTool.Model.Catalog.Filter;
using Cyravex.Business.SelectionTool.Model.Catalog.Visitor;
using Cyravex.Business.SelectionTool.Model.Catalog.Exception;
using Cyravex.Collections;

namespace Cyravex.Business.SelectionTool.Model.Catalog;

[DebuggerDisplay("Id={Id}, Name={Name}")]
public abstract partial class CatalogItem : ICatalogNode
{
    /// <summary>
    /// Holds children in stored order; sorting and filtering are applied only when Children or
    /// ChildrenUnfiltered are read.
    /// </summary>
    private readonly IList<ICatalogNode> _children = new List<ICatalogNode>();
    private readonly IList<ICatalogFilter> _filters = new List<ICatalogFilter>();

    private IComparer<ICatalogNode>? _sort;

    protected CatalogItem(string name, string id)
    {
        Name = name;
        Id = id;
    }

    protected abstract ICatalogNode CreateClonePrototype();

    public abstract T Visit<T>(ICatalogVisitor<T> visitor);

    /// <summary>
    /// A child is shown only if every filter, own or inherited, accepts it. With no filters, All is
    /// true and every child passes.
    /// </summary>
    public IEnumerable<ICatalogNode> Children =>
        _children.Where(ci => Filters.All(f => f.Filter(ci))).OrderBy(x => x, Sort);

    public IEnumerable<ICatalogNode> ChildrenUnfiltered =>
        _children.OrderBy(x => x, Sort);

    /// <summary>
    /// A root node has a null Parent, so both comparisons are false and it is never reported as
    /// removed.
    /// </summary>
    public bool IsRemovedByFilter => Parent?.IsRemovedByFilter == true || Parent?.Children.Contains(this) == false;
    public ICatalogNode? Parent { get; private set; }

    public string Name { get; }
    public string Id { get; }

    public IEnumerable<ICatalogFilter> Filters =>
        ParentFilters().Concat(_filters).Distinct();

    private IEnumerable<ICatalogFilter> ParentFilters() =>
        Parent?.Filters ?? Enumerable.Empty<ICatalogFilter>();

    /// <summary>
    /// Falls back up the parent chain, so a comparer set on one node orders every descendant that
    /// has none of its own.
    /// </summary>
    public IComparer<ICatalogNode> Sort => _sort ?? Parent?.Sort ?? new NoSortComparer();

    public void MakeChildOf(ICatalogNode parent)
    {
        // Stops the recursion when Insert calls MakeChildOf on a node whose Parent is already this
        // parent.
        if (Equals(Parent, parent))
        {
            return;
        }

        var previousParent = Parent;
        // Parent is set before the old parent's Remove runs, so that Remove does not see this
        // parent and call RemoveFromParent back. If IsInMySubtree finds the new parent under the
        // old one, Remove forwards to it and can clear Parent, so it is assigned again afterwards.
        Parent = parent;
        previousParent?.Remove(this);
        Parent = parent;
        if (Parent.ChildrenUnfiltered.Contains(this))
        {
            return;
        }

        Parent?.InsertBack(this);
    }

    public void RemoveFromParent()
    {
        var previousParent = Parent;
        // Cleared first so that the parent's Remove sees a node no longer parented to it and does
        // not call back into RemoveFromParent.
        Parent = null;
        previousParent?.Remove(this);
    }

    public void InsertBefore(ICatalogNode siblingNode, ICatalogNode node) =>
        InsertBefore(siblingNode, node.Yield());

    public virtual void InsertBefore(ICatalogNode siblingNode, IEnumerable<ICatalogNode> nodes)
    {
        var parentNode = siblingNode.Parent;
        if (parentNode == null)
        {
            return;
        }

        if (ReferenceEquals(parentNode, this))
        {
            // The index refers to stored order, not the sorted or filtered view. A sibling under a
            // deeper node is handled by forwarding, and a sibling outside this subtree is ignored.
            Insert(nodes, _children.IndexOf(siblingNode));
            return;
        }

        if (IsInMySubtree(parentNode))
        {
            parentNode.InsertBefore(siblingNode, nodes);
        }
    }

    private void Insert(IEnumerable<ICatalogNode> nodes, int index)
    {
        var newNodes = nodes.ToList();

        // Every node is checked before anything changes, so a throw leaves the tree untouched. A
        // current direct child also counts as in the subtree.
        if (newNodes.Any(HasOtherParent))
        {
            throw new AlreadyHasParentException(newNodes.Where(HasOtherParent),
                "Node already has a parent");
        }

        if (newNodes.Any(IsInMySubtree))
        {
            throw new HasNodeAlreadyInSubTreeException(newNodes.Where(IsInMySubtree),
                "Node is already in my Subtree");
        }

        if (index < 0 || index > _children.Count)
        {
            return;
        }

        // The Where is evaluated lazily against the growing list, so a node given twice is
        // inserted once. Incrementing the index keeps the input order: inserting [a,b] at 1 into
        // [x,y] gives [x,a,b,y].
        foreach (var node in newNodes.Where(node => !_children.Contains(node)))
        {
            _children.Insert(index, node);
            node.MakeChildOf(this);
            index++;
        }
    }

    private bool IsInMySubtree(ICatalogNode node) =>
        ! ReferenceEquals(node, this) && FindInUnfiltered<ICatalogNode>(n => ReferenceEquals(node, n)).Any();
    
    public void InsertAfter(ICatalogNode siblingNode, ICatalogNode node) =>
        InsertAfter(siblingNode, node.Yield());

    public virtual void InsertAfter(ICatalogNode siblingNode, IEnumerable<ICatalogNode> nodes)
    {
        var parentNode = siblingNode.Parent;
        if (parentNode == null)
        {
            return;
        }

        if (ReferenceEquals(parentNode, this))
        {
            Insert(nodes, _children.IndexOf(siblingNode) + 1);
            return;
        }

        if (IsInMySubtree(parentNode))
        {
            parentNode.InsertAfter(siblingNode, nodes);
        }
    }

    public void InsertFront(ICatalogNode node) =>
        InsertFront(node.Yield());

    public virtual void InsertFront(IEnumerable<ICatalogNode> nodes)
    {
        Insert(nodes, 0);
    }

    public void InsertBack(ICatalogNode node) =>
        InsertBack(node.Yield());

    public virtual void InsertBack(IEnumerable<ICatalogNode> nodes) =>
        Insert(nodes, _children.Count);

    public bool Remove(ICatalogNode node)
    {
        var isRemovedFromMyself = false;
        if (_children.Contains(node))
        {
            isRemovedFromMyself = _children.Remove(node);
        }

        // The parent is read after the local removal. A direct child is detached, and a deeper
        // node is handed to its own parent.
        var nodeParent = node.Parent;
        if (ReferenceEquals(nodeParent, this))
        {
            node.RemoveFromParent();
        }

        if (IsInMySubtree(nodeParent))
        {
            isRemovedFromMyself = nodeParent?.Remove(node) ?? false;
        }

        return isRemovedFromMyself;
    }

    public virtual bool Remove(IEnumerable<ICatalogNode> nodes)
    {
        var enumerable = nodes.ToList();
        // All or nothing: if any node lies outside this subtree, nothing is removed and the method
        // returns false.
        if (!enumerable.All(IsInMySubtree))
        {
            return false;
        }

        foreach (var node in enumerable)
        {
            Remove(node);
        }

        return true;
    }

    public void AddFilter(ICatalogFilter filter)
    {
        if (!_filters.Contains(filter))
        {
            _filters.Add(filter);
        }
    }

    public void RemoveFilter(ICatalogFilter filter)
    {
        _filters.Remove(filter);
    }

    public ICatalogNode AsSubCatalog(bool inheritFilters = true, bool inheritSort = true)
    {
        var subCatalog = CloneNode();
        if (inheritSort)
        {
            // Pins the effective comparer, which may come from an ancestor, because the copy has
            // no parent to inherit from.
            subCatalog.SetSort(Sort);
        }

        if (inheritFilters)
        {
            foreach (var filter in ParentFilters())
            {
                subCatalog.AddFilter(filter);
            }
        }

        // Only visible children are copied. Child copies skip inheritance because they take
        // filters and sort from the new root through Parent.
        foreach (var child in Children)
        {
            subCatalog.InsertBack(child.AsSubCatalog(false, false));
        }

        return subCatalog;
    }

    private ICatalogNode CloneNode()
    {
        var node = CreateClonePrototype();
        if (_sort != null)
        {
            node.SetSort(_sort);
        }

        foreach (var filter in _filters)
        {
            node.AddFilter(filter);
        }

        return node;
    }

    public IEnumerable<ICatalogNode> Leaves()
    {
        return Find<ICatalogNode>(IsLeaf);
    }

    private static bool IsLeaf(ICatalogNode node)
    {
        // Uses the filtered Children, so a node whose children are all filtered out counts as a
        // leaf.
        return !node.Children.Any();
    }

    private sealed class NoSortComparer : IComparer<ICatalogNode>
    {
        public int Compare(ICatalogNode? x, ICatalogNode? y)
        {
            // Any two non-null nodes compare equal and LINQ OrderBy is stable, so stored order is
            // kept. Nulls come first.
            return ReferenceEquals(x, y) ? 0 : x == null ? -1 : y == null ? 1 : 0;
        }
    }

    private bool HasOtherParent(ICatalogNode node) => node.Parent != null && !ReferenceEquals(node.Parent, this);

    public void SetSort(IComparer<ICatalogNode> sortComparer)
    {
        _sort = sortComparer;
    }

    public void ResetSort()
    {
        _sort = null;
    }
}

public class DefaultComparer : IComparer<ICatalogNode>
{
    public int Compare(ICatalogNode? x, ICatalogNode? y)
    {
        return ReferenceEquals(x, y) ? 0 : x == null ? -1 : y == null ? 1 : 0;
    }
}
