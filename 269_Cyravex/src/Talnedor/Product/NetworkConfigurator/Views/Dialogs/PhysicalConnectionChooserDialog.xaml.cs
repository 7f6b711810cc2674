// PhysicalConnectionChooserDialog: the popup that shows PhysicalConnectionChooserViewModel (view missing from the tree; ConfiguratorViewModel opens it through IPopupService.ShowModal).
using Cyravex.Windows.Prism.Popup.Controls;

namespace Cyravex.Talnedor.Product.NetworkConfigurator.Views.Dialogs
{
    public partial class PhysicalConnectionChooserDialog : PopupControl
    {
        public PhysicalConnectionChooserDialog()
        {
            InitializeComponent();
        }
    }
}
