/*
 * WPF user control code-behind with no logic beyond loading its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.NetworkManagementAndDiagnostics.Shared.Views
{
	/// <summary>
	/// Interaktionslogik für ArticleView.xaml
	/// </summary>
	public partial class ArticleView : UserControl
	{
		public ArticleView()
		{
			// Builds the control's XAML content; it must run before any named element is used.
			InitializeComponent();
		}
	}
}
