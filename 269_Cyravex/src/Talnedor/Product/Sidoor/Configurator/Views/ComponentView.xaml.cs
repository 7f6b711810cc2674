/*
 * WPF user control whose content comes entirely from its XAML.
 */
using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.Sidoor.Configurator.Views;

public partial class ComponentView : UserControl
{
    public ComponentView()
    {
        InitializeComponent();
    }
}
