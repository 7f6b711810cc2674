/*
 * Shows the bus adapter option only for an ET200_SP controller combined with the telecontrol
 * component value 6GK7542-6VX00-0XE0, and refreshes its values from Et200SpConstants.BusAdapters.
 * Both the controller and the component must be visible and hold a value, so a hidden option that
 * still has a value counts as unset.
 */
using System.Collections.Generic;
using Cyravex.Business.Services;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.TelecontrolConfigurator.Constants;
using Cyravex.Talnedor.Product.TelecontrolConfigurator.Helpers;

namespace Cyravex.Talnedor.Product.TelecontrolConfigurator.Core.TriggeredActions.System
{
    internal class SetBusAdapter : TelecontrolConfiguratorTriggeredAction
    {
        public SetBusAdapter(ServiceWrapper serviceWrapper) : base(serviceWrapper)
        {
        }

        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "Controller";
                yield return "NetworkType";
                yield return "Protocol";
                yield return "TelecontrolComponent";
            }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            var controllerOption = model.GetControllerOption();
            var isVisible = controllerOption.IsVisibleAndHasValue() && controllerOption.Value == "ET200_SP";

            var telecontrolComponentOption = model.GetTelecontrolComponentOption();
            var createInstance = telecontrolComponentOption.IsVisibleAndHasValue() && telecontrolComponentOption.Value == "6GK7542-6VX00-0XE0";

            var busAdapterOption = model.GetBusAdapterOption();
            // The value list is refreshed even when the option ends up hidden, so the offered bus
            // adapters never depend on the other options.
            busAdapterOption.Visible = isVisible && createInstance;
            SetAvailableValuesAndTrySelectValue(busAdapterOption, Et200SpConstants.BusAdapters);
        }
    }
}
