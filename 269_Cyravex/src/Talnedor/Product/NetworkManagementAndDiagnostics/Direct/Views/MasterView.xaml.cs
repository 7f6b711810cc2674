using System.Windows;
using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.NetworkManagementAndDiagnostics.Direct.Views
{
	/// <summary>
	/// Interaction logic for MasterView.xaml
	/// </summary>
	public partial class MasterView : UserControl
	{
		public MasterView()
		{
			// Loads the master screen's layout from markup; the class adds nothing beyond it.
			InitializeComponent();
		}
	}
}
