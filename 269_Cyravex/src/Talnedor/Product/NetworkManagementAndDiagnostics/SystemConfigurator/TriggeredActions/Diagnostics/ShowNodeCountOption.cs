/*
 * Shows the node count option when the update option is visible, has a value, and that value is
 * not the "Update" version-type text id. It then refreshes the option's choices with the node
 * counts from the service wrapper. This opens the non-update path that ShowDeliveryTypeOption and
 * ShowDiagnosticsMlfb continue.
 */
using System.Collections.Generic;
using Cyravex.Collections;
using Cyravex.Graph;
using Cyravex.Talnedor.Product.NetworkManagementAndDiagnostics.SystemConfigurator.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Talnedor.Product.NetworkManagementAndDiagnostics.SystemConfigurator.TriggeredActions.Diagnostics
{
    internal
        class ShowNodeCountOption
        : TriggeredAction
    {
        public ShowNodeCountOption(ServiceWrapper serviceWrapper)
        {
            _serviceWrapper = serviceWrapper;
        }

        #region Implementation of TriggeredAction
        public override IEnumerable<string> Triggers { get; } = "DiagnosticsUpdate".Yield();

        public override void Execute(IGraph model,
            IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            var updateOption = model.GetDiagnosticsUpdateOption();
            var nodeCountOption = model.GetDiagnosticsNodeCountOption();

            // IsVisibleAndHasValue is checked first, so an empty or hidden update option hides the
            // node count option instead of passing the inequality test.
            nodeCountOption.Visible = updateOption.IsVisibleAndHasValue()
                && updateOption.Value != ConstantLists.VersionTypes["Update"].TextId;

            if (nodeCountOption.Visible)
            {
                SetAvailableValuesAndTrySelectValue(nodeCountOption, _serviceWrapper.GetNodeCounts());
            }
        }
        #endregion // Implementation of TriggeredAction

        private
            readonly ServiceWrapper
            _serviceWrapper;
    }
}
