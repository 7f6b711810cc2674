/*
 * WPF user control whose only code loads its XAML-defined layout.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederUl.Views.Common;

[ExcludeFromCodeCoverage]
public partial class InfeedAndLoadSettings : UserControl
{
    public InfeedAndLoadSettings()
    {
        // Builds the XAML content; without this call the control renders empty.
        InitializeComponent();
    }
}
