/*
 * Reports an error on an ET200_M device whose active backplane bus is on while the first
 * PowerSupply-group article in its racks is wider than 40 mm. Later power supplies are not
 * checked, and a device with no power supply or with the bus off passes.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Rule;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Rules.Et200M;

public class ActiveBackplaneBusAllowedPowerSupplyWidthRule : BaseDeviceRuleEt200M
{
    public ActiveBackplaneBusAllowedPowerSupplyWidthRule()
    {
        RuleType = "Error";
    }

    protected override void OnDeviceSelected(Device device)
    {
        if (device is null)
        {
            return;
        }
        // This reads the property through IsTruthy, while the other backplane rules compare it
        // with bool.TrueString.
        var isActiveBackplane = device.GetProperty("ActiveBackplaneBus").IsTruthy();
        // This override receives the Device itself, so the lookup goes through the rule's
        // SolutionGraph.
        var ps = device.GetArticlesAllPluggedInRacks<Module>(SolutionGraph).FirstOrDefault(p => ProductService.IsMemberOfArticleGroup(p.Mlfb, "PowerSupply"));
        if (ps is null)
        {
            return;
        }
        var isPsFitInBP = PsFitsInBackplaneBus(ps.Mlfb, isActiveBackplane, ProductService);
        if (isPsFitInBP)
        {
            return;
        }
        ConstraintViolations.Add(new RuleConstraintViolation(device, this));
        FactLocator.Retract(device);
    }

    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }

        return IterateDevices(d => "ET200_M" == d.DeviceTypeId);
    }

    /// <summary>
    /// With the bus off every width fits. Otherwise the catalog Width is compared with 40 mm, so a
    /// 40 mm supply passes and a 60 mm one fails.
    /// </summary>
    private bool PsFitsInBackplaneBus(string mlfb, bool activeBackplane, IProductService productService) =>
        !activeBackplane || productService.GetArticlePropertyValue(mlfb, "Width") <= 40.As(Unit.MilliMeter);
}
