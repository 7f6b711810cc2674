/*
 * Raises an error when a rack of an S7_400 device carries two or more PowerSupply-group modules
 * that are not all in the Redundant article group. Racks in the RackUr2h group are split at slot
 * position 9 into two halves that are judged separately, while all other racks are judged as a
 * whole. Each failing rack adds its own violation and retracts the device and graph from
 * FactLocator, and the loop then moves on to the next rack.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.S7_400;

public class RedundantPowerSupplyRule : BaseDeviceRuleS7400
{
    public RedundantPowerSupplyRule()
    {
        RuleType = "Error";
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        var device = GetDevice(deviceGraph);

        foreach (var rack in device.GetArticlesUnplugged<Rack>(deviceGraph))
        {
            var powerSupplies = rack.GetPluggedModules(deviceGraph)
                .Where(m => ProductService.IsMemberOfArticleGroup(m.Mlfb, "PowerSupply")).ToList();

            // A rack with one supply or none needs no redundancy check.
            if (powerSupplies.Count < 2)
            {
                continue;
            }
            
            if (rack != null && ProductService.IsMemberOfArticleGroup(rack.Mlfb, "RackUr2h"))
            {
                // Separate into two groups based on the slot position in the rack
                var firstGroupPowerSupply = powerSupplies.Where(ps => ps.GetSlotIncoming(deviceGraph).SlotPositionInRack < 9).ToList();
                var lastGroupPowerSupply = powerSupplies.Where(ps => ps.GetSlotIncoming(deviceGraph).SlotPositionInRack >= 9).ToList();

                // Two supplies split one per half need nothing further.
                if (firstGroupPowerSupply.Count < 2 && lastGroupPowerSupply.Count < 2)
                {
                    continue;
                }

                // A group with fewer than two supplies needs no redundancy, so only the larger
                // group has to be fully redundant.
                if ((firstGroupPowerSupply.Count < 2 || firstGroupPowerSupply.Count(ps => ProductService.IsMemberOfArticleGroup(ps.Mlfb, "Redundant")) == firstGroupPowerSupply.Count)
                    && (lastGroupPowerSupply.Count < 2 || lastGroupPowerSupply.Count(ps => ProductService.IsMemberOfArticleGroup(ps.Mlfb, "Redundant")) == lastGroupPowerSupply.Count))
                {
                    continue;
                }

                ConstraintViolations.Add(new RuleConstraintViolation { Object = device, Rule = this });
                FactLocator.Retract(device);
                FactLocator.Retract(deviceGraph);
                continue;
            }

            // Check if all PowerSupply modules are redundant
            if (powerSupplies.Count(ps => ProductService.IsMemberOfArticleGroup(ps.Mlfb, "Redundant")) != powerSupplies.Count)
            {
                ConstraintViolations.Add(new RuleConstraintViolation { Object = device, Rule = this });
                FactLocator.Retract(device);
                FactLocator.Retract(deviceGraph);
            }
        }
    }

    public override bool When()
    {
        return base.When()
            && IterateDevices(d => d.DeviceTypeId == "S7_400");
    }
}
