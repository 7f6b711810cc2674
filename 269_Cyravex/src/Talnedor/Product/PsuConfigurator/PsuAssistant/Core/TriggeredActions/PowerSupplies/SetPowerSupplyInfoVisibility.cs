/*
 * Shows exactly one of two power-supply options. When the selected power supply equals the fixed
 * "TST_0000012" entry, the available-power-supplies list is shown and the selected-power-supply
 * option is hidden. Any other selection, including none, reverses that. It re-runs whenever either
 * option changes.
 */
using System.Collections.Generic;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.TriggeredActions.PowerSupplies
{
    internal class SetPowerSupplyInfoVisibility(ServiceWrapper serviceWrapper) : TriggeredAction(serviceWrapper)
    {
        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "SelectedPowerSupply";
                yield return "AvailablePowerSupplies";
            }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            var selectedPowerSupplyOption = StructureHelper.GetSelectedPowerSupplyOption(model);
            var availablePowerSuppliesOption = StructureHelper.GetAvailablePowerSupplyOption(model);
            var isUnspecifiedPowerSupplySelected = StructureHelper.GetSelectedPowerSupply(model) == "TST_0000012";

            selectedPowerSupplyOption.Visible = !isUnspecifiedPowerSupplySelected;
            availablePowerSuppliesOption.Visible = isUnspecifiedPowerSupplySelected;
        }
    }
}
