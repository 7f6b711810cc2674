using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.OtherDeviceConfigurator.Views;

public partial class MasterView : UserControl
{
    /// <summary>
    /// Initialises the controls and all child widgets declared in the accompanying
    /// XAML resource.
    /// </summary>
    public MasterView()
    {
        // Must run first; named elements from the XAML are null until this call loads it.
        InitializeComponent();
    }
}
