/*
 * Code-behind for a WPF user control whose constructor just loads the paired XAML.
 */
using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.Dalrilin.GlobalSettings.Views;

public partial class FeederDefaultsPageView : UserControl
{
    public FeederDefaultsPageView()
    {
        InitializeComponent();
    }
}
