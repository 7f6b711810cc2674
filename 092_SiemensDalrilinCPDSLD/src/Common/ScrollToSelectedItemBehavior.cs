/*
 * Keeps a ListView's selected item on screen. On each selection change the item at the selected
 * index is looked up and passed to ScrollIntoView. IsScrollAnimated (default true) only decides
 * whether that scroll happens at all.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Xaml.Behaviors;

namespace Siemens.Dalrilin.CPD.SLD.Common;

internal class ScrollToSelectedItemBehavior : Behavior<ListView>
{
    public static readonly DependencyProperty IsScrollAnimatedProperty = DependencyProperty.Register("IsScrollAnimated", typeof(bool), typeof(ScrollToSelectedItemBehavior), new PropertyMetadata(true));

    public bool IsScrollAnimated
    {
        get => (bool)GetValue(IsScrollAnimatedProperty);
        set => SetValue(IsScrollAnimatedProperty, value);
    }

    protected override void OnAttached()
    {
        AssociatedObject.SelectionChanged += OnSelectionChangedEvent;
        base.OnAttached();
    }

    protected override void OnDetaching()
    {
        AssociatedObject.SelectionChanged -= OnSelectionChangedEvent;
        base.OnDetaching();
    }

    /// <summary>
    /// An index of -1 means the selection was cleared, so nothing is scrolled.
    /// </summary>
    private void OnSelectionChangedEvent(object sender, SelectionChangedEventArgs e)
    {
        var index = ((ListView)sender).SelectedIndex;
        if (index != -1)
        {
            var item = ((ListView)sender)?.Items.GetItemAt(index);
            if (item is not null)
            {
                if (IsScrollAnimated)
                {
                    AssociatedObject.ScrollIntoView(item);
                }
            }
        }
    }
}
