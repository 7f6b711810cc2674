/*
 * Opens the new-safety-area dialog as a modal popup and hands its view model back to the caller,
 * which reads the user's input from it after ShowModal returns.
 */
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Explorer.Dialogs.ViewModels;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Explorer
{
    internal class SafetyAreaWizard : ISafetyAreaWizard
    {
        private readonly IPluginPopupService _popupService;

        public SafetyAreaWizard(IPluginPopupService popupService)
        {
            _popupService = popupService;
        }

        /// <summary>
        /// Opens a wizard to create a new safety area.
        /// </summary>
        /// <returns>Returns the <see cref="NewSafetyAreaDialogViewModel"/>.</returns>
        public NewSafetyAreaDialogViewModel GetNewSafetyArea()
        {
            var vm = new NewSafetyAreaDialogViewModel(_popupService, false);
            // Footer buttons are off, so the view model's own create command is the only action
            // added, and the header close button runs its close command.
            var popupDefinition = new PopupDefinition
            {
                Content = vm,
                HeaderButtons = PopupHeaderButtons.Close,
                Buttons = PopupFooterButtons.None,
                TitleTextId = "SafetyEvaluation.Navigation.NewArea",
                CloseCommand = vm.CloseCommand,
                CustomCommands = { vm.CreateCommand }
            };

            _popupService.ShowModal(popupDefinition);
            return vm;
        }
    }
}
