/*
 * Shows the 48 V information disclaimer exactly when the newly selected power supply is recognised
 * as a 48 V DC supply, and hides it otherwise.
 */
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using System.Collections.Generic;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.TriggeredActions.PowerSupplies
{
    internal class ShowDisclaimer48V : TriggeredAction
    {
        public ShowDisclaimer48V(ServiceWrapper serviceWrapper) : base(serviceWrapper)
        {
        }

        public override IEnumerable<string> Triggers
        {
            get { yield return "SelectedPowerSupply"; }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            var selectedPowerSupply = StructureHelper.GetSelectedPowerSupply(model);
            var disclaimer = StructureHelper.GetInformationDisclaimer48V(model);

            // A null selection hides the disclaimer without calling the 48 V check. Any non-null
            // value, including an empty string, is passed to the service.
            disclaimer.Visible = selectedPowerSupply != null && ServiceWrapper.Dc48VoltCalculationService.IsDc48VPowerSupply(selectedPowerSupply);
        }
    }
}
