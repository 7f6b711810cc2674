/*
 * WPF user control with no logic of its own; its constructor calls InitializeComponent, which
 * loads the content declared in its XAML.
 */
using System.Windows.Controls;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ProjectDeviceProperties.View
{
	/// <summary>
	/// Interaction logic for ProjectDevicePropertyGridView.xaml
	/// </summary>
	public partial class ProjectDevicePropertyGridView : UserControl
	{
		public ProjectDevicePropertyGridView()
		{
			InitializeComponent();
		}
	}
}
