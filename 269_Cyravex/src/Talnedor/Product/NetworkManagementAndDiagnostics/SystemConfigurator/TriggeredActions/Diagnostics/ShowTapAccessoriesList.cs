/*
 * Shows the accessories list option exactly when the tap article option is visible and has a
 * value, rechecked on the "TapMlfb" trigger.
 */
using System.Collections.Generic;
using Cyravex.Collections;
using Cyravex.Graph;
using Cyravex.Talnedor.Product.NetworkManagementAndDiagnostics.SystemConfigurator.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine;

namespace Cyravex.Talnedor.Product.NetworkManagementAndDiagnostics.SystemConfigurator.TriggeredActions.Diagnostics
{
    internal
        class ShowTapAccessoriesList
        : TriggeredAction
    {
        #region Implementation of TriggeredAction
        /// <summary>
        /// Expression-bodied, so a new one-element sequence is built on every read, unlike the
        /// initialised Triggers properties in the other actions.
        /// </summary>
        public override IEnumerable<string> Triggers => "TapMlfb".Yield();

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            var tapOption = model.GetDiagnosticsTapMlfbOption();

            var accesseoriesListOption = model.GetDiagnosticsAccessoriesList();
            accesseoriesListOption.Visible = tapOption.Visible && tapOption.HasValue;
        }
        #endregion // Implementation of TriggeredAction
    }
}
