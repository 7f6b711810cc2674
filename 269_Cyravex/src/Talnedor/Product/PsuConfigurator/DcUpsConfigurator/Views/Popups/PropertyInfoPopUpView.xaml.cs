using Cyravex.Windows.Prism.Popup.Controls;

namespace Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.Views.Popups;

public partial class PropertyInfoPopUpView : PopupControl
{
    /// <summary>
    /// InitializeComponent builds the XAML content; without it the popup renders empty.
    /// </summary>
    public PropertyInfoPopUpView()
    {
        // Needed for designer view don't delete
        this.InitializeComponent();
    }
}
