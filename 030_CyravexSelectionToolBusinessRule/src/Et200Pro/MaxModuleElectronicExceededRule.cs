/*
 * Counts the ElectronicModule modules plugged in a device's racks. When there are more than 16,
 * the rule records one violation on the device and retracts the device and its graph.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.Et200Pro;

public class MaxModuleElectronicExceededRule : BaseDeviceRuleEt200Pro
{
    public MaxModuleElectronicExceededRule()
    {
        RuleType = RuleTypes.Error;
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        Device? device = GetDevice(deviceGraph);

        if (null == device)
        {
            return;
        }

        const int maxModules = 16;

        int countModules = device.GetArticlesPluggedInRacks<Module>(deviceGraph).Count(m =>
            ProductService.IsMemberOfArticleGroup(m.Mlfb, "ElectronicModule"));

        // Sixteen modules are allowed; the seventeenth triggers the violation, which names only
        // the device.
        if (countModules > maxModules)
        {
            ConstraintViolations.Add(new RuleConstraintViolation(device, this));
            FactLocator.Retract(device);
            FactLocator.Retract(deviceGraph);
        }
    }

    public override bool When()
    {
        return base.When() && IterateDevices(d => "ET200_PRO" == d.DeviceTypeId);
    }
}
