/*
 * Offers the three power supply types on every ASI system composition when the root or a
 * host-supplied composition-list trigger fires.
 */
using System.Collections.Generic;
using Cyravex.Base.Prism.SelectionTool.BaseModules.AsiSystemConfigurator.Core;
using Cyravex.Base.Prism.SelectionTool.BaseModules.AsiSystemConfigurator.Helper;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.AsiSystemConfigurator.TriggeredActions {
    internal class SetAvailablePowerSupplyTypes : AsiTriggeredAction {
        /// <summary>
        /// SetPowerSupplyMlfbs compares against the Power24V and AsiPower strings exactly, so those
        /// two values must keep their text. None leads to an empty MLFB list there.
        /// </summary>
        private readonly IEnumerable<string> _availableValues = [
            "AsiConfigurator.PowerSupplyType.AsiPower",
            "AsiConfigurator.PowerSupplyType.Power24V",
            "AsiConfigurator.PowerSupplyType.None"
        ];

        public SetAvailablePowerSupplyTypes(IAsiConfiguratorHost host) : base(host) {
        }

        public override IEnumerable<string> Triggers {
            get {
                yield return Host.RootName;
                foreach (string trigger in Host.GetAsiSystemCompositionListTriggers) {
                    yield return trigger;
                }
            }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions) {
            foreach (UserSelectionConfiguratorComposition asiSystem in Host.GetAsiSystemCompositions(model)) {
                UserSelectionConfiguratorOptionalString option = AsiStructureHelper.GetPowerSupplyTypeOption(model, asiSystem);
                // Every composition gets the full list; nothing in the model narrows it.
                SetAvailableValuesAndSelectValue(option, _availableValues);
            }
        }
    }
}
