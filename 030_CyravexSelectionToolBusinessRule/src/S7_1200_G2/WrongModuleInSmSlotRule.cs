/*
 * Raises an Error on an S7_1200_G2 device when any module in its racks that IsSignalModule rejects
 * sits at slot position 5 or higher.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.S7_1200_G2;

public class WrongModuleInSmSlotRule : BaseDeviceRuleS71200G2
{
    /// <summary>
    /// From this position upward, only modules accepted by IsSignalModule may be plugged; lower
    /// positions are not checked here.
    /// </summary>
    private const int FirstSignalModuleSlot = 5;

    public WrongModuleInSmSlotRule()
    {
        RuleType = "Error";
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        var device = GetDevice(deviceGraph);
        if (device is null)
            return;

        var modules = device
            .GetArticlesPluggedInRacks<Module>(deviceGraph)
            .Where(mod => !IsSignalModule(mod))
            .ToList();

        // When every plugged module is a signal module, there is nothing to check.
        if (modules.Count == 0)
            return;

        if (modules.Any(module => module.GetSlotIncoming(deviceGraph).SlotPositionInRack >= FirstSignalModuleSlot))
            ConstraintViolations.Add(new RuleConstraintViolation(device, this));
    }

    public override bool When()
    {
        return base.When() && IterateDevices(d => "S7_1200_G2" == d.DeviceTypeId);
    }
}
