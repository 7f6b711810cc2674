namespace Desktop.Motor.UI.Frontend.DriveSystemViews;

/// <summary>
/// Interaction logic for OptionsView.xaml
/// </summary>
public partial class OptionsView: System.Windows.Controls.UserControl
{
	/// <summary>
	/// Until InitializeComponent runs, StateLabel is null and the layout is empty.
	/// </summary>
	public OptionsView() => InitializeComponent();
}
