/*
 * Toolbar item that inserts a new clearance. When its command runs, it opens an empty modal
 * clearance editor. If the editor reports a name, width and type, a clearance with a fresh id is
 * added to the operation input. Otherwise no input is returned and the base command does not run
 * the operation.
 */
using System;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Shared.Common.Infrastructure.Globalization;
using Shared.DCLink.DomainModel.Arrangement;
using Shared.DCLink.DomainServices.Arrangement;
using Shared.DCLink.DomainServices.Arrangement.Operation;

namespace Desktop.DCLink.UI.Frontend.ViewModels.Arrangement.Toolbar
{
    public sealed class InsertClearanceViewModel : ToolbarItemViewModel
    {
        private readonly ISizerPluginPopUpService _popupService;
        private readonly ISizerGlobalization _globalization;

        public InsertClearanceViewModel(ArrangementState state, IOperation operation, Action<OperationResult> applyResultCallback, ISizerPluginPopUpService popupService, ISizerGlobalization globalization) :
            base(state, operation, applyResultCallback)
        {
            _popupService = popupService;
            _globalization = globalization;
        }

        protected override OperationInput CreateInput()
        {
            var userInput = GetUserInput();
            if (userInput == null)
            {
                return null;
            }

            // Copies the base input and sets only Clearance.
            return base.CreateInput() with { Clearance = userInput };
        }

        private Clearance GetUserInput()
        {
            // Remains null unless the editor calls back; the no-op close and cancel commands leave
            // it null.
            Clearance clearance = null;
            var viewModel = new ClearanceEditorViewModel((name, width, type) =>
            {
                // Each confirmed insert gets a new id, so two inserts never share an identity.
                clearance = new Clearance(Guid.NewGuid(), name, width, type);
            }, _globalization);
            var popup = new SizerPopupDefinition()
                        {
                            Content = viewModel,
                            Buttons = SizerPopupFooterButtons.Ok | SizerPopupFooterButtons.Cancel,
                            HeaderButtons = SizerPopupHeaderButtons.Close,
                            OkCommand = viewModel.OkCommand,
                            CloseCommand = new Microsoft.Practices.Prism.Commands.DelegateCommand(() =>
                            {
                            }),
                            CancelCommand = new Microsoft.Practices.Prism.Commands.DelegateCommand(() =>
                            {
                            }),
                            Size = SizerPopUpSize.Default,
                            TitleTextId = "ID_DCLink_Clearance_Editor_Title"
                        };

            // The result is read only after the modal popup has returned.
            _popupService.ShowModal(popup);
            return clearance;
        }
    }
}
