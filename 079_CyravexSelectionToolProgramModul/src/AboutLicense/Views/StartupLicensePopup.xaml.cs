/*
 * Code-behind for the startup license popup; it only loads its XAML-defined content.
 */
using Cyravex.Windows.Prism.Popup.Controls;

namespace Cyravex.SelectionTool.Program.Modules.AboutLicense.Views
{
	public partial class StartupLicensePopup : PopupControl
	{
		public StartupLicensePopup()
		{
			InitializeComponent();
		}
	}
}
