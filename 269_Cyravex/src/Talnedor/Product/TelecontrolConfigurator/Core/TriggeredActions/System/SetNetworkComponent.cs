/*
 * Decides whether the network component option is shown and, if so, fills it with the unit devices
 * that TelecontrolHelper.GetUnitDeviceValues finds for the current controller, protocol,
 * telecontrol component and network type. A chain of guards hides the option and returns early.
 * Controller and network type must both be visible and set, and each controller family then adds
 * its own precondition. Only when every guard passes is the product service queried, and
 * visibility then follows whether that query returned anything.
 */
using System.Linq;
using System.Collections.Generic;
using Cyravex.Business.Services;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.TelecontrolConfigurator.Constants;
using Cyravex.Talnedor.Product.TelecontrolConfigurator.Helpers;

namespace Cyravex.Talnedor.Product.TelecontrolConfigurator.Core.TriggeredActions.System
{
    internal class SetNetworkComponent : TelecontrolConfiguratorTriggeredAction
    {
        public SetNetworkComponent(ServiceWrapper serviceWrapper) : base(serviceWrapper)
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
                yield return "BusAdapter";
                yield return "CompactRtuOption";
                yield return "RtuType";
            }
        }
        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            var controllerOption = model.GetControllerOption();
            var networkType = model.GetNetworkTypeOption();
            var protocolOption = model.GetProtocolOption();
            var telecontrolComponentOption = model.GetTelecontrolComponentOption();
            var compactRtuOption = model.GetCompactRtuOption();
            var networkComponentOption = model.GetNetworkComponentOption();
            var busAdapterOption = model.GetBusAdapterOption();
            // Every guard relies on IsVisibleAndHasValue, so an option that is hidden but still
            // holds a value counts as unset.
            if (!controllerOption.IsVisibleAndHasValue() || !networkType.IsVisibleAndHasValue())
            {
                networkComponentOption.Visible = false;
                return;
            }

            switch (controllerOption.Value)
            {
                case "CompactRtu3000C":
                    // CompactRtu3000C needs a compact RTU choice, and the internal modem choice
                    // hides the network component entirely.
                    if (!compactRtuOption.IsVisibleAndHasValue() || compactRtuOption.ValueIsEqualTo("TelecontrolConfigurator.CompactRtuOptions.RtuInternalModem"))
                    {
                        networkComponentOption.Visible = false;
                        return;
                    }
                    break;
                case "ET200_SP":
                    // For ET200_SP a telecontrol component must be chosen. The value
                    // 6GK7542-6VX00-0XE0 also needs a visible bus adapter, and that is the same
                    // value for which SetBusAdapter shows that option.
                    if (!telecontrolComponentOption.IsVisibleAndHasValue() || (telecontrolComponentOption.Value == "6GK7542-6VX00-0XE0" && !busAdapterOption.IsVisibleAndHasValue()))
                    {
                        networkComponentOption.Visible = false;
                        return;
                    }
                    break;
                default:
                    // Other controllers hide the option when the chosen telecontrol component
                    // appears in
                    // TelecontrolConstants.TelecontrolComponentsWithoutNetworkComponent.
                    if (!telecontrolComponentOption.IsVisibleAndHasValue() || TelecontrolConstants.TelecontrolComponentsWithoutNetworkComponent.Any(c => c == telecontrolComponentOption.Value))
                    {
                        networkComponentOption.Visible = false;
                        return;
                    }
                    break;
            }

            var avalaibleUnitDevice = TelecontrolHelper.GetUnitDeviceValues(controllerOption,
                                                                            protocolOption,
                                                                            telecontrolComponentOption,
                                                                            networkType,
                                                                            ServiceWrapper.ProductService);

            // ToList runs the product-service query once, since the result is tested for emptiness
            // and then handed on.
            var items = avalaibleUnitDevice.ToList();
            networkComponentOption.Visible = items.Any();
            SetAvailableValuesAndSelectValue(networkComponentOption, items);
        }
    }
}
