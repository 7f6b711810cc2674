/*
 * Code-behind for a WPF user control that only loads its XAML markup and is excluded from coverage
 * measurement.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederIec.Views;

[ExcludeFromCodeCoverage]
public partial class FeederIecMotorDirectOnlineConfigureView : UserControl
{
    public FeederIecMotorDirectOnlineConfigureView()
    {
        // Loads the XAML, so named elements exist only after this call.
        InitializeComponent();
    }
}
