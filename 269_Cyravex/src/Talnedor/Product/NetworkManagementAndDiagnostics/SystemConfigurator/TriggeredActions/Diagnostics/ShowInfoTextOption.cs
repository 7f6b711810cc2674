/*
 * Shows the informational text option whenever the analyzer article option is visible and has a
 * value, and loads its text through the service wrapper from a fixed program-text key. It runs on
 * the "AnalyzerMlfb" trigger, so it follows the analyzer option that ShowAnalyzerMlfbOption shows
 * or hides.
 */
using System.Collections.Generic;
using Cyravex.Collections;
using Cyravex.Graph;
using Cyravex.Talnedor.Product.NetworkManagementAndDiagnostics.SystemConfigurator.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Talnedor.Product.NetworkManagementAndDiagnostics.SystemConfigurator.TriggeredActions.Diagnostics
{
    internal
        class ShowInfoTextOption
        : TriggeredAction
    {
        public ShowInfoTextOption(ServiceWrapper serviceWrapper)
        {
            _serviceWrapper = serviceWrapper;
        }

        #region Implementation of TriggeredAction
        public override IEnumerable<string> Triggers { get; } = "AnalyzerMlfb".Yield();

        public override void Execute(IGraph model,
            IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            var analyzerOption = model.GetDiagnosticsAnalyzerMlfbOption();
            var infoOption = model.GetDiagnosticsInfoTextOption();

            infoOption.Visible = analyzerOption.IsVisibleAndHasValue();
            // The text is reloaded on each run while the option is visible; when it is hidden, the
            // old value is left in place.
            if (infoOption.Visible)
            {
                infoOption.Value =
                    _serviceWrapper.GetProgramText("NetworkManagementAndDiagnostics.Diagnostics.AnalyzerInfoText");
            }
        }
        #endregion // Implementation of TriggeredAction

        private
            readonly ServiceWrapper
            _serviceWrapper;
    }
}
