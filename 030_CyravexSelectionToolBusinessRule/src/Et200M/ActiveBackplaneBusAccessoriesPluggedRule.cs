/*
 * Flags an error on an ET200_M device whose ActiveBackplaneBus is the string "False" while one of
 * its racks holds an article that is both a PluggableAccessory and a BusModule. On a hit, the
 * device and its graph are retracted as facts.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.Et200M;

public class ActiveBackplaneBusAccessoriesPluggedRule : BaseDeviceRuleEt200M
{
    public ActiveBackplaneBusAccessoriesPluggedRule()
    {
        RuleType = "Error";
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        var device = GetDevice(deviceGraph);
        if (device is null)
        {
            return;
        }
        // The `as string` cast turns non-string values into null. So only the exact "False" string
        // goes on, and null, "True" or anything else skips the check.
        if(device["ActiveBackplaneBus"] as string != bool.FalseString)
        {
            return;
        }
        var racks = deviceGraph.GetRacks(device).ToList();
        if (!racks.Any())
        {
            return;
        }
        foreach (var rack in racks)
        {
            var modules = rack.GetSlots(deviceGraph)
                .Select(slot => slot.PluggedArticle(deviceGraph))
                .Where(article => article != null);
            // A single article must belong to both groups; one accessory and a separate bus module
            // do not count.
            if (modules.Where(article => ProductService.IsMemberOfArticleGroup(article.Mlfb, "PluggableAccessory") && ProductService.IsMemberOfArticleGroup(article.Mlfb, "BusModule")).Any())
            {
                ConstraintViolations.Add(new RuleConstraintViolation { Object = device, Rule = this});
                FactLocator.Retract(device);
                FactLocator.Retract(deviceGraph);
                // Stopping at the first offending rack keeps the result to one violation per
                // device and retracts each fact only once.
                break;
            }
        }
    }

    public override bool When()
    {
        if(false  == base.When())
        {
            return false;
        }

        return IterateDevices(d => "ET200_M" == d.DeviceTypeId);
    }
}
