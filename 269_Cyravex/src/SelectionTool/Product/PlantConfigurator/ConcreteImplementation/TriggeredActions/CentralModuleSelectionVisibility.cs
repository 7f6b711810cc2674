/*
 * When the Control option changes, this action switches the central-module options between a
 * hardware CPU and the software controller. A selected control device type equal to
 * "S7_1500_Software_Controller" shows the software controller's type and delivery options. It also
 * hides the CPU MLFB option and the "CentralModules" page. Any other selection hides both
 * software-controller options and ties the CPU MLFB option and the page to whether a control
 * device type is present.
 */
using System.Collections.Generic;
using Cyravex.Graph;
using Cyravex.SelectionTool.Product.PlantConfigurator.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions
{
    internal class CentralModuleSelectionVisibility
        : TriggeredAction
    {
        public CentralModuleSelectionVisibility(ServiceWrapper serviceWrapper)
            : base(serviceWrapper)
        {
        }

        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "Control";
            }
        }

        public override void Execute(
            IGraph model,
            IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            bool hasControl = StructureHelper.HasControlDeviceType(model);
            bool softwareControllerSelected =
                StructureHelper.GetSelectedControlDeviceType(model)
                == "S7_1500_Software_Controller";

            UserSelectionConfiguratorOptionalString cpuMlfbOption =
                StructureHelper.GetCpuMlfbOption(model);
            UserSelectionConfiguratorOptionalString typeOfSoftwareControllerOption =
                StructureHelper.GetTypeOfSoftwareControllerOption(model);
            UserSelectionConfiguratorOptionalString softwareControllerDeliveryTypeOption =
                StructureHelper.GetSoftwareControllerDeliveryTypeOption(model);

            UserSelectionConfiguratorComposition centralModulesPage =
                UserSelectionStructureHelper.GetPage(model, "CentralModules");

            // The software-controller branch does not look at hasControl; its two options are
            // shown unconditionally.
            if (softwareControllerSelected)
            {
                centralModulesPage.Visible = false;

                cpuMlfbOption.Visible = false;

                typeOfSoftwareControllerOption.Visible = true;
                softwareControllerDeliveryTypeOption.Visible = true;
            }
            else
            {
                // Example: with no control device type, hasControl is false, so the page and all
                // three options end up hidden.
                cpuMlfbOption.Visible = hasControl;
                centralModulesPage.Visible = hasControl;

                typeOfSoftwareControllerOption.Visible = false;
                softwareControllerDeliveryTypeOption.Visible = false;
            }
        }
    }
}
