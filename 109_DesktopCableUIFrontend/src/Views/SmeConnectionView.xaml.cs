using System.Windows;
using System.Windows.Controls;

namespace Desktop.Cable.UI.Frontend.Views;

/// <summary>
/// SME connection primitive
/// </summary>
public partial class SmeConnectionView : UserControl
{
	/// <summary>
	/// Has no code-behind logic beyond loading the XAML.
	/// </summary>
	public SmeConnectionView()
	{
		InitializeComponent();
	}
}
