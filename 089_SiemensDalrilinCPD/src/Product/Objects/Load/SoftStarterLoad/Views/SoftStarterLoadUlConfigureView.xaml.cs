/*
 * WPF user control code-behind whose only behaviour is building its layout from the paired XAML.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace Siemens.Dalrilin.CPD.Product.Objects.Load.SoftStarterLoad.Views;

[ExcludeFromCodeCoverage]
public partial class SoftStarterLoadUlConfigureView : UserControl
{
    public SoftStarterLoadUlConfigureView()
    {
        // Loads the paired XAML markup; without this call the control stays empty.
        InitializeComponent();
    }
}
