// Code-behind of the popup that BaseMasterViewModel shows for CreateNewSoftwarePopupViewModel.
using Cyravex.Windows.Prism.Popup.Controls;

namespace Cyravex.SelectionTool.Product.SoftwareConnections.View
{
    public partial class CreateNewSoftwarePopupView : PopupControl
    {
        public CreateNewSoftwarePopupView()
        {
            InitializeComponent();
        }
    }
}
