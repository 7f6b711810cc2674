/*
 * Code-behind holding only the constructor that loads this control's XAML.
 */
using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.Sidoor.Configurator.Views;

public partial class SchematicView : UserControl
{
    public SchematicView()
    {
        InitializeComponent();
    }
}
