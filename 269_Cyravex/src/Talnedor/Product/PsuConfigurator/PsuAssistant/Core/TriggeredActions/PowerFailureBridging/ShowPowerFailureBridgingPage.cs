/*
 * On a power supply change, shows the general power-failure-bridging page only for 24 V DC
 * supplies that are not PSU 8600. This page and the 8600 page therefore cannot both be visible.
 */
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.TriggeredActions.PowerFailureBridging;

internal class ShowPowerFailureBridgingPage : TriggeredAction
{
    public ShowPowerFailureBridgingPage(ServiceWrapper serviceWrapper) : base(serviceWrapper) { }

    public override IEnumerable<string> Triggers
    {
        get { yield return "SelectedPowerSupply"; }
    }

    public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
    {
        string? selectedPowerSupply = StructureHelper.GetSelectedPowerSupply(model);
        var isPsu8600 = !string.IsNullOrEmpty(selectedPowerSupply) && ServiceWrapper.PsuAssistantHelper.IsPsu8600(selectedPowerSupply, ServiceWrapper.ProductService);
        // Unlike the 8600 test, this call also receives the selection when it is null or empty.
        var isDc24V = ServiceWrapper.Dc24VoltCalculationService.IsDc24VPowerSupply(selectedPowerSupply);

        UserSelectionConfiguratorBusinessObject pageOption = StructureHelper.GetPowerFailureBridgingPage(model);
        // For example, a 24 V DC supply that is a PSU 8600 hides this page, because the 8600 page
        // is shown instead.
        pageOption.Visible = !isPsu8600 && isDc24V;
    }
}
