/*
 * Shows the operating system info option only when the management network option holds exactly the
 * value "INS", rechecked on the "ManagementNetworkOption" trigger; any other value, or no value,
 * hides it. The comparison is against a bare literal, not a dotted text id like those used on the
 * diagnostics page.
 */
using System.Collections.Generic;
using Cyravex.Collections;
using Cyravex.Graph;
using Cyravex.Talnedor.Product.NetworkManagementAndDiagnostics.SystemConfigurator.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine;

namespace Cyravex.Talnedor.Product.NetworkManagementAndDiagnostics.SystemConfigurator.TriggeredActions.Management
{
    internal
        class ShowOperatingSystemInfo
        : TriggeredAction
    {
        #region Implementation of TriggeredAction
        public override IEnumerable<string> Triggers => "ManagementNetworkOption".Yield();

        public override void Execute(IGraph model, IEnumerable<
            UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            var networkOption = model.GetManagementNetworkOption();
            var operatingSystemInfoOption = model.GetOperatingSystemInfoOption();
            operatingSystemInfoOption.Visible = networkOption.ValueIsEqualTo("INS");
        }
        #endregion
    }
}
