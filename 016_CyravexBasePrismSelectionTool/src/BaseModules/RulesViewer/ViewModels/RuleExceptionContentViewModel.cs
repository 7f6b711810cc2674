/*
 * A popup view model that adds no members to BasePopupViewModel.
 */
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.RulesViewer.ViewModels {
	public class RuleExceptionContentViewModel : BasePopupViewModel {
	}
}
