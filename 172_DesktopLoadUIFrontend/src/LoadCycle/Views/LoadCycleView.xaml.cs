/*
 * Code-behind for the load cycle view, whose only logic moves keyboard focus to the next element
 * when Enter is pressed in the optional values grid.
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
    /// Interaction logic for LoadCycleView.xaml
    /// </summary>
    public partial class LoadCycleView : NavigatableView
    {
        public LoadCycleView()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Requires the sender to be a UIElement, because the as-cast result is used without a null
        /// check; the returned true is not read by the key handler.
        /// </summary>
        private bool MoveFocus(object sender, FocusNavigationDirection direction)
        {
            (sender as UIElement).MoveFocus(new TraversalRequest((direction)));
            return true;
        }

        private void OptionalValuesGrid_OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                MoveFocus(e.OriginalSource, FocusNavigationDirection.Next);
                // The event stays unhandled after focus moves, so the grid still processes Enter.
                e.Handled = false;
            }
            else
            {
                e.Handled = false;
            }
        }
    }
}
