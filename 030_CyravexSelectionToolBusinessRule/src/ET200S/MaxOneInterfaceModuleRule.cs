/*
 * Counts the modules plugged in the device's racks that belong to the Interfacemodule article
 * group. When there are two or more, it records an Error violation with no involved objects and
 * retracts the device and its graph. When limits the rule to a passing base check and an ET200_S
 * device match.
 */
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.ET200S;

/// <summary>
///     Rule checks that at most one interface module exists at device level.
/// </summary>
public class MaxOneInterfaceModuleRule : BaseDeviceRuleEt200S
{
    public MaxOneInterfaceModuleRule()
    {
        RuleType = "Error";
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        var device = GetDevice(deviceGraph);

        // Group membership is looked up per module by its Mlfb through the product service, and
        // exactly one interface module passes.
        if (device.GetArticlesPluggedInRacks<Module>(deviceGraph)
                .Count(module => ProductService.IsMemberOfArticleGroup(module.Mlfb, "Interfacemodule"))
            > 1)
        {
            ConstraintViolations.Add(
                new RuleConstraintViolation
                {
                    Object = device,
                    Rule = this
                });

            FactLocator.Retract(device);
            FactLocator.Retract(deviceGraph);
        }
    }

    /// <summary>
    ///     Checks if ET200S is device, implicitly.
    /// </summary>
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
