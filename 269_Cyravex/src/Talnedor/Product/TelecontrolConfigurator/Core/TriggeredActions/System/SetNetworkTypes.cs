/*
 * Works out which network types can be chosen for the current controller and protocol, narrowing
 * the list when one particular RTU type is selected. The option is shown only when at least one
 * type remains. A missing controller or protocol hides the option and also passes it an empty
 * value list.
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
    internal class SetNetworkTypes : TelecontrolConfiguratorTriggeredAction
    {
        public SetNetworkTypes(ServiceWrapper serviceWrapper) : base(serviceWrapper)
        {
        }
        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "Protocol";
                yield return "RtuType";
                yield return "Controller";
                yield return "CompactRtuOption";
            }
        }
        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            var controllerOption = model.GetControllerOption();
            var rtuTypeOption = model.GetRtuTypeOption();
            var protocolOption = model.GetProtocolOption();
            var networkTypeOption = model.GetNetworkTypeOption();
            if (!controllerOption.IsVisibleAndHasValue() || !protocolOption.IsVisibleAndHasValue())
            {
                networkTypeOption.Visible = false;
                SetAvailableValuesAndTrySelectValue(networkTypeOption, Enumerable.Empty<string>());
                return;
            }
            // An unset RTU type becomes an empty string, so the comparison below needs no null
            // check.
            var rtuTypeOptionValue = rtuTypeOption.HasValue ? rtuTypeOption.Value : string.Empty;
            var avalailableRtuTypes = TelecontrolHelper.GetNetworkTypes(controllerOption.Value,
                                                                        protocolOption.Value)
                                                       .ToList();

            // Only this RTU type value replaces the controller and protocol list with the entry
            // from CompactRtuConstants.RtuTypeToNetworkType. If the dictionary has no entry, the
            // list becomes empty and the option is hidden. Any other RTU type keeps the list from
            // GetNetworkTypes.
            if (rtuTypeOption.IsVisibleAndHasValue() && rtuTypeOptionValue == "6NH3112-0BB00-0XX0")
            {
                avalailableRtuTypes = CompactRtuConstants.RtuTypeToNetworkType.TryGetValue(rtuTypeOptionValue, out var networkTypes) ? networkTypes.ToList() : new List<string>();
            }
            networkTypeOption.Visible = avalailableRtuTypes.Any();

            SetAvailableValuesAndTrySelectValue(networkTypeOption, avalailableRtuTypes);
        }
    }
}
