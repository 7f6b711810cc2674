/*
 * Hosts a MessageViewerViewModel in a popup and serves as its navigation. Go-to is always
 * disabled, and Close runs the popup's close command when one is set.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.RulesViewer.Model;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.RulesViewer.ViewModels {
	class PluginRulesPopupViewModel : BasePopupViewModel, IMessageNavigation {
		public PluginRulesPopupViewModel(IMessageLoader loader) {
			Viewer = new MessageViewerViewModel(this, loader);
		}

		public MessageViewerViewModel Viewer { get; }
		public bool CanGoTo() {
			return false;
		}

		public void GoTo() {
		}
		public void Close() {
			CloseCommand?.Execute();
		}
	}
}
