/*
 * WPF user control whose constructor only calls InitializeComponent, building the control from its
 * XAML markup with no further logic.
 */
using System.Windows.Controls;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ProjectDeviceProperties.View
{
	/// <summary>
	/// Interaction logic for SolutionPropertiesView.xaml
	/// </summary>
	public partial class SolutionPropertiesView : UserControl
	{
		public SolutionPropertiesView()
		{
			InitializeComponent();
		}
	}
}
