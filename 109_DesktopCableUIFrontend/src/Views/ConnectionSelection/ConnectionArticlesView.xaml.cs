using System.Windows;
using System.Windows.Controls;

namespace Desktop.Cable.UI.Frontend.Views.ConnectionSelection;

/// <summary>
/// Interaction logic for ConnectionArticlesView.xaml
/// </summary>
public partial class ConnectionArticlesView : UserControl
{
	/// <summary>
	/// Holds no code-behind state; everything is in the XAML.
	/// </summary>
	public ConnectionArticlesView()
	{
		InitializeComponent();
	}
}
