/*
 * A triggered action that, on the "DalrilinInfeedConfigurator" trigger, sets the
 * "InfeedSystem.UseContactorBase" option from the injected infeed system. The option becomes true
 * exactly when the system holds at least one contactor base.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.DalrilinInfeedConfigurator.Model;

namespace Cyravex.Talnedor.Product.DalrilinInfeedConfigurator.UserSelection.TriggeredActions
{
    internal class RestoreContactorBase : TriggeredActionBase
    {
        private readonly IInfeedSystem _infeedSystem;

        protected override bool IsPrefered(string id) => false;

        public RestoreContactorBase(IInfeedSystem infeedSystem)
        {
            _infeedSystem = infeedSystem;
        }

        public override IEnumerable<string> Triggers
        {
            get { yield return "DalrilinInfeedConfigurator"; }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            var userSelection = StructureHelper.GetContactorBaseOption(model);
            // Without the option in the graph the action leaves everything unchanged.
            if (userSelection == null)
            {
                return;
            }

            // An empty contactor-base collection gives false; one or more bases give true.
            var using2Level = _infeedSystem.ContactorBases.Any();

            userSelection.Value = using2Level;
        }
    }
}
