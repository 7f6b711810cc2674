/*
 * Code-behind for a user control that loads its XAML layout and makes Enter in the length text box
 * move keyboard focus onward.
 */
using Desktop.Common.UI.Controls;
using System.Windows.Controls;
using System.Windows.Input;

namespace Desktop.DQ.UI.Frontend.Views
{
    public partial class AdditionalArticleConfiguratorView : UserControl
    {
        public AdditionalArticleConfiguratorView()
        {
            this.InitializeComponent();
        }

        private void LengthTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter moves focus to the next element, as Tab would; the sender must be a
            // CellTextBox or the cast throws.
            if (e.Key == Key.Enter)
            {
                ((CellTextBox)sender).MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
            }
        }
    }
}
