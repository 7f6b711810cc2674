// AsiChooserPopup: the popup that shows AsiChooserPopupViewModel (view missing from the tree; NetworkViewModel/NetworkInterfaceViewModel opens it through IPopupService.ShowModal).
using Cyravex.Windows.Prism.Popup.Controls;

namespace Cyravex.Talnedor.Product.NetworkConfigurator.Views.Popups
{
    public partial class AsiChooserPopup : PopupControl
    {
        public AsiChooserPopup()
        {
            InitializeComponent();
        }
    }
}
