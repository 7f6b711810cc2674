/*
 * WPF user control code-behind that adds no logic beyond loading its XAML layout.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace Siemens.Dalrilin.CPD.Product.Objects.Fuse.FuseIec.Views;

[ExcludeFromCodeCoverage]
public partial class FuseBaseUnitConfigView : UserControl
{
    public FuseBaseUnitConfigView()
    {
        // Loads the paired XAML markup and builds the control's visual tree.
        InitializeComponent();
    }
}
