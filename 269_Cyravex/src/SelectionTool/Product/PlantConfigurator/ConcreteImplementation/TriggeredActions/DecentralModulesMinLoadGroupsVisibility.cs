/*
 * Makes the minimum-load-groups option of the "DecentralModules" page visible only when the inside
 * periphery device type is "ET200_SP". Each run also hides the same option on the
 * "DecentralModulesOutside" page, whatever the selection.
 */
using System.Collections.Generic;
using Cyravex.Graph;
using Cyravex.SelectionTool.Product.PlantConfigurator.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions
{
    internal class DecentralModulesMinLoadGroupsVisibility : TriggeredAction
    {
        public DecentralModulesMinLoadGroupsVisibility(ServiceWrapper serviceWrapper)
            : base(serviceWrapper)
        {
        }

        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "Periphery";
            }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            var visibility = StructureHelper.GetSelectedPeripheryInsideDeviceType(model) == "ET200_SP";
            StructureHelper.GetMinLoadGroupsOption(model, "DecentralModules").Visible = visibility;
            // The outside option is set to hidden unconditionally, so it never stays visible after
            // this action runs.
            StructureHelper.GetMinLoadGroupsOption(model, "DecentralModulesOutside").Visible = false;
        }
    }
}
