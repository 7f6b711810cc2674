/*
 * Caps the per-unit maximum width on the DecentralModulesOutside page at 1000 while ET200_PRO is
 * the selected outside periphery device type. It reruns when the system width, the outside
 * periphery or the unit list changes, so newly added units are capped too.
 */
using System.Collections.Generic;
using Cyravex.Graph;
using Cyravex.SelectionTool.Product.PlantConfigurator.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions
{
    internal class MaxWidthEt200ProOption : TriggeredAction
    {
        private const int MaxWidthEt200Pro = 1000;

        public MaxWidthEt200ProOption(ServiceWrapper serviceWrapper)
            : base(serviceWrapper)
        {
        }

        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "MaxWidth";
                yield return "PeripheryOutside";
                yield return "Units";
            }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            var peripheryOutsideDevice = StructureHelper.GetSelectedPeripheryOutsideDeviceType(model);
            var hasEt200Pro = peripheryOutsideDevice == "ET200_PRO";

            // The device check is done once before the loop; when ET200_PRO is not selected the
            // loop changes no option, leaving MaxValue and Value as they are.
            var units = StructureHelper.GetAllUnits(model, "DecentralModulesOutside");
            foreach (var unit in units)
            {
                var maxWidthOption = StructureHelper.GetUnitMaxWidthOption(model, unit);

                // Only limit if ET200Pro is currently selected
                if (hasEt200Pro)
                {
                    // MaxValue is set before the value check; for example, a unit at 1200 becomes
                    // 1000 while one at 800 keeps 800.
                    maxWidthOption.MaxValue = MaxWidthEt200Pro; // ET200Pro has a max value of 1000

                    // For every unit with a width bigger than 1000 reset to 1000 now.
                    if (maxWidthOption.Value > MaxWidthEt200Pro)
                        maxWidthOption.Value = MaxWidthEt200Pro;
                }
            }
        }
    }
}
