/*
 * A triggered action that, when the "DalrilinInfeedConfigurator" trigger fires, writes the
 * injected infeed system's broad extension connector count back into the matching "Accessories"
 * option. The selection is rebuilt from the model, not from the changed options passed in.
 */
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using System.Collections.Generic;
using Cyravex.Talnedor.Product.DalrilinInfeedConfigurator.Model;

namespace Cyravex.Talnedor.Product.DalrilinInfeedConfigurator.UserSelection.TriggeredActions
{
    internal class RestoreBroadExtensionConnectorCount : TriggeredActionBase
    {
        private readonly IInfeedSystem _infeedSystem;

        public RestoreBroadExtensionConnectorCount(IInfeedSystem infeedSystem)
        {
            _infeedSystem = infeedSystem;
        }

        protected override bool IsPrefered(string id) => false;

        public override IEnumerable<string> Triggers
        {
            get { yield return "DalrilinInfeedConfigurator"; }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            var userSelection = StructureHelper.GetExtensionConnectorBroadOption(model);
            // If the graph has no such option there is nothing to write to, and the action does
            // nothing.
            if (userSelection == null)
            {
                return;
            }

            var extensionConnectorBroadCount = _infeedSystem.ExtensionConnectorBroadCount;

            // Replaces any value the option held with the infeed system's current count.
            userSelection.Value = extensionConnectorBroadCount;
        }
    }
}
