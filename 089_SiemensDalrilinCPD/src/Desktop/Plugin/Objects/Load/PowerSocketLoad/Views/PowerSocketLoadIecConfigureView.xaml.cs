/*
 * WPF user control code-behind, excluded from coverage, whose constructor only builds the
 * XAML-defined content.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace Siemens.Dalrilin.CPD.Desktop.Plugin.Objects.Load.PowerSocketLoad.Views;

[ExcludeFromCodeCoverage]
public partial class PowerSocketLoadIecConfigureView : UserControl
{
    public PowerSocketLoadIecConfigureView()
    {
        // Without this generated call, the markup's child controls and bindings are never created.
        InitializeComponent();
    }
}
