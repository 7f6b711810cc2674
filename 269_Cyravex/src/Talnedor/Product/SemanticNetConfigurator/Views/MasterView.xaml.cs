/*
 * Gives a WPF user control that adds no logic beyond loading its XAML-defined layout on
 * construction.
 */
using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.SemanticNetConfigurator.Views;

public partial class MasterView : UserControl
{
    public MasterView()
    {
        InitializeComponent();
    }
}
