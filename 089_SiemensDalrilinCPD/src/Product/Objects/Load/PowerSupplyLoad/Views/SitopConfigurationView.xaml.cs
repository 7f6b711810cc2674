/*
 * WPF user-control code-behind that holds no logic of its own beyond building its XAML-defined
 * layout.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace Siemens.Dalrilin.CPD.Product.Objects.Load.PowerSupplyLoad.Views;

[ExcludeFromCodeCoverage]
public partial class SitopConfigurationView : UserControl
{
    public SitopConfigurationView()
    {
        InitializeComponent();
    }
}
