/*
 * Code-behind for a popup view that moves keyboard focus to its first focusable element once the
 * view has loaded.
 */
using System.Windows;
using System.Windows.Input;
using Cyravex.Windows.Controls.Popup;

namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Views.Popups
{
    /// <summary>
    /// Interaction logic for ArticleMultiplierView.xaml
    /// </summary>
    public partial class ArticleMultiplierView
    {
        public ArticleMultiplierView()
        {
            InitializeComponent();
            Loaded += ArticleMultiplierView_Loaded;
        }

        private void ArticleMultiplierView_Loaded(object sender, RoutedEventArgs e)
        {
            // Waits for Loaded so that the visual tree exists and focus can move.
            MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
        }
    }
}
