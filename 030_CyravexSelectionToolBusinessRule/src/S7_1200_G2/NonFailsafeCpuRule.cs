/*
 * Raises an Error on an S7_1200_G2 device marked Failsafe when any module plugged in its racks is
 * a Cpu whose IsFailsafe property isn't truthy.
 */
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.S7_1200_G2;

public class NonFailsafeCpuRule : BaseDeviceRuleS71200G2 {
    public NonFailsafeCpuRule() {
        RuleType = "Error";
    }

    private bool IsNonFailsafeCpu(IArticle module) {
        return ProductService.IsMemberOfArticleGroup(module.Mlfb, "Cpu") &&
               !ProductService.GetArticlePropertyValue(module.Mlfb, "IsFailsafe").IsTruthy();
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph) {
        var device = GetDevice(deviceGraph);
        // Devices whose Failsafe property isn't truthy are skipped, so a non-failsafe CPU is
        // accepted there.
        if (!(device?.GetProperty("Failsafe")).IsTruthy()) return;
        if (device.GetArticlesPluggedInRacks<Module>(deviceGraph).ToList().Any(IsNonFailsafeCpu))
            ConstraintViolations.Add(new RuleConstraintViolation(device, this)); 
    }

    public override bool When() {
        return base.When() && IterateDevices(d => "S7_1200_G2" == d.DeviceTypeId);
    }
}
