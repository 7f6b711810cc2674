/*
 * Code-behind for the constant load view, whose only logic lets Enter in the optional values grid
 * also move keyboard focus forward while leaving the key event unhandled.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Desktop.Common.UI.Controls;
using Desktop.Common.UI.Frontend;
using Cyravex.Base.Ui.Controls;

namespace Desktop.Load.UI.Frontend.LoadCycle.Views
{
    /// <summary>
    /// Interaction logic for ConstantLoadView.xaml
    /// </summary>
    public partial class ConstantLoadView : NavigatableView
    {
        public ConstantLoadView()
        {
            InitializeComponent();
        }

        private bool MoveFocus(object sender, FocusNavigationDirection direction)
        {
            // A source that is not a UIElement gets no focus move and yields false; the handler
            // below ignores this result.
            if (sender is UIElement visual)
            {
                visual.MoveFocus(new TraversalRequest((direction)));
                return true;
            }

            return false;
        }

        private void OptionalValuesGrid_OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                MoveFocus(e.OriginalSource, FocusNavigationDirection.Next);
                // Handled stays false after the focus move, so the grid and later handlers still
                // receive the Enter key.
                e.Handled = false;
            }
            else
            {
                e.Handled = false;
            }
        }
    }
}
