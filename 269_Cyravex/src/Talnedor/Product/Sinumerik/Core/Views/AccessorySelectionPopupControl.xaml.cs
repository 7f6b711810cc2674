/*
 * Code-behind for a popup control derived from PopupControl; its constructor loads the
 * XAML-defined layout through InitializeComponent and adds no logic of its own.
 */
using Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels;
using Cyravex.Windows.Prism.Popup.Controls;
using System.Windows;
using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.Views
{
    /// <summary>
    /// Interaction logic for AccessorySelectionPopupControl.xaml
    /// </summary>
    public partial class AccessorySelectionPopupControl : PopupControl
    {
        public AccessorySelectionPopupControl()
        {
            InitializeComponent();
        }
    }
}
