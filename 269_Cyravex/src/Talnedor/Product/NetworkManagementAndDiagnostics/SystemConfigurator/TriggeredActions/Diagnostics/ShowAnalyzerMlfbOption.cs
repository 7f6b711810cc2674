/*
 * Shows the analyzer article option only while the evaluate option is itself visible and holds the
 * with-evaluation text id. In that case it refreshes the option's choices from the service
 * wrapper's with-evaluation article list. It runs on the "Evaluate" trigger and mirrors
 * ShowTapMlfbOption, which keys on the without-evaluation id instead.
 */
using System.Collections.Generic;
using Cyravex.Collections;
using Cyravex.Graph;
using Cyravex.Talnedor.Product.NetworkManagementAndDiagnostics.SystemConfigurator.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Talnedor.Product.NetworkManagementAndDiagnostics.SystemConfigurator.TriggeredActions.Diagnostics
{
    internal
        class ShowAnalyzerMlfbOption
        : TriggeredAction
    {
        public ShowAnalyzerMlfbOption(ServiceWrapper serviceWrapper)
        {
            _serviceWrapper = serviceWrapper;
        }

        #region Implementation of TriggeredAction
        public override IEnumerable<string> Triggers { get; } = "Evaluate".Yield();

        public override void Execute(IGraph model,
            IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            var evaluateOption = model.GetDiagnosticsEvaluateOption();
            var analyzerOption = model.GetDiagnosticsAnalyzerMlfbOption();

            // Checking evaluateOption.Visible first means a value still held by a hidden evaluate
            // option cannot make the analyzer option appear.
            analyzerOption.Visible =
                evaluateOption.Visible &&
                evaluateOption.ValueIsEqualTo("NetworkManagementAndDiagnostics.Diagnostics.WithEvaluation");

            // When the option is hidden, its choices and any selected value are left as they were.
            if (analyzerOption.Visible)
            {
                SetAvailableValuesAndTrySelectValue(analyzerOption,
                    _serviceWrapper.GetNetworksDiagnosticsMlfbsWithEvaluation());
            }
        }
        #endregion // Implementation of TriggeredAction

        private
            readonly ServiceWrapper
            _serviceWrapper;
    }
}
