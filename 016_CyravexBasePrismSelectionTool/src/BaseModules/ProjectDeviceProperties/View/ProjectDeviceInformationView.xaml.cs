/*
 * WPF user control with no code-behind logic; its constructor calls InitializeComponent, which
 * loads the content declared in the XAML markup.
 */
using System.Windows.Controls;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ProjectDeviceProperties.View
{
	/// <summary>
	/// Interaction logic for ProjectDeviceInformationView.xaml
	/// </summary>
	public partial class ProjectDeviceInformationView : UserControl
	{
		public ProjectDeviceInformationView()
		{
			InitializeComponent();
		}
	}
}
