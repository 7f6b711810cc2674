/*
 * Catalog area user control whose constructor loads its layout from the matching XAML markup.
 */
using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.CpuAssistant.Base.Views
{
	/// <summary>
	/// Interaktionslogik für CatalogAreaView.xaml
	/// </summary>
	public partial class CatalogAreaView : UserControl
	{
		public CatalogAreaView()
		{
			InitializeComponent();
		}
	}
}
