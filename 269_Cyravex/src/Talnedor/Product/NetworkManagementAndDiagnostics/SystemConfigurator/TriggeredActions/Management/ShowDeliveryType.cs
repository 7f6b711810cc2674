// ShowDeliveryType: the management page's delivery type is shown once a node count is chosen, as
// ShowDeliveryTypeOption does on the diagnostics page (its values are filled by InitializeManagementPage).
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
    internal class ShowDeliveryType : TriggeredAction
    {
        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "ManagementNodeCount";
                yield return "ManagementUpgrade";
                yield return "ManagementNetworkOption";
            }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            model.GetManagementDeliveryTypeOption().Visible = model.GetManagementNodeCountOption().IsVisibleAndHasValue();
        }
    }
}
