/*
 * Keeps the AS-interface option's visibility in step with the selected control and periphery
 * device types, recomputing it on any change to Control, Periphery or PeripheryOutside.
 */
using System.Collections.Generic;
using Cyravex.Graph;
using Cyravex.SelectionTool.Product.PlantConfigurator.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions
{
    internal class EnableAsInterfaceOption : TriggeredAction
    {
        public EnableAsInterfaceOption(ServiceWrapper serviceWrapper)
            : base(serviceWrapper)
        {
        }

        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "Control";
                yield return "Periphery";
                yield return "PeripheryOutside";
            }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            var hasPeripheryInside = StructureHelper.HasPeripheryInsideDeviceType(model);
            var hasPeripheryOutside = StructureHelper.HasPeripheryOutsideDeviceType(model);
            var asInterfaceOption = StructureHelper.GetAsInterfaceOption(model);

            // With inside or outside periphery present the option is always shown; only when
            // neither is present does the control selection decide.
            if (!hasPeripheryInside && !hasPeripheryOutside)
            {
                var hasControl = StructureHelper.HasControlDeviceType(model);
                var selectedControl = StructureHelper.GetSelectedControlDeviceType(model);
                var isSoftwareControl = selectedControl == "S7_1500_Software_Controller";

                // Shown when a control device type exists and it is not the
                // S7_1500_Software_Controller; for example, no control gives false, and the
                // software controller also gives false.
                asInterfaceOption.Visible = hasControl && !isSoftwareControl;
            }
            else
            {
                asInterfaceOption.Visible = true;
            }
        }
    }
}
