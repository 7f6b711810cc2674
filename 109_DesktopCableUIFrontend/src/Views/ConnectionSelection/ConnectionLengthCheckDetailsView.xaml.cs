/*
 * Minimal code-behind for a WPF user control; the constructor loads its XAML through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace Desktop.Cable.UI.Frontend.Views.ConnectionSelection;

/// <summary>
/// Interaction logic for ConnectionLengthCheckDetailsView.xaml
/// </summary>
public partial class ConnectionLengthCheckDetailsView : UserControl
{
	public ConnectionLengthCheckDetailsView()
	{
		InitializeComponent();
	}
}
