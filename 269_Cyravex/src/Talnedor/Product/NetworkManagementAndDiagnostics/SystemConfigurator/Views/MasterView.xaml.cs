/*
 * Code-behind for a WPF user control; its constructor loads the XAML layout.
 */
using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.NetworkManagementAndDiagnostics.SystemConfigurator.Views
{
	public partial class MasterView : UserControl
	{
		public MasterView()
		{
			InitializeComponent();
		}
	}
}
