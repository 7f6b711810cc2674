/*
 * Makes the evaluate option visible only while the layer option holds the network-layer text id,
 * rechecked on the "Layer" trigger; any other layer value, or none, hides it. Its value is not
 * cleared here, so ShowAnalyzerMlfbOption and ShowTapMlfbOption check the evaluate option's
 * visibility as well as its value.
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
        class ShowEvaluateOption
        : TriggeredAction
    {
        #region Implementation of TriggeredAction
        public override IEnumerable<string> Triggers { get; } = "Layer".Yield();

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            var layerOption = model.GetDiagnosticsLayerOption();

            var evaluateOption = model.GetDiagnosticsEvaluateOption();
            evaluateOption.Visible = layerOption.ValueIsEqualTo("NetworkManagementAndDiagnostics.Diagnostics.Network");
        }
        #endregion // Implementation of TriggeredAction
    }
}
