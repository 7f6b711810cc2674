/*
 * Popup derived from PopupControl whose constructor only loads its XAML-declared layout through
 * InitializeComponent.
 */
using Cyravex.Windows.Prism.Popup.Controls;

namespace Cyravex.Talnedor.Product.NewDevice.Views;

/// <summary>
///     Interaktionslogik für NewDevicePopup.xaml
/// </summary>
public partial class NewDevicePopup : PopupControl
{
    public NewDevicePopup()
    {
        InitializeComponent();
    }
}
