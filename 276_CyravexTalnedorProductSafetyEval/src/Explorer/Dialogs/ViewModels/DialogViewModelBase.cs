/*
 * Base for popup dialog view models: it holds the popup service, and both CloseCommand and the
 * protected Close used by subclasses ask that service to close the popup showing this view model.
 */
using System.Windows.Input;
using Cyravex.Base.Ui.Mvvm;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Mvvm;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Explorer.Dialogs.ViewModels
{
    class DialogViewModelBase : ViewModelBase
    {
        protected IPluginPopupService PopupService { get; }
        public ICommand CloseCommand { get; }
        public DialogViewModelBase(IPluginPopupService popupService)
        {
            PopupService = popupService;
            CloseCommand = new DelegateCommand(executeMethod: Close);
        }

        protected void Close()
        {
            PopupService.Close(this);
        }
    }
}
