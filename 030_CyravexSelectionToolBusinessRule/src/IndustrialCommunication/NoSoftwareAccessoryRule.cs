/*
 * Warns about CommunicationProcessorPc devices that contain module TST_0000023 but carry no
 * accessory in the Software article group. Devices without that module are skipped before any
 * accessory is read.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.IndustrialCommunication;

public class NoSoftwareAccessoryRule : BaseDeviceAutoRule
{
    public NoSoftwareAccessoryRule()
    {
        RuleType = "Warning";
    }

    protected override void OnDeviceSelected(ISolutionGraph? deviceGraph)
    {
        var device = GetDevice(deviceGraph);

        var module = device.GetArticlesAllWithOrderOnly<Module>(deviceGraph)
            .FirstOrDefault(module => module.Mlfb == "TST_0000023");
        
        if (module == null)
            return; // Else this rule triggers warning for each IPC

        var accessories = device.GetArticlesAllWithOrderOnly<Accessory>(deviceGraph)?.ToList();
        
        // A null or empty accessory list is reported at once, and the return keeps the group check
        // below from adding a second violation for the same device.
        if (accessories == null || !accessories.Any())
        {
            ConstraintViolations.Add(new RuleConstraintViolation
            {
                Object = device,
                Rule = this
            });
            return;
        }

        // ProductService decides group membership by Mlfb; one Software accessory among any number
        // of others is enough to avoid the warning.
        if (!accessories.Where(acc => ProductService.IsMemberOfArticleGroup(acc.Mlfb, "Software")).Any())
        {
            ConstraintViolations.Add(new RuleConstraintViolation
            {
                Object = device,
                Rule = this
            });    
        }
    }

    public override bool When()
    {
        if (!base.When()) return false;

        return IterateDevices(new Func<Device, bool>(d => "CommunicationProcessorPc" == d.DeviceTypeId));
    }
}
