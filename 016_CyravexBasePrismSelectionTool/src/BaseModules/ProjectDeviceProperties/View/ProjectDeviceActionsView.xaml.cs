/*
 * WPF user control whose code-behind holds only a constructor, which calls InitializeComponent to
 * build the control from its XAML markup.
 */
using System.Windows.Controls;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ProjectDeviceProperties.View
{
	/// <summary>
	/// Interaction logic for ProjectDeviceActionsView.xaml
	/// </summary>
	public partial class ProjectDeviceActionsView : UserControl
	{
		public ProjectDeviceActionsView()
		{
			InitializeComponent();
		}
	}
}
