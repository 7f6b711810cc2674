/*
 * Shows the disclaimer text and records whether the user accepted it before the dialog closes.
 */
using Cyravex.Base.Ui.Mvvm;
using Cyravex.Plugin;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Explorer.Dialogs.ViewModels
{
    class DisclaimerDialogViewModel : DialogViewModelBase
    {
        public DisclaimerDialogViewModel(IPluginPopupService popupService) : base(popupService)
        {
            AcceptCommand = new CustomCommandDefinition(
                command: new DelegateCommand(executeMethod: OnAccept),
                textId: "SafetyEvaluation.Disclaimer.Accept");

            DisclaimerText = new ProgramText("SafetyEvaluation.Disclaimer.Text");
        }

        private void OnAccept()
        {
            // The flag is set before Close, so it is already true when the popup closes; closing
            // through the inherited CloseCommand leaves it false, which lets a caller tell
            // dismissal from acceptance.
            UserHasAccepted = true;
            Close();
        }

        public bool UserHasAccepted { get; private set; } = false;

        public CustomCommandDefinition AcceptCommand { get; }
        public ProgramText DisclaimerText { get; }
    }
}
