/*
 * Pushes the attached DataGridSelectedItem value into a Selector's selection. The change callback
 * applies it right away and once more on the next Loaded. Each application clears the selection
 * first and then selects the stored item, so a null value leaves nothing selected.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Cyravex.Windows.Behaviors;

public class SelectGridItemBehavior
{
    public static readonly DependencyProperty DataGridSelectedItemProperty = DependencyProperty.RegisterAttached(
        "DataGridSelectedItem", typeof(object), typeof(SelectGridItemBehavior), new FrameworkPropertyMetadata(null, OnPropertyFired));
    
    public static object GetDataGridSelectedItem(DependencyObject obj)
    {
        return obj.GetValue(DataGridSelectedItemProperty);
    }

    private static void OmLoaded(object sender, RoutedEventArgs e)
    {
        PropertyChanged(sender as Selector);
    }

    private static void OnPropertyFired(DependencyObject sender, DependencyPropertyChangedEventArgs e)
    {
        // PropertyChanged removes the Loaded handler, so the handler is added only afterwards and
        // survives until the next load.
        PropertyChanged(sender as Selector);

        if (sender is Selector selector)
            selector.Loaded += OmLoaded;
    }

    private static void PropertyChanged(Selector selector)
    {
        if (selector is null)
            return;

        // Clearing first means the previous selection does not remain when the stored value is
        // null.
        selector.SelectedIndex = -1;
        selector.Loaded -= OmLoaded;

        var item = selector.GetValue(DataGridSelectedItemProperty);

        if (null != item)
            selector.SelectedItem = item;
    }

    public static void SetDataGridSelectedItem(DependencyObject obj, object? value)
    {
        obj.SetValue(DataGridSelectedItemProperty, value);
    }
}
