/*
 * Offers the protocols that TelecontrolConstants.ControllerToProtocol maps to the chosen
 * controller, listing only the controller as its trigger.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.Services;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.TelecontrolConfigurator.Constants;
using Cyravex.Talnedor.Product.TelecontrolConfigurator.Helpers;

namespace Cyravex.Talnedor.Product.TelecontrolConfigurator.Core.TriggeredActions.System
{
    internal class SetProtocols : TelecontrolConfiguratorTriggeredAction
    {
        public SetProtocols(ServiceWrapper serviceWrapper) : base(serviceWrapper)
        {
        }
        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "Controller";
            }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            var controller = model.GetControllerOption();
            var protocols = model.GetProtocolOption();
            // Only HasValue is checked here, not visibility, so a hidden controller that still
            // holds a value keeps the protocol option visible.
            if (!controller.HasValue)
            {
                protocols.Visible = false;
                SetAvailableValuesAndTrySelectValue(protocols, Enumerable.Empty<string>());
                return;
            }

            protocols.Visible = true;
            // A controller value with no entry in the map gives an empty list while the option
            // stays visible, so the protocol option is shown with nothing to choose.
            var avalaibleProtocols = TelecontrolConstants.ControllerToProtocol.TryGetValue(controller.Value, out var items) ? items : Enumerable.Empty<string>();
            SetAvailableValuesAndTrySelectValue(protocols, avalaibleProtocols);
        }
    }
}
