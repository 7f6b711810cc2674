/*
 * Code-behind for a WPF user control whose content is defined wholly in XAML.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace Siemens.Dalrilin.CPD.Product.Objects.Load.ElectricalLoadUl.Views;

[ExcludeFromCodeCoverage]
public partial class ElectricalLoadUlConfigureView : UserControl
{
    public ElectricalLoadUlConfigureView()
    {
        // Builds the markup's elements into this control.
        InitializeComponent();
    }
}
