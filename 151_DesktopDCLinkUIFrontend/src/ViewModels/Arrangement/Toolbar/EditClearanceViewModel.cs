/*
 * Toolbar item that edits the selected clearance. When its command runs, it opens a modal
 * clearance editor prefilled from the selected item. If the editor reports values, it builds a
 * clearance with the selected item's id and puts it into the operation input. Otherwise it returns
 * no input, and the base command then skips the operation.
 */
using System;
using System.Collections.Generic;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Shared.Common.Infrastructure.Globalization;
using Shared.DCLink.DomainModel.Arrangement;
using Shared.DCLink.DomainModel.Enums;
using Shared.DCLink.DomainServices.Arrangement;
using Shared.DCLink.DomainServices.Arrangement.Operation;

namespace Desktop.DCLink.UI.Frontend.ViewModels.Arrangement.Toolbar
{
    public sealed class EditClearanceViewModel : ToolbarItemViewModel
    {
        private readonly ISizerPluginPopUpService _popupService;
        private readonly ISizerGlobalization _globalization;
        private readonly ArrangementState _state;

        public EditClearanceViewModel(ArrangementState state, IOperation operation, Action<OperationResult> applyResultCallback, ISizerPluginPopUpService popupService, ISizerGlobalization globalization) :
            base(state, operation, applyResultCallback)
        {
            _popupService = popupService;
            _globalization = globalization;
            _state = state;
        }

        protected override OperationInput CreateInput()
        {
            var userInput = GetUserInput();
            if (userInput == null)
            {
                return null;
            }

            // The with expression copies the base input (which carries the state) and sets only
            // Clearance.
            return base.CreateInput() with { Clearance = userInput };
        }

        private Clearance GetUserInput()
        {
            // Stays null unless the editor invokes its callback. The close and cancel commands
            // below do nothing, so those paths return null.
            Clearance clearance = null;
            var selectedClearance = _state.GetSelectedItem();
            // Prefill falls back to a width of 0.05 when the selected item has none, and to
            // Adapter when it has no subtype. The id is parsed with new Guid, which throws
            // FormatException unless the string is GUID-formatted; reusing it keeps the edited
            // clearance tied to the same item.
            var viewModel = new ClearanceEditorViewModel((name, width, type) =>
            {
                clearance = new Clearance(new Guid(selectedClearance.Id), name, width, type);
            }, _globalization, selectedClearance.Name, selectedClearance.Dimensions.Width.GetValueOrDefault(0.05), ((ClearanceType?)selectedClearance.TypeInfo.SubType) ?? ClearanceType.Adapter);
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

            // The captured clearance is read only after the modal popup has returned.
            _popupService.ShowModal(popup);
            return clearance;
        }
    }
}
