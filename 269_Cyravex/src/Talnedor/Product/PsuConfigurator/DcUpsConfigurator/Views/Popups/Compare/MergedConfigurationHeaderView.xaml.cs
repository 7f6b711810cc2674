/*
 * WPF user control whose code only loads its XAML-defined layout.
 */
using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.Views.Popups.Compare;

public partial class MergedConfigurationHeaderView : UserControl
{
    public MergedConfigurationHeaderView()
    {
        // Builds the XAML content; without it the control stays empty.
        InitializeComponent();
    }
}
