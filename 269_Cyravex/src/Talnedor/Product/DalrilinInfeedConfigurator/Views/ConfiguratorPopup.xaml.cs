/*
 * Popup control whose constructor only loads its XAML-defined content.
 */
using Cyravex.Windows.Prism.Popup.Controls;

namespace Cyravex.Talnedor.Product.DalrilinInfeedConfigurator.Views;

public partial class ConfiguratorPopup : PopupControl
{
    public ConfiguratorPopup()
    {
        InitializeComponent();
    }
}
