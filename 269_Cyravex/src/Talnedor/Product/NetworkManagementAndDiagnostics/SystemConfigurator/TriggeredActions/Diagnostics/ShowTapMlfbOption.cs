/*
 * Shows the tap article option only while the evaluate option is visible and holds the
 * without-evaluation text id. In that case it refreshes the option's choices from the service
 * wrapper's without-evaluation article list. It runs on the "Evaluate" trigger alongside
 * ShowAnalyzerMlfbOption, and because the two text ids differ, at most one of the two options is
 * visible at a time.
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
        class ShowTapMlfbOption
        : TriggeredAction
    {
        public ShowTapMlfbOption(ServiceWrapper serviceWrapper)
        {
            _serviceWrapper = serviceWrapper;
        }

        #region Implementation of TriggeredAction
        public override IEnumerable<string> Triggers { get; } = "Evaluate".Yield();

        public override void Execute(IGraph model,
            IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            var evaluateOption = model.GetDiagnosticsEvaluateOption();
            var tapMlfbOption = model.GetDiagnosticsTapMlfbOption();

            tapMlfbOption.Visible = evaluateOption.Visible &&
                evaluateOption.ValueIsEqualTo("NetworkManagementAndDiagnostics.Diagnostics.WithoutEvaluation");

            // When the option is hidden, its previous choices and any value are left untouched.
            if (tapMlfbOption.Visible)
            {
                SetAvailableValuesAndTrySelectValue(tapMlfbOption, _serviceWrapper.GetNetworksDiagnosticsMlfbsWithoutEvaluation());
            }
        }
        #endregion // Implementation of TriggeredAction

        #region Private fields
        private
            readonly ServiceWrapper
            _serviceWrapper;
        #endregion // Private fields
    }
}
