/*
 * A TreeView whose generated item containers are TreeListViewItem, with a GridViewColumnCollection
 * exposed as Columns that is created on demand; its default style is looked up by its own type.
 */
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;

namespace Cyravex.Windows.Controls.TreeListView.Tree;

public class TreeListView : TreeView
{
    static TreeListView()
    {
        DefaultStyleKeyProperty.OverrideMetadata(typeof(TreeListView), new FrameworkPropertyMetadata(typeof(TreeListView)));
    }

    private GridViewColumnCollection _columns;

    public GridViewColumnCollection Columns
    {
        get
        {
            // Created on first read, so the getter never returns null.
            if (_columns == null)
            {
                _columns = [];
            }

            return _columns;
        }
    }

    protected override DependencyObject GetContainerForItemOverride()
    {
        TreeListViewItem item = new TreeListViewItem();
        return item;
    }

    protected override bool IsItemItsOwnContainerOverride(object item)
    {
        // Items that already are TreeListViewItem serve as their own containers; all other items
        // get a new one from GetContainerForItemOverride.
        TreeListViewItem tlvi = item as TreeListViewItem;
        return tlvi != null;
    }
    protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
    {
        base.OnItemsChanged(e);
    }
}
