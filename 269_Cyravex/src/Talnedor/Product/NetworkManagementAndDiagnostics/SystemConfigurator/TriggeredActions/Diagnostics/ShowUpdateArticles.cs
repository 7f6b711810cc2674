/*
 * Shows the diagnostics update-articles option only when the layer option holds the device-layer
 * text id and the update option holds the "Update" version-type text id. It is recomputed when
 * either "Layer" or "DiagnosticsUpdate" changes. It fills no choices; those are set by
 * InitializeDiagnosticsPage.
 */
using System.Collections.Generic;
using Cyravex.Graph;
using Cyravex.Talnedor.Product.NetworkManagementAndDiagnostics.SystemConfigurator.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine;

namespace Cyravex.Talnedor.Product.NetworkManagementAndDiagnostics.SystemConfigurator.TriggeredActions.Diagnostics
{
    internal
        class ShowUpdateArticles
        : TriggeredAction
    {
        #region Implementation of TriggeredAction
        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "Layer";
                yield return "DiagnosticsUpdate";
            }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            var isDeviceLayer = model.GetDiagnosticsLayerOption().ValueIsEqualTo("NetworkManagementAndDiagnostics.Diagnostics.Device");
            // Only the update option's value is tested here, not its visibility.
            var updateType = model.GetDiagnosticsUpdateOption().ValueIsEqualTo(ConstantLists.VersionTypes["Update"].TextId);
            var updateArticlesOption = model.GetDiagnosticsUpdateArticlesOption();

            updateArticlesOption.Visible = isDeviceLayer && updateType;
        }
        #endregion // Implementation of TriggeredAction
    }
}
