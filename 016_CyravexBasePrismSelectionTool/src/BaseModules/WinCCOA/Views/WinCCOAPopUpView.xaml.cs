using Cyravex.Windows.Prism.Popup.Controls;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.WinCCOA.Views
{
	/// <summary>
	/// Interaction logic for WinCCOAPopUpView.xaml
	/// </summary>
	public partial class WinCCOAPopUpView : PopupControl
	{
		/// <summary>
		/// Only loads the markup; there is no other logic.
		/// </summary>
		public WinCCOAPopUpView()
		{
			InitializeComponent();

		}


	}
}
