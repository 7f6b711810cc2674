/*
 * WPF user control whose code-behind only loads its XAML layout.
 */
using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.Sidoor.Overview.Views
{
	/// <summary>
	/// Interaktionslogik für ArticleView.xaml
	/// </summary>
	public partial class ArticleView : UserControl
	{
		#region Kosntruktor

		public ArticleView()
		{
			// Creates the elements declared in the paired markup.
			InitializeComponent();
		}

		#endregion
	}
}
