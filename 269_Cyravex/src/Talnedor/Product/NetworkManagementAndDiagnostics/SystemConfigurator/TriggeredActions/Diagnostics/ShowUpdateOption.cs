/*
 * Shows the update option only while the layer option holds the device-layer text id, rechecked on
 * the "Layer" trigger, and then refreshes its choices with the software versions from the service
 * wrapper. Its value feeds ShowNodeCountOption, ShowUpdateArticles and ShowDiagnosticsMlfb, which
 * branch on whether it equals the "Update" version-type text id.
 */
using System.Collections.Generic;
using Cyravex.Collections;
using Cyravex.Graph;
using Cyravex.Talnedor.Product.NetworkManagementAndDiagnostics.SystemConfigurator.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Talnedor.Product.NetworkManagementAndDiagnostics.SystemConfigurator.TriggeredActions.Diagnostics
{
    internal
        class ShowUpdateOption
        : TriggeredAction
    {
        public ShowUpdateOption(ServiceWrapper serviceWrapper)
        {
            _serviceWrapper = serviceWrapper;
        }

        #region Implementation of TriggeredAction
        public override IEnumerable<string> Triggers { get; } = "Layer".Yield();

        public override void Execute(IGraph model,
            IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            var layerKey = model.GetDiagnosticsLayerOption();
            var updateOption = model.GetDiagnosticsUpdateOption();

            updateOption.Visible =
                layerKey.ValueIsEqualTo("NetworkManagementAndDiagnostics.Diagnostics.Device");
            // When the layer moves away from device, the option is only hidden and its value
            // stays, which is why ShowDiagnosticsMlfb checks Visible as well as HasValue.
            if (updateOption.Visible)
            {
                SetAvailableValuesAndTrySelectValue(updateOption, _serviceWrapper.GetSoftwareVersions());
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
