using System.Windows.Controls;

namespace Desktop.Cable.UI.Frontend.Views.ConnectionSelection;

/// <summary>
/// Interaction logic for ConnectionCheckDetailsView.xaml
/// </summary>
public partial class ConnectionCheckDetailsView : UserControl
{
	/// <summary>
	/// Holds no code-behind state; content comes from XAML.
	/// </summary>
	public ConnectionCheckDetailsView()
	{
		InitializeComponent();
	}
}
