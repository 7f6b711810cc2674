/*
 * Gives a WPF user control whose constructor only loads the layout declared in its XAML markup.
 */
using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.RuntimeOptions.Views;

public partial class MainPageView : UserControl
{
    public MainPageView()
    {
        InitializeComponent();
    }
}
