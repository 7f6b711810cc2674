/*
 * Navigatable view whose key handler makes Tab and Enter both move keyboard focus, backward when
 * Shift is held.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Desktop.Common.UI.Frontend;

namespace Desktop.Load.UI.Frontend.MotionProfile.Views
{
    /// <summary>
    /// Interaction logic for BrakingRequirementsView.xaml
    /// </summary>
    public partial class BrakingRequirementsView :NavigatableView
    {
        public BrakingRequirementsView()
        {
            InitializeComponent();
        }

        private void UIElement_OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Tab || e.Key == Key.Enter)
            {
                // Modifiers must equal Shift exactly, so Shift+Tab goes back while Ctrl+Shift+Tab
                // goes forward.
                e.Handled = this.MoveFocus(
                    e.OriginalSource,
                    e.KeyboardDevice.Modifiers == ModifierKeys.Shift
                        ? FocusNavigationDirection.Previous
                        : FocusNavigationDirection.Next);
            }
            else
            {
                // Any other key keeps its normal handling.
                e.Handled = false;
            }
        }

        private bool MoveFocus(object sender, FocusNavigationDirection direction)
        {
            (sender as UIElement)?.MoveFocus(new TraversalRequest(direction));
            // Always reports handled, even if the source is not a UIElement or focus cannot move,
            // so Tab and Enter never reach the focused control.
            return true;
        }
    }
}
