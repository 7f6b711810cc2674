namespace Desktop.Motor.UI.Frontend.DriveSystemViews;
/// <summary>
/// Interaction logic for ConfigurationView.xaml
/// </summary>
public partial class ConfigurationView: Desktop.Common.UI.Frontend.NavigatableView
{
	/// <summary>
	/// Derives from NavigatableView rather than UserControl, so the markup root must stay
	/// frontend:NavigatableView to match.
	/// </summary>
	public ConfigurationView()
	{
		InitializeComponent();
	}
}
