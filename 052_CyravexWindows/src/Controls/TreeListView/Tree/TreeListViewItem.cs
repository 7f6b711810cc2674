/*
 * A tree item that generates TreeListViewItem children and reports its nesting depth through
 * Level, which is 0 for items directly under the tree.
 */
using System.Windows;
using System.Windows.Controls;

namespace Cyravex.Windows.Controls.TreeListView.Tree;

public class TreeListViewItem : TreeViewItem
{
    static TreeListViewItem()
    {
        DefaultStyleKeyProperty.OverrideMetadata(typeof(TreeListViewItem), new FrameworkPropertyMetadata(typeof(TreeListViewItem)));
    }

    private int _level = -1;

    public int Level
    {
        get
        {
            // -1 marks a level not yet computed; on first read the owning container is asked, so a
            // grandchild gives 0 + 1 + 1 = 2, and that value is then cached.
            if (_level == -1)
            {
                TreeListViewItem parent = ItemsControlFromItemContainer(this) as TreeListViewItem;
                _level = parent != null ? parent.Level + 1 : 0;
            }

            return _level;
        }
    }

    protected override DependencyObject GetContainerForItemOverride()
    {
        return new TreeListViewItem();
    }

    protected override bool IsItemItsOwnContainerOverride(object item)
    {
        return item is TreeListViewItem;
    }
}
