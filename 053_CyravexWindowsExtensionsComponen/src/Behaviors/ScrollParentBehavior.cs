/*
 * Scrolls a C1DataGrid to the row whose data item is assigned to the attached ScrollToItem
 * property. When that row sits inside a group, the group's rows are made visible first.
 */
using System.Linq;
using System.Windows;
using C1.WPF.DataGrid;

namespace Cyravex.Windows.Extensions.ComponentOne.Behaviors;

#nullable disable

public class ScrollParentBehavior
{
    public static readonly DependencyProperty ScrollToItemProperty =
        DependencyProperty.RegisterAttached(
            "ScrollToItem",
            typeof(object),
            typeof(ScrollParentBehavior),
            new PropertyMetadata(false, OnScrollToItemProperyChanged));

    public static object GetScrollToItem(DependencyObject obj)
    {
        return obj.GetValue(ScrollToItemProperty);
    }

    private static void OnScrollToItemProperyChanged(DependencyObject depObj,
        DependencyPropertyChangedEventArgs args)
    {
        var parent = args.NewValue;

        if (parent is null)
        {
            return;
        }

        if (depObj is not C1DataGrid element)
        {
            return;
        }

        // The == on object values compares references, so only that exact item instance matches;
        // since the callback runs only on a changed value, assigning the same item again does not
        // scroll again.
        var rowForCurrentItem = element.Rows.FirstOrDefault(row => row.DataItem == parent);

        if (rowForCurrentItem is null)
        {
            return;
        }

        if (rowForCurrentItem.ParentGroup is not null)
        {
            rowForCurrentItem.ParentGroup.GroupRowsVisibility = Visibility.Visible;
        }

        element.ScrollIntoView(rowForCurrentItem.Index, 0);
    }

    public static void SetScrollToItem(DependencyObject obj, object value)
    {
        obj.SetValue(ScrollToItemProperty, value);
    }
}
