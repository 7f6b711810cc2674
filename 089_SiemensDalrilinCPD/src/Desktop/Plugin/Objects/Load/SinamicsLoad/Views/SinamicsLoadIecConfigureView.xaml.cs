/*
 * WPF user control code-behind; all of its layout comes from the paired XAML.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace Siemens.Dalrilin.CPD.Desktop.Plugin.Objects.Load.SinamicsLoad.Views;

/// <summary>
/// SinamicsLoadIecConfigureView
/// </summary>
[ExcludeFromCodeCoverage]
public partial class SinamicsLoadIecConfigureView : UserControl
{
    public SinamicsLoadIecConfigureView()
    {
        // Builds the element tree defined in the XAML, so named elements exist only after this
        // call.
        InitializeComponent();
    }
}
