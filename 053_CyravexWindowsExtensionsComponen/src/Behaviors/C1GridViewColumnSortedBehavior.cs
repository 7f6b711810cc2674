/*
 * Attached properties that let a C1DataGrid record its latest sort in two string properties.
 * Setting IsColumnSortingEnabled on a grid hooks its SortChanged event to one static handler. When
 * a sort changes, that handler writes the sorted column's Name into ColumnSorting and its
 * SortState text into SortDirection on the same grid, so bindings can read them back. Both strings
 * stay empty until the first sort.
 */
using System.Windows;
using C1.WPF.DataGrid;
using Cyravex.Collections;

namespace Cyravex.Windows.Extensions.ComponentOne.Behaviors;

#nullable disable

public class C1GridViewColumnSortedBehavior
{
    /// <summary>
    ///     The <see cref="ColumnSorting" /> dependency property.
    /// </summary>
    public static readonly DependencyProperty ColumnSortingProperty =
        DependencyProperty.RegisterAttached(
            "ColumnSorting",
            typeof(string),
            typeof(C1GridViewColumnSortedBehavior),
            new UIPropertyMetadata(string.Empty));

    /// <summary>
    ///     The <see cref="SortDirection" /> dependency property.
    /// </summary>
    public static readonly DependencyProperty SortDirectionProperty =
        DependencyProperty.RegisterAttached(
            "SortDirection",
            typeof(string),
            typeof(C1GridViewColumnSortedBehavior),
            new UIPropertyMetadata(string.Empty));

    /// <summary>
    ///     The <see cref="IsColumnSortingEnabled" /> attached dependency property.
    /// </summary>
    public static readonly DependencyProperty IsColumnSortingEnabledProperty =
        DependencyProperty.RegisterAttached("IsColumnSortingEnabled", typeof(bool),
            typeof(C1GridViewColumnSortedBehavior),
            new PropertyMetadata(OnIsEnabledChanged));

    public static string GetColumnSorting(DependencyObject obj)
    {
        return (string)obj.GetValue(ColumnSortingProperty);
    }

    public static bool GetIsColumnSortingEnabled(UIElement element)
    {
        return (bool)element.GetValue(IsColumnSortingEnabledProperty);
    }

    public static string GetSortDirection(DependencyObject obj)
    {
        return (string)obj.GetValue(SortDirectionProperty);
    }

    private static void OnGridViewSorted(object sender, DataGridSortChangedEventArgs dataGridSortChangedEventArgs)
    {
        // One static handler serves every grid, so the sender decides which grid's properties are
        // written; any sender that is not a C1DataGrid is ignored.
        if (!(sender is C1DataGrid))
        {
            return;
        }

        var sortedColumns = dataGridSortChangedEventArgs.NewSortedColumns;

        // A null NewSortedColumns leaves both properties with their previous values.
        if (sortedColumns == null)
        {
            return;
        }

        // Each set replaces the prior value, so with several sorted columns both properties end up
        // holding the values of the last column visited; SortState is stored as its ToString text.
        sortedColumns.ForEach(sortedColumn => SetColumnSorting(sender as DependencyObject,
            sortedColumn.Column.Name));
        sortedColumns.ForEach(sortedColumn => SetSortDirection(sender as DependencyObject,
            sortedColumn.Column.SortState.ToString()));
    }

    private static void OnIsEnabledChanged(DependencyObject d,
        DependencyPropertyChangedEventArgs e)
    {
        // The new value is not read: any change of IsColumnSortingEnabled on a C1DataGrid adds
        // OnGridViewSorted to its SortChanged event, and other element types are ignored.
        if (!(d is C1DataGrid listView))
        {
            return;
        }

        listView.SortChanged += OnGridViewSorted;
    }

    public static void SetColumnSorting(DependencyObject obj, string value)
    {
        obj.SetValue(ColumnSortingProperty, value);
    }

    public static void SetIsColumnSortingEnabled(UIElement element, bool value)
    {
        element.SetValue(IsColumnSortingEnabledProperty, value);
    }

    public static void SetSortDirection(DependencyObject obj, string value)
    {
        obj.SetValue(SortDirectionProperty, value);
    }
}
