using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Calculation.Controller;

namespace Cyravex.SelectionTool.Business.Rules.S7_400;

/// <summary>
/// Rule to check, if the module count is under the maximum limit. Maximum limit is the maximum module number - cpu number.
/// </summary>
public class MaxModuleCountMultiCpuWarnRule : BaseDeviceRuleS7400
{
    /// <summary>
    /// Default constructor.
    /// </summary>
    public MaxModuleCountMultiCpuWarnRule()
    {
        RuleType = "Warning";
    }

    /// <summary>
    /// When the device is found.
    /// </summary>
    /// <param name="deviceGraph">The deviceGraph which contain the non-null device</param>
    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        Device device = GetDevice(deviceGraph);
        IEnumerable<Module> modules = device.GetPluggedModulesInRacksByArticleGroups(new List<string> { "Cpu" }, deviceGraph, ProductService, false);
        var processorModules = modules.ToList();
        // Fewer than two processor modules is not a multi-processor setup, so the warning never
        // applies and the limit is not computed.
        if(processorModules.Count < 2)
        {
            return;
        }

        // The cast assumes this rule only runs with the S7_400 calculation service; any other
        // implementation throws an invalid cast here.
        var lessCpu = ((CalculationServiceS7400)CalculationService).CalculateMaxModuleCountLessCpu(device, deviceGraph);

        // The current count is parsed with the invariant culture; if it cannot be parsed as an
        // integer the rule adds no warning.
        if (!int.TryParse(CalculationService.CalculateValueWithUnit("Limits.ModuleCount.Current", device, deviceGraph).ToString(), NumberStyles.Any, CultureInfo.InvariantCulture, out var moduleCount))
        {
            return;
        }

            // Equal counts pass; for example, with a limit of 30 a count of 31 warns and 30 does
            // not.
            if (moduleCount > lessCpu.AsInt())
            {
                // The computed limit is passed as the involved object so the message can show it.
                // Unlike the error rules, the device is not retracted.
                ConstraintViolations.Add(new RuleConstraintViolation(device, this) { InvolvedObjects = new object[] { lessCpu } });
            }

    }

    /// <summary>
    /// When the project is selected.
    /// </summary>
    /// <returns>IsActive (True: WhenStatement and rules will be active, False: OnProjectSelected actions are done)</returns>
    public override bool When()
    {
        if(!base.When())
        {
            return false;
        }

        // The rule stays active only while at least one device of type S7_400 is present.
        return IterateDevices((d) =>  "S7_400" == d.DeviceTypeId);

    }
}
