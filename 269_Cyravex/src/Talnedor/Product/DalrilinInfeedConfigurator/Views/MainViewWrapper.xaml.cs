/*
 * Wrapper control whose constructor only loads its XAML-defined layout.
 */
using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.DalrilinInfeedConfigurator.Views;

public partial class MainViewWrapper : UserControl
{
    public MainViewWrapper()
    {
        InitializeComponent();
    }
}
