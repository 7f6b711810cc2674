/*
 * Popup deriving from PopupControl whose code-behind does nothing beyond loading its
 * markup-defined layout in the constructor.
 */
using System.Windows;
using Cyravex.Windows.Prism.Popup.Controls;

namespace Cyravex.SelectionTool.Product.MigrationWizard.Views.Popups {
	/// <summary>
	/// Interaction logic for TechnicalComparePopup.xaml
	/// </summary>
	public partial class TechnicalComparePopup : PopupControl {
		#region Contructors

		public TechnicalComparePopup() {
			InitializeComponent();
		}
		#endregion
	}
}
