using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.ProductsConfigurator.Views
{
	/// <summary>
	/// The main view of the ProductsConfigurator view.
	/// </summary>
	public partial class ProductsConfiguratorMainView : UserControl
	{
		/// <summary>
		/// Default constructor
		/// </summary>
		public ProductsConfiguratorMainView()
		{
			// Loads the XAML markup; without this call the view stays empty.
			InitializeComponent();
		}
	}
}
