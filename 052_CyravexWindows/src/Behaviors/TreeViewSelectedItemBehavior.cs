/*
 * Keeps an attached SelectedItem on a TreeView in step with the tree's own selection, in both
 * directions. Writing the property searches the item containers and selects the matching
 * TreeViewItem. The tree's SelectedItemChanged event writes the new selection back into the
 * property.
 */
using System.Windows;
using System.Windows.Controls;

namespace Cyravex.Windows.Behaviors;

public class TreeViewSelectedItemBehavior
{
    /// <summary>
    /// The default is a fresh object, so any first value set, null included, differs from it and
    /// fires the change callback that hooks the tree.
    /// </summary>
    public static readonly DependencyProperty SelectedItemProperty =
        DependencyProperty.RegisterAttached("SelectedItem", typeof(object), typeof(TreeViewSelectedItemBehavior),
            new PropertyMetadata(new object(), TreeViewSelectedItemChanged));


    public static object GetSelectedItem(DependencyObject obj)
    {
        return obj.GetValue(SelectedItemProperty);
    }

    private static void OnSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
    {
        SetSelectedItem(sender as TreeView, e.NewValue);
    }

    private static void SelectItem(object itemToSelect, ItemsControl parentContainer)
    {
        if (parentContainer == null) return;
        TreeViewItem item = parentContainer.ItemContainerGenerator.ContainerFromItem(itemToSelect) as TreeViewItem;
        if (item != null)
        {
            item.IsSelected = true;
            return;
        }

        // ContainerFromItem only finds direct children, so the search descends into each child
        // container. Children with no generated container come back null and are skipped.
        for (int i = 0; i < parentContainer.Items.Count; i++)
        {
            SelectItem(itemToSelect, parentContainer.ItemContainerGenerator.ContainerFromIndex(i) as TreeViewItem);
        }
    }

    public static void SetSelectedItem(DependencyObject obj, object value)
    {
        obj.SetValue(SelectedItemProperty, value);
    }

    private static void TreeViewSelectedItemChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
    {
        TreeView view = sender as TreeView;

        if (view == null)
        {
            return;
        }

        // Removing before adding keeps one handler per tree, however often the value changes.
        view.SelectedItemChanged -= OnSelectedItemChanged;
        view.SelectedItemChanged += OnSelectedItemChanged;
        SelectItem(e.NewValue, view);
    }
}
