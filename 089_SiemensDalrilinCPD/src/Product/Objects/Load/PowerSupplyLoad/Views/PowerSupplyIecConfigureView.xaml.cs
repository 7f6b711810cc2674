/*
 * Code-behind for a WPF user control whose constructor only loads the layout declared in its XAML;
 * coverage tools skip it.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace Siemens.Dalrilin.CPD.Product.Objects.Load.PowerSupplyLoad.Views;

[ExcludeFromCodeCoverage]
public partial class PowerSupplyIecConfigureView : UserControl
{
    public PowerSupplyIecConfigureView()
    {
        InitializeComponent();
    }
}
