/*
 * Popup control code-behind that only loads its XAML markup when constructed.
 */
using Cyravex.Windows.Prism.Popup.Controls;
namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.MotionControl.Views;
public partial class InformationMessagePopup : PopupControl
{
    public InformationMessagePopup()
    {
        InitializeComponent();
    }
}
