/*
 * Code-behind for another XAML-defined user control, adding no behaviour.
 */
using System.Windows;
using System.Windows.Controls;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.UserSelectorAccessoryChooser.Views
{
	public partial class MasterView : UserControl
	{
		public MasterView()
		{
			// Builds the visual tree from the XAML.
			InitializeComponent();
		}
	}
}
