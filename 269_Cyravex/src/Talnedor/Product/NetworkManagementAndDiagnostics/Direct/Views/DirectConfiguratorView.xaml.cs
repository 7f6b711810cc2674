/*
 * WPF user control code-behind; the control's content is defined in its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.NetworkManagementAndDiagnostics.Direct.Views
{
	/// <summary>
	/// Interaktionslogik für DirectConfiguratorView.xaml
	/// </summary>
	public partial class DirectConfiguratorView : UserControl
	{
		public DirectConfiguratorView()
		{
			// Loads the XAML content; without this call the control renders empty.
			InitializeComponent();
		}
	}
}
