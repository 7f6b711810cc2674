/*
 * Requires that an ET200_S device with an EthernetIp interface module holds only modules available
 * for EthernetIp. The helper looks for plugged modules matching the Interfacemodule and EthernetIp
 * groups, and a device with none of them is left alone. Otherwise every non-interface module must
 * belong to AvailableForEthernetIp, and the first one that does not is reported in an Error
 * violation before the device and its graph are retracted.
 */
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.ET200S;

public class ModuleNotFittingForEthernetIpRule : BaseDeviceRuleEt200S
{
    public ModuleNotFittingForEthernetIpRule()
    {
        RuleType = "Error";
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        var device = GetDevice(deviceGraph);
        if (device == null)
        {
            return;
        }

        var articleGroupIntended = new List<string>
        {
            "Interfacemodule",
            "EthernetIp",
        };
        var hasEthernetIp = SolutionProductHelper.GetPluggedModulesInRacksByArticleGroups(
            device,
            articleGroupIntended,
            deviceGraph,
            ProductService,
            true);


        if (!hasEthernetIp.Any())
        {
            return;
        }

        // Interface modules are excluded so that the EthernetIp module itself never counts as
        // unfitting; only the first offender is reported, even when several fail.
        var moduleNotFittingForEthernetIp = device.GetArticlesPluggedInRacks<Module>(deviceGraph)
            .Where(mod => !ProductService.IsMemberOfArticleGroup(mod.Mlfb, "Interfacemodule"))
            .Where(mod => !ProductService.IsMemberOfArticleGroup(mod.Mlfb, "AvailableForEthernetIp"))
            .ToList();

        if (!moduleNotFittingForEthernetIp.Any())
        {
            return;
        }

        ConstraintViolations.Add(new RuleConstraintViolation(device, this)
        {
            InvolvedObjects = [moduleNotFittingForEthernetIp.First()]
        });
        FactLocator.Retract(device);
        FactLocator.Retract(deviceGraph);
    }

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
