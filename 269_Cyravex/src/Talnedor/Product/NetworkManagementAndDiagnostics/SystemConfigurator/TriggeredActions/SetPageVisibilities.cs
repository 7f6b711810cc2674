// SetPageVisibilities: shows the Management or the Diagnostics page as the System page's chooser says; the Result
// page once a system is chosen.
using System.Collections.Generic;
using System.Linq;
using Cyravex.Collections;
using Cyravex.Graph;
using Cyravex.Shared.Units;
using Cyravex.Talnedor.Base.UserSelection.Engine;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.NetworkManagementAndDiagnostics.SystemConfigurator.Core;

namespace Cyravex.Talnedor.Product.NetworkManagementAndDiagnostics.SystemConfigurator.TriggeredActions
{
    internal class SetPageVisibilities : TriggeredAction
    {
        public override IEnumerable<string> Triggers { get; } = "SystemChooser".Yield();

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            var systemChooser = model.GetSystemChooserOption();
            // The first system type is management, the last diagnostics (as the result calculator reads them).
            UserSelectionStructureHelper.GetPage(model, "Management").Visible = systemChooser.ValueIsEqualTo(ConstantLists.SystemTypes.First());
            UserSelectionStructureHelper.GetPage(model, "Diagnostics").Visible = systemChooser.ValueIsEqualTo(ConstantLists.SystemTypes.Last());
            UserSelectionStructureHelper.GetPage(model, "Result").Visible = systemChooser.IsVisibleAndHasValue();
        }
    }
}
