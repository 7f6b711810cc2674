/*
 * Code-behind for a WPF user control; the constructor only calls InitializeComponent, so all
 * layout and behavior come from the XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace Desktop.Cable.UI.Frontend.Views.ConnectionSelection;

/// <summary>
/// Interaction logic for ConnectionArticlesAddAdditionalArticlesView.xaml
/// </summary>
public partial class ConnectionArticlesAddAdditionalArticlesView : UserControl
{
	public ConnectionArticlesAddAdditionalArticlesView()
	{
		InitializeComponent();
	}
}
