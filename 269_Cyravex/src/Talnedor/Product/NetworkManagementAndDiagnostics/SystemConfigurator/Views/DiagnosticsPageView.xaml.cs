using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.NetworkManagementAndDiagnostics.SystemConfigurator.Views
{
	/// <summary>
	/// Codebehind of the diagnostics page view.
	/// </summary>
	public partial class DiagnosticsPageView : UserControl
	{
		public DiagnosticsPageView()
		{
			// Loads the paired XAML; named controls exist only after this.
			InitializeComponent();
		}
	}
}
