/*
 * Code-behind for a popup view that moves keyboard focus to its first focusable element as soon as
 * the view has loaded.
 */
using System.Windows;
using System.Windows.Input;
using Cyravex.Windows.Controls.Popup;

namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Views.Popups
{
    /// <summary>
    /// Interaction logic for AccessorySelectionView.xaml
    /// </summary>
    public partial class AccessorySelectionView
    {
        public AccessorySelectionView()
        {
            InitializeComponent();
            Loaded += AccessorySelectionView_Loaded;
        }

        private void AccessorySelectionView_Loaded(object sender, RoutedEventArgs e)
        {
            // Done on Loaded because the elements must exist in the visual tree before focus can
            // move to them.
            MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
        }
    }
}
