/*
 * Code-behind for the constant load editor view: its preview-key handler turns Enter, Tab, Up and
 * Down into keyboard focus moves from the element that received the key, so these keys step
 * between fields instead of reaching that element.
 */
using System.Windows;
using System.Windows.Input;

namespace Desktop.Load.UI.Frontend.LoadCycle.Views
{
    /// <summary>
    /// Interaction logic for ConstantLoadEditorView.xaml
    /// </summary>
    public partial class ConstantLoadEditorView
    {
        public ConstantLoadEditorView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns true whether or not the sender is a UIElement, so any key passed here is marked
        /// handled even when focus does not move.
        /// </summary>
        private bool MoveFocus(object sender, FocusNavigationDirection direction)
        {
            (sender as UIElement)?.MoveFocus(new TraversalRequest((direction)));
            return true;
        }

        private void UIElement_OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.Enter:
                case Key.Tab:
                    // Only Shift alone reverses the direction; Shift combined with Ctrl or Alt
                    // fails the equality test and moves to the next element.
                    e.Handled = MoveFocus(e.OriginalSource, e.KeyboardDevice.Modifiers == ModifierKeys.Shift ? FocusNavigationDirection.Previous : FocusNavigationDirection.Next);
                    return;

                case Key.Down:
                    e.Handled = MoveFocus(e.OriginalSource, FocusNavigationDirection.Down);
                    return;

                case Key.Up:
                    e.Handled = MoveFocus(e.OriginalSource, FocusNavigationDirection.Up);
                    return;

                default:
                    // All other keys stay unhandled so the focused control processes them
                    // normally.
                    e.Handled = false;
                    return;
            }
        }
    }
}
