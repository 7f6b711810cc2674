/*
 * Updates the outside decentral module page and the outside IMS list, with "PeripheryOutside" as
 * its trigger. The two are decided by separate conditions. The page follows whether an outside
 * periphery device type exists, while the IMS list depends on the exact value of the option.
 */
namespace Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions
{
    using System.Collections.Generic;

    using Cyravex.Graph;
    using Cyravex.SelectionTool.Product.PlantConfigurator.Helper;
    using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
    using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

    internal class DecentralModuleOutsideSelectionVisibility : TriggeredAction
    {
        public DecentralModuleOutsideSelectionVisibility(ServiceWrapper serviceWrapper)
            : base(serviceWrapper)
        {
        }

        public override IEnumerable<string> Triggers
        {
            get { yield return "PeripheryOutside"; }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            SetDecentralModulesPageVisibility(model);
            SetImsListVisibility(model);
        }

        private void SetDecentralModulesPageVisibility(IGraph model)
        {
            var hasPeripheryOutside = StructureHelper.HasPeripheryOutsideDeviceType(model);
            UserSelectionStructureHelper.GetPage(model, "DecentralModulesOutside").Visible = hasPeripheryOutside;
        }

        private void SetImsListVisibility(IGraph model)
        {
            // Reads the "PeripheryOutside" string option on the "System" page directly rather than
            // going through a device type lookup.
            var control = UserSelectionStructureHelper.GetStringOnPage(model, "System", "PeripheryOutside");
            // An option without a value hides the list, and so does any value other than the
            // ET200Pro key.
            var visible = control.HasValue && control.Value == "PlantConfigurator.System.ET200Pro";
            StructureHelper.GetOutsideImsList(model).Visible = visible;
        }
    }
}
