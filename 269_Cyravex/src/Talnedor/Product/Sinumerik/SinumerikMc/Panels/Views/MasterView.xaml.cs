/*
 * WPF user control code-behind whose constructor only loads its paired XAML.
 */
using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.Panels.Views;

public partial class MasterView : UserControl
{
    public MasterView()
    {
        // Without this call the control has none of its XAML content.
        InitializeComponent();
    }
}
