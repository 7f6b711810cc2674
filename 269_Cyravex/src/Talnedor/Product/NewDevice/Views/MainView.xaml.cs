/*
 * WPF user control whose constructor only loads its XAML-declared content through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.NewDevice.Views;

public partial class MainView : UserControl
{
    public MainView()
    {
        InitializeComponent();
    }
}
