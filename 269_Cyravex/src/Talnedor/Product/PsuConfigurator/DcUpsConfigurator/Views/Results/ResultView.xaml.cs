using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.Views.Results;

public partial class ResultView : UserControl
{
    /// <summary>
    /// InitializeComponent builds the XAML content; without it nothing renders.
    /// </summary>
    public ResultView()
    {
        // Needed for designer view don't delete
        this.InitializeComponent();
    }
}
