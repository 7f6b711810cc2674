using System.Windows.Controls;
using System.Windows.Input;

namespace Cyravex.Windows.Controls.ListBox;

public class MultiSelectionListBoxItem : ListBoxItem
{
    private bool _mouseWasDownAndSelected;

    protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
    {
        // the mouse went down and we want to select an already selected item
        // we have to handle it because if the mouse goes up an not other item is clicked, we want to toggle off the item
        if (e.ClickCount == 2 || !IsSelected)
        {
            // let default behavior
            base.OnPreviewMouseLeftButtonDown(e);
            return;
        }

        // if there are pressed keys because a command for multiselection came, we let the default behavior take over
        if (Keyboard.Modifiers == ModifierKeys.Shift || Keyboard.Modifiers == ModifierKeys.Control)
        {
            base.OnPreviewMouseLeftButtonDown(e);
            return;
        }

        // Handling the down event keeps the list from reselecting the item, so the following
        // mouse-up decides what happens.
        e.Handled = true;
        _mouseWasDownAndSelected = true;
    }

    protected override void OnPreviewMouseLeftButtonUp(MouseButtonEventArgs e)
    {
        // handled because only one item called preview mouse down, so this item is the only one with the mouse down -> up process
        if (IsSelected && _mouseWasDownAndSelected)
        {
            // disable selected item
            IsSelected = false;
            // The flag is reset so that only one mouse-up acts on each press.
            _mouseWasDownAndSelected = false;
            MultiSelectionListBox? parentListBox = DependencyObjectHelper.TryFindParent<MultiSelectionListBox>(this);
            if (parentListBox is not null && DataContext is not null && IsEnabled)
            {
                // select the one item we mouse down
                parentListBox.SelectedItem = DataContext;
            }
        }

        base.OnMouseLeftButtonUp(e);
    }
}
