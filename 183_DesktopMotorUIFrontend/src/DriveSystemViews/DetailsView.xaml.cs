namespace Desktop.Motor.UI.Frontend.DriveSystemViews;
/// <summary>
/// Interaction logic for DetailsView.xaml
/// </summary>
public partial class DetailsView: System.Windows.Controls.UserControl
{
	/// <summary>
	/// InitializeComponent creates the named suitability, inertia and ramp-up elements; they are
	/// null until it runs.
	/// </summary>
	public DetailsView()
	{
		InitializeComponent();
	}
}
