using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.S7_400;

/// <summary>
/// Rule to check, if the device has one or more central rack(s).
/// </summary>
public class MaxOneCentralRackRule : BaseDeviceRuleS7400
{
    /// <summary>
    /// Default constructor.
    /// </summary>
    public MaxOneCentralRackRule()
    {
        RuleType = "Error";
    }

    /// <summary>
    /// When the device is found.
    /// </summary>
    /// <param name="deviceGraph">The deviceGraph which contain the non-null device</param>
    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        var device = GetDevice(deviceGraph);
        // A missing or unparsable property counts as false, so the check then runs; highly
        // available devices are skipped completely.
        bool.TryParse(device["HighlyAvailable.Cpu.S7_400H"] as string ?? "False", out var highlyAvailable);
        if (highlyAvailable)
            return;
        // Two or more central racks are an error; expansion racks and other rack types are not
        // counted.
        if (device.GetArticlesUnplugged<Rack>(deviceGraph).Count(ra => ra.RackType == "Central") > 1)
        {
            var violation = new RuleConstraintViolation
            {
                Object = device,
                Rule = this
            };
            ConstraintViolations.Add(violation);
            // The device and its graph are retracted after the violation so later rules in the
            // same pass do not evaluate them again.
            FactLocator.Retract(device);
            FactLocator.Retract(deviceGraph);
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

            // The rule stays active only while an S7_400 device exists.
            return IterateDevices((d) =>  "S7_400" == d.DeviceTypeId);
    }
}
