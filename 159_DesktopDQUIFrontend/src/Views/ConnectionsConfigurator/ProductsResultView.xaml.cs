/*
 * Code-behind for the products result control; the constructor only loads its XAML layout.
 */
using System.Windows.Controls;

namespace Desktop.DQ.UI.Frontend.Views.ConnectionsConfigurator
{
    public partial class ProductsResultView : UserControl
    {
        public ProductsResultView()
        {
            this.InitializeComponent();
        }
    }
}
