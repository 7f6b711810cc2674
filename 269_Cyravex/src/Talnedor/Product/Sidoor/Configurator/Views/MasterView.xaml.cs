/*
 * Code-behind for a WPF user control; its layout lives in XAML.
 */
using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.Sidoor.Configurator.Views;

public partial class MasterView : UserControl
{
    public MasterView()
    {
        InitializeComponent();
    }
}
