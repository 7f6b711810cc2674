/*
 * When the Control option changes, the central-module front plug option is shown and offered
 * ConstantLists.Modules.FrontPlugs only when the selected control device type is exactly
 * "S7_1500".
 */
using System.Collections.Generic;
using Cyravex.Graph;
using Cyravex.SelectionTool.Product.PlantConfigurator.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions
{
    internal class CentralModulesFrontPlugVisibility
        : TriggeredAction
    {
        public CentralModulesFrontPlugVisibility(
            ServiceWrapper serviceWrapper)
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
            UserSelectionConfiguratorOptionalString frontPlugOption
                = StructureHelper.GetCentralModulesFrontPlugOption(model);

            // An exact match, so "S7_1500_Software_Controller" counts as not selected.
            bool cpuSelected =
                StructureHelper.GetSelectedControlDeviceType(model) == "S7_1500";

            frontPlugOption.Visible = cpuSelected;

            // Any other device type hides the option and offers ConstantLists.Empty in place of
            // the front plugs.
            string[] availableValues = cpuSelected ? ConstantLists.Modules.FrontPlugs : ConstantLists.Empty;
            SetAvailableValuesAndSelectValue(frontPlugOption, availableValues);
        }
    }
}
