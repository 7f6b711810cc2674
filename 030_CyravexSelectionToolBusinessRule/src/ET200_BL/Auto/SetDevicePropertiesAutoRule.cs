/*
 * Applies default device properties to ET200_BL devices. When registers each matching device graph
 * as a RuleConstraint. Then walks those graphs, takes the first root Device node of each, and
 * passes it to RuleHelper.SetDefaultDeviceProperties. The rule is marked done once all graphs are
 * handled.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Graph;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.ET200_BL.Auto;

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
        return IterateDevices(d=>d.DeviceTypeId == "ET200_BL");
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
            // Null graph entries are skipped silently, whereas a graph without a root Device
            // raises a RuleException naming this rule.
            if (deviceGraph != null)
            {
                var device = deviceGraph.GetRootNodesOfType<Device>().FirstOrDefault();
                if (null == device)
                {
                    throw new RuleException(this, $"device is null");
                }

                RuleHelper.SetDefaultDeviceProperties(ProductService, device);
            }
        }
        // The rule is marked done after the loop, even if no graph was processed.
        this.MarkAsDone<SetDevicePropertiesAutoRule>();
    }
}
