/*
 * Shows each DecentralModulesOutside unit's max width option only while ET200_PRO is the selected
 * outside periphery device type, and hides it for any other selection or none. It runs on outside
 * periphery and unit list changes, so new units get the same visibility. The width value itself is
 * neither read nor changed here.
 */
using System.Collections.Generic;
using Cyravex.Graph;
using Cyravex.SelectionTool.Product.PlantConfigurator.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions
{
    internal class MaxWidthOptionVisibility : TriggeredAction
    {
        public MaxWidthOptionVisibility(ServiceWrapper serviceWrapper)
            : base(serviceWrapper)
        {
        }

        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "PeripheryOutside";
                yield return "Units";
            }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            var peripheryOutsideDevice = StructureHelper.GetSelectedPeripheryOutsideDeviceType(model);
            var units = StructureHelper.GetAllUnits(model, "DecentralModulesOutside");
            foreach (var unit in units)
            {
                var maxWidthOption = StructureHelper.GetUnitMaxWidthOption(model, unit);

                // Only show if ET200Pro is currently selected
                maxWidthOption.Visible = peripheryOutsideDevice == "ET200_PRO";
            }
        }
    }
}
