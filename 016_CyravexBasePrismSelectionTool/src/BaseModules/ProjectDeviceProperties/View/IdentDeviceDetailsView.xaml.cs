/*
 * WPF user control with no logic of its own; the constructor only loads the content declared in
 * its XAML.
 */
using System.Windows.Controls;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ProjectDeviceProperties.View
{
	/// <summary>
	/// Interaction logic for IdentDeviceDetailsView.xaml
	/// </summary>
	public partial class IdentDeviceDetailsView : UserControl
	{
		public IdentDeviceDetailsView()
		{
			InitializeComponent();
		}
	}
}
