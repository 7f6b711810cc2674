// ShowManagementUpgrade: shows the management version type (full version or update) only for the network management
// software (NMS); the INS choice shows the operating-system info instead.
using System.Collections.Generic;
using System.Linq;
using Cyravex.Collections;
using Cyravex.Graph;
using Cyravex.Shared.Units;
using Cyravex.Talnedor.Base.UserSelection.Engine;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.NetworkManagementAndDiagnostics.SystemConfigurator.Core;

namespace Cyravex.Talnedor.Product.NetworkManagementAndDiagnostics.SystemConfigurator.TriggeredActions.Management
{
    internal class ShowManagementUpgrade : TriggeredAction
    {
        public override IEnumerable<string> Triggers { get; } = "ManagementNetworkOption".Yield();

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            model.GetManagementUpdateOption().Visible =
                model.GetManagementNetworkOption().ValueIsEqualTo(Constants.GlobalConstants.NetworkOptions.NMS);
        }
    }
}
