/*
 * Shows the PSU 8600 power-failure-bridging page when the newly selected power supply is a PSU
 * 8600 and hides it otherwise, including when nothing is selected.
 */
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.TriggeredActions.PowerFailureBridging;

internal class ShowPowerFailureBridging8600Page : TriggeredAction
{
    public ShowPowerFailureBridging8600Page(ServiceWrapper serviceWrapper) : base(serviceWrapper) { }

    public override IEnumerable<string> Triggers
    {
        get { yield return "SelectedPowerSupply"; }
    }

    public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
    {
        string? selectedPowerSupply = StructureHelper.GetSelectedPowerSupply(model);
        // The empty check short-circuits, so IsPsu8600 never receives a null or empty name.
        var isPsu8600 = !string.IsNullOrEmpty(selectedPowerSupply) && ServiceWrapper.PsuAssistantHelper.IsPsu8600(selectedPowerSupply, ServiceWrapper.ProductService);

        UserSelectionConfiguratorBusinessObject pageOption = StructureHelper.GetPowerFailureBridgingPsu8600Page(model);
        pageOption.Visible = isPsu8600;
    }
}
