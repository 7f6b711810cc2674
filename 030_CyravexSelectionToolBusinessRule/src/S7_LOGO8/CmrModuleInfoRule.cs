/*
 * Raises an Info-level notice for a LOGO8 device once at least one module of the LogoCmr article
 * group is plugged into its racks. Unlike the error rules beside it, it reads no limits and
 * retracts neither the device nor the graph.
 */
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.S7_LOGO8;

public class CmrModuleInfoRule : BaseDeviceRuleS7Logo8 {
    public CmrModuleInfoRule() {
        RuleType = "Info";
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph) {
        var device = GetDevice(deviceGraph);
        if (null == device)
            return; // for test classes

        var plugedCmrModules = device.GetPluggedModulesInRacksByArticleGroup("LogoCmr", deviceGraph, ProductService);
        if (plugedCmrModules.Any()) {
            ConstraintViolations.Add(new RuleConstraintViolation
            {
                Object = device,
                Rule = this
            });
        }
    }

    public override bool When() {
        if (!base.When()) {
            return false;
        }

        return IterateDevices(d => "LOGO8" == d.DeviceTypeId);
    }
}
