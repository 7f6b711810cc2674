/*
 * Warns when any rack with RackType "Extension" on an S7_400 device has no plugged module in the
 * ActivationModule article group. Each rack's slots are visited until one holds such a module. The
 * first rack without one records a single violation for the device and ends the check.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.S7_400;

public class RackHasNoActivationModuleRule : BaseDeviceRuleS7400
{
    public RackHasNoActivationModuleRule()
    {
        RuleType = "Warning";
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        var device = GetDevice(deviceGraph);
        var expansionRacks = device.GetArticlesUnplugged<Rack>(deviceGraph).Where(r => r.RackType == "Extension").ToList();
        if (expansionRacks.Any())
        {
            foreach (var rack in expansionRacks)
            {
                bool containsActMod = false;
                foreach (Slot slot in rack.GetSlots(deviceGraph))
                {
                    Module plugged = slot.PluggedModule(deviceGraph);
                    // Empty slots give null and are passed over. Because the loop breaks on the
                    // first match, the flag stays false until a matching module turns up.
                    if (null != plugged)
                    {
                        containsActMod = ProductService.IsMemberOfArticleGroup(plugged.Mlfb, "ActivationModule");
                    }
                    if (containsActMod)
                    {
                        break;
                    }
                }
                if(!containsActMod)
                {
                    ConstraintViolations.Add(new RuleConstraintViolation
                    {
                        Object = device,
                        Rule = this
                    });
                    return;
                }
            }
        }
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
