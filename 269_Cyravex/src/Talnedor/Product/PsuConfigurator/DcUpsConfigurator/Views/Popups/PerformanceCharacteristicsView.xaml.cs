using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.Views.Popups;

public partial class PerformanceCharacteristicsView : UserControl
{
    /// <summary>
    /// InitializeComponent builds the XAML content here; without it the comparison view renders
    /// empty.
    /// </summary>
    public PerformanceCharacteristicsView()
    {
        // Needed for designer view don't delete
        this.InitializeComponent();
    }
}
