/*
 * A triggered action that, on the "DalrilinInfeedConfigurator" trigger, copies the infeed system's
 * infeed side into the "InfeedSystem.InfeedSide" option. Before storing it, InfeedSideParser turns
 * the side's string form into a text id.
 */
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using System.Collections.Generic;
using Cyravex.Talnedor.Product.DalrilinInfeedConfigurator.Model;

namespace Cyravex.Talnedor.Product.DalrilinInfeedConfigurator.UserSelection.TriggeredActions
{
    internal class RestoreInfeedSide : TriggeredActionBase
    {
        private readonly IInfeedSystem _infeedSystem;

        public RestoreInfeedSide(IInfeedSystem infeedSystem)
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
            var userSelection = StructureHelper.GetInfeedSideOption(model);
            // Without the option in the graph there is nothing to update.
            if (userSelection == null)
            {
                return;
            }

            var infeedSide = _infeedSystem.InfeedSide;
            // A null infeed side leaves the option's current value in place rather than clearing
            // it.
            if (infeedSide.IsNull)
            {
                return;
            }

            // Converts the side to a string first, then stores the text id from InfeedSideParser,
            // so the option holds that id and not the raw string.
            userSelection.Value = InfeedSideParser.ToTextId(infeedSide.AsString(null, false));
        }
    }
}
