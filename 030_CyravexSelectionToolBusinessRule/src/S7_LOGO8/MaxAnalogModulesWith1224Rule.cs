/*
 * Limits how many analog modules may sit beside a LOGO8 CPU, using the CPU article's
 * MaxAnalogModulesCount property. It returns early when the device, the first rack or the CPU is
 * missing, or when the CPU gives no usable limit. Otherwise it counts the modules in the
 * AnalogInputOutput group. When that count is too high, it reports an error on the first of them,
 * with the device as parent, and retracts the device and its graph.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.Rule.Fact;

namespace Cyravex.SelectionTool.Business.Rules.S7_LOGO8;

public class MaxAnalogModulesWith1224Rule : BaseDeviceRuleS7Logo8 {
    public MaxAnalogModulesWith1224Rule() {
        RuleType = "Error";
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph) {
        var device = GetDevice(deviceGraph);
        if (null == device)
            return; // for test classes

        var rack = deviceGraph.GetRacks(device).FirstOrDefault();
        if (null == rack)
            return; // for test classes

        var modules = device.GetArticlesPluggedInRacks<Module>(deviceGraph).ToList();
        var cpu = modules.FirstOrDefault(mod => ProductService.GetArticleGroupNames(mod.Mlfb).Contains("Cpu"));
        if (null == cpu)
            return; // for test classes

        var maxAnalogModules = ProductService.GetArticlePropertyValue(cpu.Mlfb, "MaxAnalogModulesCount");

        var maxAnalogModulesCountCpu = maxAnalogModules.AsInt();

        // A zero limit is treated like a missing one, so such a CPU imposes no cap rather than
        // forbidding analog modules.
        if (maxAnalogModules.IsNull || maxAnalogModulesCountCpu == 0)
            return; // No specific values for the LOGO!-CPU

        var analogModules = modules.Where(module =>
            ProductService.GetArticleGroupNames(module.Mlfb).Contains("AnalogInputOutput")).ToList();
        // For example, a limit of 2 with three analog modules goes on to the next check. If any
        // module belongs to both the Cpu and Module230V groups, up to four analog modules are
        // still allowed.
        if (analogModules.Count() <= maxAnalogModulesCountCpu)
            return;

        // The case of 2 Analogmodules (8AI, 8AO, 8 * 230 V) with or without CPU is excluded from the rule
        if (modules.Any(module => ProductService.GetArticleGroupNames(module.Mlfb).Contains("Cpu") &&
                                  ProductService.GetArticleGroupNames(module.Mlfb).Contains("Module230V")) &&
            analogModules.Count() <= 4) return;

        ConstraintViolations.Add(new RuleConstraintViolation
        {
            Parent = device,
            Object = analogModules.First(),
            InvolvedObjects = [maxAnalogModulesCountCpu],
            Rule = this
        });

        FactLocator.Retract(device);
        FactLocator.Retract(deviceGraph);
    }

    public override bool When() {
        if (!base.When()) {
            return false;
        }

        return IterateDevices(d => "LOGO8" == d.DeviceTypeId);
    }
}
