/*
 * A list box that makes MultiSelectionListBoxItem containers and clears its selection when a left
 * click lands on neither an item nor a scrollbar, then hands the click to the base list.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace Cyravex.Windows.Controls.ListBox;

public class MultiSelectionListBox : System.Windows.Controls.ListBox
{
    protected override DependencyObject GetContainerForItemOverride()
    {
        // Generated containers use the item subclass so that its own mouse handling applies.
        return new MultiSelectionListBoxItem();
    }

    protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
    {
        if (e.OriginalSource is not UIElement element)
        {
            base.OnPreviewMouseLeftButtonDown(e);
            return;
        }

        MultiSelectionListBoxItem? listBoxItem = DependencyObjectHelper.TryFindParent<MultiSelectionListBoxItem>(element);
        // The scrollbar check stops scrollbar clicks from clearing the selection.
        if (listBoxItem is null && DependencyObjectHelper.TryFindParent<ScrollBar>(element) is null)
        {
            // The click hit no item and no scrollbar, so the selection is cleared before the base
            // list processes it.
            SelectedIndex = -1;
        }
        base.OnPreviewMouseLeftButtonDown(e);
    }
}
