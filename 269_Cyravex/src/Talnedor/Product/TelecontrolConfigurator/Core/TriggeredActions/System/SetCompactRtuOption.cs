/*
 * Shows the compact RTU option only when the controller is CompactRtu3000C and a protocol is
 * visible and chosen, and then offers two fixed key strings as its values.
 */
using System.Collections.Generic;
using Cyravex.Business.Services;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.TelecontrolConfigurator.Helpers;

namespace Cyravex.Talnedor.Product.TelecontrolConfigurator.Core.TriggeredActions.System
{
    internal class SetCompactRtuOption : TelecontrolConfiguratorTriggeredAction
    {
        public SetCompactRtuOption(ServiceWrapper serviceWrapper) : base(serviceWrapper)
        {
        }
        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "TelecontrolConfigurator";
                yield return "Controller";
                yield return "Protocol";
            }
        }
        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            var compactRtuOption = model.GetCompactRtuOption();
            // Hiding returns before the value refresh, so the option's values and selection are
            // left as they were.
            if (!ShouldDisplayOption(model))
            {
                compactRtuOption.Visible = false;
                return;
            }

            compactRtuOption.Visible = true;

            // SetNetworkComponent compares against the RtuInternalModem key and hides the network
            // component when it is chosen. SetRtuType and SetNetworkTypes also react to this
            // option, so these strings must stay in step with those actions.
            var possibleCompactRtuOptions = new[]
            {
                "TelecontrolConfigurator.CompactRtuOptions.RtuExternalRouter",
                "TelecontrolConfigurator.CompactRtuOptions.RtuInternalModem"
            };

            SetAvailableValuesAndTrySelectValue(compactRtuOption, possibleCompactRtuOptions);
        }

        private bool ShouldDisplayOption(IGraph model)
        {
            var controllerOption = model.GetControllerOption();
            var protocolOption = model.GetProtocolOption();
            return controllerOption.ValueIsEqualTo("CompactRtu3000C") && protocolOption.IsVisibleAndHasValue();
        }
    }
}
