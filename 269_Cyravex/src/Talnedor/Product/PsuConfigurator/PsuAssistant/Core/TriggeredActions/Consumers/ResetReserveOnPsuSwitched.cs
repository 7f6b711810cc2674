/*
 * When the selected power supply changes, sets the reserve option to 0. The reserve is left alone
 * when nothing is selected or when the new supply is a 24 V DC one.
 */
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.TriggeredActions.Consumers;

internal class ResetReserveOnPsuSwitched : TriggeredAction
{
    public ResetReserveOnPsuSwitched(ServiceWrapper serviceWrapper) : base(serviceWrapper) { }

    public override IEnumerable<string> Triggers
    {
        get { yield return "SelectedPowerSupply"; }
    }

    public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
    {
        string? selectedPowerSupply = StructureHelper.GetSelectedPowerSupply(model);
        // The null check comes first so that the service is never asked about a null name; an
        // empty string is not caught here and goes on to the DC test.
        if (selectedPowerSupply == null || IsDc24V(selectedPowerSupply))
        {
            return;
        }

        UserSelectionConfiguratorOptionalDouble reserveOption = StructureHelper.GetReserveOption(model);
        reserveOption.Value = 0;
    }

    /// <summary>
    /// Delegates the 24 V DC test to the calculation service held by the service wrapper.
    /// </summary>
    private bool IsDc24V(string selectedPowerSupply)
    {
        return ServiceWrapper.Dc24VoltCalculationService.IsDc24VPowerSupply(selectedPowerSupply);
    }
}
