/*
 * Popup control whose visual layout comes from XAML; the constructor only loads that markup, with
 * any behaviour supplied by the PopupControl base class.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.RulesViewer.ViewModels;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Windows.Prism.Popup.Controls;


namespace Cyravex.Base.Prism.SelectionTool.BaseModules.RulesViewer.Views
{
	/// <summary>
	/// Interaction logic for RulesPopup.xaml
	/// </summary>
	public partial class RulesPopup : PopupControl
	{
		#region Constructors

		public RulesPopup()
		{
			InitializeComponent();
		}

		#endregion Constructors
	}
}
