/*
 * Disclaimer popup state. The scroll command latches IsScrolledToBottom to true, which the view
 * can bind to, and the hyperlink command passes a string parameter to ProcessHelper.StartProcess.
 */
using System.Windows.Input;
using Cyravex.Windows.Prism.Popup;
using Microsoft.Practices.Prism.Commands;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.TstEcadExport.ViewModel;

internal class DisclaimerPopupViewModel : BasePopupViewModel {
	public ICommand OnScrollToBottomCommand { get; }

	public DelegateCommand<string> OpenHyperlinkCommand { get; }

	private bool _isScrolledToBottom;

	public bool IsScrolledToBottom {
		get => _isScrolledToBottom;
		set {
			// This acts as a one-way latch: once true it cannot return to false, and setting false
			// or setting true again raises no change notification.
			if (_isScrolledToBottom == value || value is false) {
				return;
			}
			_isScrolledToBottom = true;
			OnPropertyChanged();
		}
	}

	public DisclaimerPopupViewModel() {
		OnScrollToBottomCommand = new DelegateCommand(() => IsScrolledToBottom = true);
		OpenHyperlinkCommand    = new DelegateCommand<string>(OnOpenHyperlink);
	}

	private static void OnOpenHyperlink(object? parameter) {
		// Command parameters that are not strings are ignored, so nothing is started.
		if (parameter is not string url) {
			return;
		}
		ProcessHelper.StartProcess(url);
	}
}
