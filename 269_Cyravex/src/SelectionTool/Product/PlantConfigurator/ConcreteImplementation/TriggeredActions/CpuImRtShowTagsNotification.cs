/*
 * Shows a tag-count notice next to the runtime options when a tag number gets large. For each
 * changed integer option, it finds the ShowTagsNotification option under the same parent and shows
 * it with a fixed text key, or hides it.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Graph;
using Cyravex.SelectionTool.Product.PlantConfigurator.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions {
    internal class CpuImRtShowTagsNotification : TriggeredAction {
        public CpuImRtShowTagsNotification(ServiceWrapper serviceWrapper) : base(serviceWrapper) { }

        public override IEnumerable<string> Triggers {
            get { yield return "NumberTags"; }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions) {
            // Only changed options of the optional-int type are handled. Any other type is
            // ignored.
            foreach (var option in changedOptions.OfType<UserSelectionConfiguratorOptionalInt>()) {
                var parentOption = model.GetParent<UserSelectionConfiguratorBusinessObject>(option);
                var notificationOption =
                    (UserSelectionConfiguratorOptionalString)StructureHelper.GetRuntimeOptionOptionOfParent(model, parentOption, "ShowTagsNotification");

                // The limit is strict: 1000 tags keeps the notice hidden, and 1001 shows it.
                if (option.Value > 1000) {
                    notificationOption.Visible = true;
                    notificationOption.Value = "ConfigurationWizard.ModuleAccessories.S7_1500_MicroMemoryCard.MemoryCard.RuntimeOption_SimaticProDiag_AnzahlTags1250";
                } else {
                    // Hiding leaves the last text key in place, so showing the notice again sets
                    // the same key anew.
                    notificationOption.Visible = false;
                }
            }
        }
    }
}
