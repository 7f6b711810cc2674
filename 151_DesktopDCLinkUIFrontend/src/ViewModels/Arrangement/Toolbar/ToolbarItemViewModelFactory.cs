/*
 * Creates the toolbar view model for each arrangement operation. Clearance insert and edit
 * operations get view models that ask the user through a popup. Every other operation gets the
 * plain base view model. All created items share the factory's popup service and globalization.
 */
using System;
using System.Collections.Generic;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Shared.Common.Infrastructure.Globalization;
using Shared.DCLink.DomainModel.Arrangement;
using Shared.DCLink.DomainServices.Arrangement;
using Shared.DCLink.DomainServices.Arrangement.Operation;
using Shared.DCLink.DomainServices.Arrangement.Operation.Strategies;

namespace Desktop.DCLink.UI.Frontend.ViewModels.Arrangement.Toolbar
{
    public sealed class ToolbarItemViewModelFactory
    {
        private readonly ISizerPluginPopUpService _popupService;
        private readonly ISizerGlobalization _globalization;
        private readonly Dictionary<Type, Func<ArrangementState, IOperation, Action<OperationResult>, ToolbarItemViewModel>> _customCreators;

        public ToolbarItemViewModelFactory(ISizerPluginPopUpService popupService, ISizerGlobalization globalization)
        {
            _popupService = popupService;
            _globalization = globalization;
            // Keys are exact operation types mapped to the methods that build their custom view
            // models.
            _customCreators = new() { { typeof(InsertClearance), InsertClearance }, { typeof(EditClearance), EditClearance } };
        }

        public ToolbarItemViewModel Create(ArrangementState state, IOperation operation, Action<OperationResult> applyChangeCallback)
        {
            // The lookup uses the exact runtime type, so a subclass of a mapped operation gets the
            // plain view model. A null operation gives a null key, for which
            // Dictionary.TryGetValue throws ArgumentNullException.
            var isCustomViewModelExist = _customCreators.TryGetValue(operation?.GetType(), out var func);
            return isCustomViewModelExist ? func(state, operation, applyChangeCallback) : new ToolbarItemViewModel(state, operation, applyChangeCallback);
        }

        private ToolbarItemViewModel InsertClearance(ArrangementState state, IOperation operation, Action<OperationResult> applyChangeCallback)
        {
            return new InsertClearanceViewModel(state, operation, applyChangeCallback, _popupService, _globalization);
        }

        private ToolbarItemViewModel EditClearance(ArrangementState state, IOperation operation, Action<OperationResult> applyChangeCallback)
        {
            return new EditClearanceViewModel(state, operation, applyChangeCallback, _popupService, _globalization);
        }
    }
}
