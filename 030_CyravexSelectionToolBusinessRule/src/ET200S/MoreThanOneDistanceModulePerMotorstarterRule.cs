/*
 * Detects two distance modules plugged in adjacent slots of an ET200_S device not marked
 * ProfiSafe. The distance modules are sorted by rack position, and for each one the module in the
 * successor slot is examined. The first adjacent pair gives one Error violation naming the earlier
 * module, and the device and its graph are retracted.
 */
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.ET200S;

public class MoreThanOneDistanceModulePerMotorstarterRule : BaseDeviceRuleEt200S
{
    public MoreThanOneDistanceModulePerMotorstarterRule()
    {
        RuleType = "Error";
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        var device = GetDevice(deviceGraph);
        // ProfiSafe devices are exempt; any other FailsafeType value, or none, is checked.
        if (device["FailsafeType"] as string == "ProfiSafe")
        {
            return;
        }

        var distancesModulesOrdered = SolutionProductHelper
            .GetPluggedModulesInRacksByArticleGroup(device, "DistanceModule", deviceGraph,
                ProductService).OrderBy(mod => mod.GetSlotIncoming(deviceGraph).SlotPositionInRack)
            .ToList();

        if (distancesModulesOrdered.Count < 2)
        {
            return;
        }


        foreach (var distanceModule in distancesModulesOrdered)
        {
            var targetSlot = distanceModule.GetSlotIncoming(deviceGraph).GetSuccessorSlot(deviceGraph);
            if (targetSlot == null)
            {
                continue;
            }

            var moduleOfTargetSlot = targetSlot.PluggedModule(deviceGraph);
            if (moduleOfTargetSlot == null)
            {
                continue;
            }

            // For example, distance modules at positions 2 and 3, where slot 3 follows slot 2,
            // report the module at 2; distance modules at 2 and 6 pass.
            if (!distancesModulesOrdered.Contains(moduleOfTargetSlot))
            {
                continue;
            }

            ConstraintViolations.Add(new RuleConstraintViolation
            {
                Object = device, Rule = this, InvolvedObjects = [distanceModule]
            });
            FactLocator.Retract(device);
            FactLocator.Retract(deviceGraph);
            break;
        }
    }

    public override bool When()
    {
        var baseCheck = base.When();
        if (baseCheck is false)
        {
            return false;
        }

        var et200sDevices = IterateDevices(d => d.DeviceTypeId == "ET200_S");
        return et200sDevices;
    }
}
