// ShowNodeCount: the management page's node count, offered for a full version only (an update keeps the node count
// of the installed version), as ShowNodeCountOption does on the diagnostics page.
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
    /// <summary>
    /// The node count is shown only when a version is chosen and it is not the update version type.
    /// </summary>
    internal class ShowNodeCount : TriggeredAction
    {
        private readonly ServiceWrapper _serviceWrapper;

        public ShowNodeCount(ServiceWrapper serviceWrapper)
        {
            _serviceWrapper = serviceWrapper;
        }

        public override IEnumerable<string> Triggers
        {
            // The node count option is not itself a trigger. Changing it does not re-run this
            // action.
            get
            {
                yield return "ManagementUpgrade";
                yield return "ManagementNetworkOption";
            }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            var updateOption = model.GetManagementUpdateOption();
            var nodeCountOption = model.GetManagementNodeCountOption();

            // Hidden as well when the version option is hidden or empty, for example before any
            // version is chosen.
            nodeCountOption.Visible = updateOption.IsVisibleAndHasValue()
                && updateOption.Value != ConstantLists.VersionTypes[Constants.GlobalConstants.VersionTypes.Update].TextId;
            // When hidden, the option's values and previous selection are left as they are.
            // ShowManagementMlfb disregards a node count that is not visible.
            if (nodeCountOption.Visible)
            {
                // The node counts are reloaded from the service wrapper each time this runs with
                // the option visible.
                SetAvailableValuesAndTrySelectValue(nodeCountOption, _serviceWrapper.GetNodeCounts());
            }
        }
    }
}
