/*
 * Code-behind for a WPF user control; construction only loads its XAML layout.
 */
namespace Desktop.Motor.UI.Frontend.DriveSystemViews;
/// <summary>Interaction logic for SumStateConfigView.xaml.</summary>
public partial class SumStateConfigView: System.Windows.Controls.UserControl
{
	public SumStateConfigView()
	{
		InitializeComponent();
	}
}
