using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.Views.Results;

public partial class DcUpsConfigurationTimesView : UserControl
{
    /// <summary>
    /// InitializeComponent builds the XAML content; without it this view renders empty.
    /// </summary>
    public DcUpsConfigurationTimesView()
    {
        // Needed for designer view don't delete
        this.InitializeComponent();
    }
}
