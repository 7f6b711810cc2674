/*
 * Offers the two data coupling choices, data coupling or none, on every ASI system composition.
 */
using System.Collections.Generic;
using Cyravex.Base.Prism.SelectionTool.BaseModules.AsiSystemConfigurator.Core;
using Cyravex.Base.Prism.SelectionTool.BaseModules.AsiSystemConfigurator.Helper;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.AsiSystemConfigurator.TriggeredActions {
    internal class SetAvailableAsiDataCouplingTypes : AsiTriggeredAction {
        /// <summary>
        /// Both values are offered in this order for every composition; no composition state
        /// narrows the list.
        /// </summary>
        private readonly IEnumerable<string> _availableValues = [
            "AsiConfigurator.DataCouplingType.DataCoupling",
            "AsiConfigurator.DataCouplingType.None"
        ];

        public SetAvailableAsiDataCouplingTypes(IAsiConfiguratorHost host) : base(host) {
        }

        public override IEnumerable<string> Triggers {
            get {
                // Besides the root name and any composition-list triggers from the host, the
                // triggers include the power supply type and this option's own name.
                yield return "AsiPowerSupplyType";
                yield return "AsiDataCouplingType";
                yield return Host.RootName;
                foreach (string trigger in Host.GetAsiSystemCompositionListTriggers) {
                    yield return trigger;
                }
            }
        }
        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions) {
            foreach (UserSelectionConfiguratorComposition asiSystem in Host.GetAsiSystemCompositions(model)) {
                UserSelectionConfiguratorOptionalString option = AsiStructureHelper.GetAsiDataCouplingTypesOption(model, asiSystem);
                // The same list field is handed over for every composition in the loop.
                SetAvailableValuesAndSelectValue(option, _availableValues);
            }
        }
    }
}
