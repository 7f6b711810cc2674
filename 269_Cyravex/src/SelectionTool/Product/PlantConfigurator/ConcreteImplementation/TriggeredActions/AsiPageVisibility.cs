/*
 * Shows the "AsInterface" page only while the AsInterface option is both visible and set to true.
 * It runs again whenever that option changes.
 */
using System.Collections.Generic;
using Cyravex.Graph;
using Cyravex.SelectionTool.Product.PlantConfigurator.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions
{
    internal class AsiPageVisibility :
        TriggeredAction
    {
        public AsiPageVisibility(ServiceWrapper serviceWrapper)
            : base(serviceWrapper)
        {
        }

        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "AsInterface";
            }
        }

        public override void Execute(
            IGraph model,
            IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            UserSelectionConfiguratorComposition asiPage =
                UserSelectionStructureHelper.GetPage(model, "AsInterface");
            UserSelectionConfiguratorOptionalBool asInterfaceOption =
                StructureHelper.GetAsInterfaceOption(model);

            // Hiding the AsInterface option also hides the page, even if the option's value is
            // still true. In every other case the page is hidden when the value is anything other
            // than true.
            asiPage.Visible = asInterfaceOption.Visible
                && asInterfaceOption.ValueIsEqualTo(true);
        }
    }
}
