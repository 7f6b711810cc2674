using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.Views.Properties;

public partial class PropertyView : UserControl
{
    /// <summary>
    /// InitializeComponent builds the XAML content; without it nothing renders.
    /// </summary>
    public PropertyView()
    {
        // Needed for designer view don't delete
        this.InitializeComponent();
    }
}
