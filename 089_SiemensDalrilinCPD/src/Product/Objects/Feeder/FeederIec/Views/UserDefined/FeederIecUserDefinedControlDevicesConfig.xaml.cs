/*
 * Code-behind for a WPF user control that only loads its XAML, where all of its content and
 * bindings are declared.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederIec.Views.UserDefined;

[ExcludeFromCodeCoverage]
public partial class FeederIecUserDefinedControlDevicesConfig : UserControl
{
    public FeederIecUserDefinedControlDevicesConfig()
    {
        InitializeComponent();
    }
}
