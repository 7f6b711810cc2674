/*
 * Warns when any Central rack of an S7_400 device has no plugged module in the PowerSupply article
 * group. Only one violation is recorded per device, however many central racks lack a supply.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.S7_400;

public class NoPowerSupplyInCentralRackRule : BaseDeviceRuleS7400
{
    public NoPowerSupplyInCentralRackRule()
    {
        RuleType = "Warning";
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        var device = GetDevice(deviceGraph);

        var deviceRacks = device.GetArticlesUnplugged<Rack>(deviceGraph)
            .Where(rack => rack.RackType == "Central");

        // Count(...) < 1 means no plugged module's Mlfb is in PowerSupply, so a central rack
        // holding three modules, none of them a supply, qualifies. The query is lazy and first
        // runs at Any().
        var racksWithoutPowerSupplies = deviceRacks.Where(rack => rack.GetPluggedModules(deviceGraph)
            .Count(mod => ProductService.IsMemberOfArticleGroup(mod.Mlfb, "PowerSupply")) < 1);
        
        if (!racksWithoutPowerSupplies.Any())
        {
            return;
        }
        
        ConstraintViolations.Add(new RuleConstraintViolation
        {
            Object = device,
            Rule = this,
        });
    }
    
    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }

        return IterateDevices(d => d.DeviceTypeId == "S7_400");
    }
}
