/*
 * Shows each ASI system's error message option when its slaves need more than 31 addresses in
 * total.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.AsiSystemConfigurator.Core;
using Cyravex.Base.Prism.SelectionTool.BaseModules.AsiSystemConfigurator.Helper;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.AsiSystemConfigurator.TriggeredActions {
    internal class SetErrorMessageVisibility : AsiTriggeredAction {
        /// <summary>
        /// Upper bound for the summed slave counts; a total of exactly 31 keeps the message hidden.
        /// </summary>
        private const int MaxAddressCount = 31;

        public SetErrorMessageVisibility(IAsiConfiguratorHost host) : base(host) {
        }

        public override IEnumerable<string> Triggers {
            get {
                yield return "Slaves";
                yield return "SlaveMlfb";
                yield return "SlaveCount";
                foreach (string trigger in Host.GetAsiSystemCompositionListTriggers) {
                    yield return trigger;
                }
            }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions) {
            foreach (UserSelectionConfiguratorComposition asiSystem in Host.GetAsiSystemCompositions(model)) {
                // Only rows with a slave MLFB chosen are counted. For example, rows counting 20
                // and 15 that both have MLFBs give 35, which is over 31, while a 15-count row
                // without an MLFB adds nothing.
                int totalAddresses = AsiStructureHelper.GetSlaveRows(model, asiSystem)
                                                       .Where(slave => AsiStructureHelper.GetSlaveMlfbOption(model, slave).HasValue)
                                                       .Select(slave => AsiStructureHelper.GetSlaveCountOption(model, slave))
                                                       .Sum(item => item.Value);

                UserSelectionConfiguratorOptionalString errorMessageOption = AsiStructureHelper.GetErrorMessageOption(model, asiSystem);
                // Visibility is set on every run, so dropping back to 31 or fewer hides the
                // message again; the message text itself is not touched.
                errorMessageOption.Visible = totalAddresses > MaxAddressCount;
            }
        }
    }
}
