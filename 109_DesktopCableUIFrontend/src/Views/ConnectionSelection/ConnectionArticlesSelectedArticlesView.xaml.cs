/*
 * Code-behind for a WPF user control whose constructor just runs InitializeComponent to build the
 * XAML-defined content.
 */
using System.Windows;
using System.Windows.Controls;

namespace Desktop.Cable.UI.Frontend.Views.ConnectionSelection;
	
/// <summary>
/// Interaction logic for ConnectionArticlesSelectedArticlesView.xaml
/// </summary>
public partial class ConnectionArticlesSelectedArticlesView : UserControl
{
	public ConnectionArticlesSelectedArticlesView()
	{
		InitializeComponent();
	}
}
