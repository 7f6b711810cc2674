/*
 * WPF user control code-behind; creating an instance only builds the visual tree declared in XAML.
 */
using System.Windows.Controls;

namespace Cyravex.Talnedor.Base.UserSelection.Engine.Views.TileViews;

/// <summary>
///     Interaction logic for TileNumericComponentView.xaml
/// </summary>
public partial class TileNumericComponentView : UserControl
{
    public TileNumericComponentView()
    {
        InitializeComponent();
    }
}
