/*
 * Offers a fixed list of ASI master device types on each ASI system composition. It hides the
 * choice when the host reports the current type as an integrated master.
 */
using System.Collections.Generic;
using Cyravex.Base.Prism.SelectionTool.BaseModules.AsiSystemConfigurator.Core;
using Cyravex.Base.Prism.SelectionTool.BaseModules.AsiSystemConfigurator.Helper;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.AsiSystemConfigurator.TriggeredActions {
    internal class SetAsiMasterDeviceTypes : AsiTriggeredAction {
        /// <summary>
        /// The values are offered in this order. SetAsiMasterMlfbs uses the selected one as an
        /// article group name, and NetworkTransitions also enables its network-type filter there.
        /// </summary>
        private readonly IEnumerable<string> _availableValues = [
            "S7_1200",
            "ET200_SP",
            "ET200_M",
            "S7_300",
            "NetworkTransitions"
        ];

        public SetAsiMasterDeviceTypes(IAsiConfiguratorHost host) : base(host) {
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
                UserSelectionConfiguratorOptionalString option = AsiStructureHelper.GetAsiMasterDeviceTypeOption(model, asiSystem);
                // An unset option is checked as the empty string. With AsiConfiguratorHost, which
                // answers false for every type, the option always stays visible and receives the
                // list.
                option.Visible = !Host.IsAsiMasterIntegrated(option.HasValue ? option.Value : string.Empty);

                if (option.Visible) {
                    SetAvailableValuesAndSelectValue(option, _availableValues);
                }
            }
        }
    }
}
