/*
 * Turns redundancy off and clears the redundancy article option when the selected power supply
 * changes. The action is limited by ExecuteOnlyOnUserChange, so a redundancy choice made for one
 * article is not carried over to the next.
 */
using System.Collections.Generic;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.TriggeredActions.Redundancy
{
    internal class ResetRedundancyOnPsuSwitched(ServiceWrapper serviceWrapper) : TriggeredAction(serviceWrapper)
    {
        public override bool ExecuteOnlyOnUserChange => true;

        public override IEnumerable<string> Triggers
        {
            get { yield return "SelectedPowerSupply"; }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            var redundancyRequestedOption = StructureHelper.GetRedundancyRequestedOption(model);
            redundancyRequestedOption.Value = false;

            var redundancyArticleOption = StructureHelper.GetRedundancyArticleOption(model);
            redundancyArticleOption.ClearAll();
        }
    }
}
