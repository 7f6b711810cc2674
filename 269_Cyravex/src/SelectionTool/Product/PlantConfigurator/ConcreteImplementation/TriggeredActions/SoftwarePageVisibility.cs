/*
 * Makes the "Software" page visible when at least one of the Step7 and WinCc option groups is
 * visible. It reads the groups' current Visible flags rather than recomputing them, so the result
 * follows whatever the actions for those groups last set.
 */
using System.Collections.Generic;
using Cyravex.Graph;
using Cyravex.SelectionTool.Product.PlantConfigurator.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

#nullable enable

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions
{
    internal class SoftwarePageVisibility : TriggeredAction
    {
        public SoftwarePageVisibility(ServiceWrapper serviceWrapper) : base(serviceWrapper)
        {
        }

        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "Step7";
                yield return "WinCc";
            }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            var step7OptionGroup = SoftwareStructureHelper.GetSoftwareOptionGroup(model, "Step7");
            var winCcOptionGroup = SoftwareStructureHelper.GetSoftwareOptionGroup(model, "WinCc");

            var page = UserSelectionStructureHelper.GetPage(model, "Software");
            // When both groups are hidden the page is hidden, and it is shown again as soon as
            // either group becomes visible.
            page.Visible = step7OptionGroup.Visible || winCcOptionGroup.Visible;
        }
    }
}
