using System.Windows.Controls;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ProjectDeviceProperties.View
{
	/// <summary>
	/// Interaction logic for DeviceDetailsView.xaml
	/// </summary>
	public partial class DeviceDetailsView : UserControl
	{
		public DeviceDetailsView()
		{
			// Loads the XAML; named elements stay null until this call returns.
			InitializeComponent();
		}
	}
}
