using System.Windows;
using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.Views
{
    /// <summary>
    /// Interaction logic for CatalogView.xaml
    /// </summary>
    public partial class CatalogView
    {
        public CatalogView()
        {
            // InitializeComponent loads the markup; named elements are null until it has run.
            InitializeComponent();
        }
    }
}
