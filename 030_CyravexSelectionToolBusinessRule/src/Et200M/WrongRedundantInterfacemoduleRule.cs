/*
 * Flags an error for an ET200_M device that is configured with RedundantInterfacemodule "True"
 * while none of the interface modules plugged in its racks belongs to the "Redundant" article
 * group. On a violation, the device and its graph are retracted from the fact locator.
 */
namespace Cyravex.SelectionTool.Business.Rules.Et200M;

using System.Linq;
using Base;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Rule;

public class WrongRedundantInterfacemoduleRule : BaseDeviceRuleEt200M
{
    #region Constructors

    /// <summary>
    /// Creates an instance of type <see cref="WrongRedundantInterfacemoduleRule" />.
    /// </summary>
    public WrongRedundantInterfacemoduleRule()
    {
        // "Error" marks this as a rule producing constraint violations rather than an automatic
        // correction.
        RuleType = "Error";
    }

    #endregion

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        var device = GetDevice(deviceGraph);
        if (null == device)
        {
            return;
        }

        var pluggedModulesInRacks =
            SolutionProductHelper.GetPluggedModulesInRacksByArticleGroup(device, "Interfacemodule", deviceGraph, ProductService).ToList();
        // With no interface module plugged there is nothing to compare, so no violation is raised
        // even when redundancy is requested.
        if (!pluggedModulesInRacks.Any())
        {
            return;
        }

        var pluggedModuleIsRedundantIfModule = pluggedModulesInRacks.Any(im => ProductService.IsMemberOfArticleGroup(im.Mlfb, "Redundant"));

        // Only the exact string "True" requires a redundant interface module; any other value,
        // including a missing one, passes.
        if (device["RedundantInterfacemodule"] as string != bool.TrueString)
        {
            return;
        }

        // One redundant interface module among those plugged is enough to satisfy the rule.
        if (pluggedModuleIsRedundantIfModule)
        {
            return;
        }

        ConstraintViolations.Add(new RuleConstraintViolation { Object = device, Rule = this });
        // Both the device and its graph are retracted after the violation is recorded.
        FactLocator.Retract(device);
        FactLocator.Retract(deviceGraph);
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
