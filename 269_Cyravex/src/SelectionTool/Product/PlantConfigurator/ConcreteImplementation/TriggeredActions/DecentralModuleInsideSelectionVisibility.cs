/*
 * Shows or hides the inside decentral module selection, with "Periphery" as its trigger. The IMS
 * list and the "DecentralModules" page follow the same flag, so they are always visible together
 * or hidden together.
 */
namespace Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions
{
    using System.Collections.Generic;

    using Cyravex.Graph;
    using Cyravex.SelectionTool.Product.PlantConfigurator.Helper;
    using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
    using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

    internal class DecentralModuleInsideSelectionVisibility : TriggeredAction
    {
        public DecentralModuleInsideSelectionVisibility(ServiceWrapper serviceWrapper)
            : base(serviceWrapper)
        {
        }

        public override IEnumerable<string> Triggers
        {
            get { yield return "Periphery"; }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            var hasPeripheryInside = StructureHelper.HasPeripheryInsideDeviceType(model);
            StructureHelper.GetImsList(model).Visible = hasPeripheryInside;
            UserSelectionStructureHelper.GetPage(model, "DecentralModules").Visible = hasPeripheryInside;
        }
    }
}
