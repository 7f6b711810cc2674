/*
 * WPF user control that does nothing beyond loading its XAML markup.
 */
using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.Sidoor.Configurator.Views;

public partial class SchematicProgressView : UserControl
{
    public SchematicProgressView()
    {
        InitializeComponent();
    }
}
