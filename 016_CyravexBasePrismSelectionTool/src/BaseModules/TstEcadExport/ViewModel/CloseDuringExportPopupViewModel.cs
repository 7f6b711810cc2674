/*
 * Popup shown when the app is closed during an export, with two outcomes. CloseInfo closes it with
 * the Canceled state and CloseApp with the Rejected state. The code that opened the popup tells
 * the user's choice apart by that close state.
 */
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;
using Microsoft.Practices.Prism.Commands;
using DelegateCommand = Microsoft.Practices.Prism.Commands.DelegateCommand;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.TstEcadExport.ViewModel;

public class CloseDuringExportPopupViewModel : BasePopupViewModel {
	public DelegateCommand CloseInfo { get; }

	public DelegateCommand CloseApp { get; }

	public CloseDuringExportPopupViewModel() {
		CloseInfo = new DelegateCommand(OnCloseInfoExecute);
		CloseApp  = new DelegateCommand(OnCloseAppExecute);
	}

	private void OnCloseInfoExecute() {
		ClosePopup(PopupCloseStates.Canceled, this);
	}

	private void OnCloseAppExecute() {
		ClosePopup(PopupCloseStates.Rejected, this);
	}
}
