using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Cyravex.Windows.Controls.TreeViews;

/// <summary>
/// <see cref="TreeView"/> with a property to select/deselect an item while binding.<para/>
/// The selection is two-way bindable in contrast to SelectedItem which is concerning in an MVVM environment
/// </summary>
public class SelectedTreeView : TreeView
{
    /// <summary>
    /// Dependency property for the selected <see cref="TreeView"/> item
    /// </summary>
    public static readonly DependencyProperty SelectedTreeItemProperty;

    /// <summary>
    /// Dependency property for automatic scroll into the selected node
    /// </summary>
    public static readonly DependencyProperty ScrollToSelectedItemProperty;

    /// <summary>
    /// Initializes static members of the <see cref="SelectedTreeView"/> class.
    /// </summary>
    static SelectedTreeView()
    {
        // Bindings are two-way by default, so they need no Mode. The change callback pushes the
        // bound value back into the tree's selection.
        SelectedTreeItemProperty = DependencyProperty.Register("SelectedTreeItem", typeof(object), typeof(SelectedTreeView), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, OnSelectedTreeItemChanged));

        // Scrolling to the selection is on unless it is turned off.
        ScrollToSelectedItemProperty = DependencyProperty.Register("ScrollToSelectedItem", typeof(bool), typeof(SelectedTreeView), new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, null));
    }

    public bool ScrollToSelectedItem
    {
        get => (bool)GetValue(ScrollToSelectedItemProperty);

        set => SetValue(ScrollToSelectedItemProperty, value);
    }

    /// <summary>
    /// Simplified access to binding
    /// </summary>
    public object SelectedTreeItem
    {
        get => GetValue(SelectedTreeItemProperty);
        set => SetValue(SelectedTreeItemProperty, value);
    }


    /// <summary>
    /// Collapse all treeview items
    /// </summary>
    public void CollapseAll()
    {
        foreach (TreeViewItem c_item in GetAllItemsRecursive<TreeViewItem>(this))
        {
            c_item.IsExpanded = false;
        }
    }

    /// <summary>
    /// Expand all treeview items
    /// </summary>
    public void ExpandAll()
    {
        foreach (TreeViewItem c_item in GetAllItemsRecursive<TreeViewItem>(this))
        {
            c_item.IsExpanded = true;
        }
    }

    /// <summary>
    /// Recursive items enumerator
    /// </summary>
    /// <typeparam name="T">MUST be <see cref="TreeViewItem"/> or a TreeView other derived <see cref="ItemsControl"/></typeparam>
    /// <param name="parentItem"><see cref="ItemsControl"/> to enumerate</param>
    /// <returns>Enumerable list of type T</returns>
    private static IEnumerable<T> GetAllItemsRecursive<T>(System.Windows.Controls.ItemsControl parentItem) where T : System.Windows.Controls.ItemsControl
    {
        // Only containers that already exist are returned. ContainerFromItem gives null for
        // children that were never expanded or were virtualized away, so those items and their
        // subtrees are skipped. Order is depth-first, with each parent before its children.
        ArgumentNullException.ThrowIfNull(parentItem, nameof(parentItem));

        if (parentItem.Items.Count == 0)
        {
            return new List<T>();
        }

        List<T> treeItems = [];

        foreach (object item in parentItem.Items)
        {
            T treeItem = parentItem.ItemContainerGenerator.ContainerFromItem(item) as T;
            if (treeItem != null)
            {
                treeItems.Add(treeItem);
                treeItems.AddRange(GetAllItemsRecursive<T>(treeItem));
            }
        }

        return treeItems;
    }

    /// <summary>
    /// Handler for changes on the selected <see cref="TreeView"/> item
    /// </summary>
    /// <param name="e"><see cref="RoutedPropertyChangedEventArgs{T}"/> from TreeView base class</param>
    protected override void OnSelectedItemChanged(RoutedPropertyChangedEventArgs<object> e)
    {
        base.OnSelectedItemChanged(e);

        // Only a non-null selection is copied, so clearing the tree's selection leaves
        // SelectedTreeItem unchanged.
        if (SelectedItem != null && Items.Count > 0)
        {
            // This re-enters OnSelectedTreeItemChanged. That handler finds the already selected
            // container, so no further change event follows.
            SetValue(SelectedTreeItemProperty, SelectedItem);

            if (ScrollToSelectedItem)
            {
                ((SelectedItem as TreeViewItem) as FrameworkElement)?.BringIntoView();
            }
        }
    }

    /// <summary>
    /// Handler for changes on the <see cref="TreeView"/> selected item
    /// </summary>
    /// <param name="depObject"><see cref="SelectedTreeView"/> if <see cref="SelectedTreeItemProperty"/> was changed</param>
    /// <param name="args"><see cref="DependencyPropertyChangedEventArgs"/></param>
    private static void OnSelectedTreeItemChanged(DependencyObject depObject, DependencyPropertyChangedEventArgs args)
    {
        if (depObject is not SelectedTreeView treeView)
        {
            return;
        }

        List<TreeViewItem> allTreeNodes = GetAllItemsRecursive<TreeViewItem>(treeView).ToList();

        if (args.NewValue != null)
        {
            // The match uses reference equality on DataContext, so an equal but separate instance
            // is not found. If no realized node matches, the old selection stays.
            var selectedListTreeViewItem = allTreeNodes.FirstOrDefault(treeItem => treeItem.DataContext == args.NewValue);
            if (selectedListTreeViewItem == null)
            {
                return; //stop if nothing was found
            }

            selectedListTreeViewItem.IsSelected = true;

            if (treeView.ScrollToSelectedItem)
            {
                selectedListTreeViewItem.BringIntoView();
            }
        }

        if (args.NewValue == null)
        {
            // Null clears IsSelected on every realized node.
            UnSelectAll(GetAllItemsRecursive<TreeViewItem>(treeView));
        }
    }

    private static void UnSelectAll(IEnumerable<TreeViewItem> treeNodes)
    {
        //unselect all previously selected nodes
        foreach (TreeViewItem tviItem in treeNodes.Where(item => item != null))
        {
            tviItem.IsSelected = false;
        }
    }
}
