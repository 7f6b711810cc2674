/*
 * Sets default device properties for ET200_ECOPN devices. When collects the matching device graphs
 * as RuleConstraints. Then fetches each device through GetDevice and hands it to
 * RuleHelper.SetDefaultDeviceProperties before marking the rule done.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.ET200_ECOPN.Auto;

public class SetDevicePropertiesAutoRule : BaseDeviceAutoRule
{
    public SetDevicePropertiesAutoRule()
    {
        RuleType = "Auto";
    }

    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }
        return IterateDevices(d => d.DeviceTypeId == "ET200_ECOPN");
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        WhenResults.Add(new RuleConstraint { Object = deviceGraph, Rule = this });
    }

    public override void Then()
    {
        base.Then();
        var deviceGraphs = GetWhenResultObjects<ISolutionGraph>();

        foreach (var deviceGraph in deviceGraphs)
        {
            // Here the device comes from GetDevice rather than from the first root Device node
            // used by the ET200_BL variant.
            var device = GetDevice(deviceGraph);
            RuleHelper.SetDefaultDeviceProperties(ProductService, device);
        }

        this.MarkAsDone<SetDevicePropertiesAutoRule>();
    }
}
