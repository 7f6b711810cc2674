/*
 * WPF user control code-behind whose only work is loading its XAML layout.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace Siemens.Dalrilin.CPD.Product.Objects.Fuse.FuseIec.Views;

[ExcludeFromCodeCoverage]
public partial class FuseIecConfigureView : UserControl
{
    public FuseIecConfigureView()
    {
        // Builds the child elements declared in the matching XAML file.
        InitializeComponent();
    }
}
