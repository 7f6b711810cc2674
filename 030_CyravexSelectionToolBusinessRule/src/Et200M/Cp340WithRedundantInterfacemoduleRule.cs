/*
 * Reports an error when an ET200_M device is set to use a redundant interface module while one of
 * its racks holds a module in the CP340 article group. On a hit, the device and its graph are
 * retracted.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.Et200M;

public class Cp340WithRedundantInterfacemoduleRule : BaseDeviceRuleEt200M
{
    public Cp340WithRedundantInterfacemoduleRule()
    {
        RuleType = "Error";
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        var device = GetDevice(deviceGraph);
        var modules = device.GetArticlesPluggedInRacks<Module>(deviceGraph).ToList();
        // Only the exact string "True" enables the check; the module list above is built before
        // this test.
        if (device["RedundantInterfacemodule"] as string != bool.TrueString)
        {
            return;
        }
        if (modules.Any(module => ProductService.IsMemberOfArticleGroup(module.Mlfb, "CP340")))
        {
            ConstraintViolations.Add(new RuleConstraintViolation { Object = device, Rule = this });
            FactLocator.Retract(device);
            FactLocator.Retract(deviceGraph);
        }
    }

    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }

        return IterateDevices(d => "ET200_M" == d.DeviceTypeId);
    }
}
