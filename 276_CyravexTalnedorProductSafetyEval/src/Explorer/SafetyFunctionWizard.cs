/*
 * Opens the dialog for creating a new safety function in a given area. A
 * NewFunctionDialogViewModel is built from the root, the area and the injected services. It is
 * placed in a popup whose close and create commands come from that view model, shown through the
 * popup service with ShowModal, and then returned to the caller.
 */
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Explorer.Dialogs.ViewModels;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Explorer
{
    class SafetyFunctionWizard : ISafetyFunctionWizard
    {
        private readonly IPluginPopupService _popupService;
        private readonly ITranslatorFactory _translator;
        private readonly SafetyValuesService _safetyValuesService;
        private readonly ICultureProvider _cultureProvider;

        public SafetyFunctionWizard(IPluginPopupService popupService, ITranslatorFactory translator, SafetyValuesService safetyValuesService, ICultureProvider cultureProvider)
        {
            _popupService = popupService;
            _translator = translator;
            _safetyValuesService = safetyValuesService;
            _cultureProvider = cultureProvider;
        }

        public NewFunctionDialogViewModel GetNewSafetyFunction(Root root, Area area)
        {
            var viewModel = new NewFunctionDialogViewModel(_popupService, root, area, _translator, _safetyValuesService, _cultureProvider);

            // The footer has no buttons, so creating a function goes through the custom command
            // and closing goes through the header close button, both bound to the view model.
            // CustomCommands uses a collection initializer, so it adds to the collection the
            // definition already holds.
            var definition = new PopupDefinition()
            {
                Content = viewModel,

                HeaderButtons = PopupHeaderButtons.Close,
                Buttons = PopupFooterButtons.None,
                TitleTextId = "SafetyEvaluation.Start.NewFunction",

                CloseCommand = viewModel.CloseCommand,
                CustomCommands = { viewModel.CreateCommandDefinition },
            };

            _popupService.ShowModal(definition);

            return viewModel;
        }
    }
}
