/*
 * Code-behind for a WPF user control whose content and bindings are defined entirely in its XAML
 * markup.
 */
using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.Views.Results;

public partial class DcUpsConfigurationSelectionStatusView : UserControl
{
    /// <summary>
    /// InitializeComponent builds the markup's elements; without it the control renders empty.
    /// </summary>
    public DcUpsConfigurationSelectionStatusView()
    {
        // Needed for designer view don't delete
        this.InitializeComponent();
    }
}
