// InitializeSystemPage: fills the System page's chooser (management or diagnostics system) once for the root.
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
    /// <summary>
    /// Runs only on the "Root" trigger, and changedOptions is not read. The system chooser's values
    /// always come from the fixed ConstantLists.SystemTypes.
    /// </summary>
    internal class InitializeSystemPage : TriggeredAction
    {
        /// <summary>
        /// A single trigger name, wrapped by Yield into a one-element sequence.
        /// </summary>
        public override IEnumerable<string> Triggers { get; } = "Root".Yield();

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            SetAvailableValuesAndSelectValue(model.GetSystemChooserOption(), ConstantLists.SystemTypes);
        }
    }
}
