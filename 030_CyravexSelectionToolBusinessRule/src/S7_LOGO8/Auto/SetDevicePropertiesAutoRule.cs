/*
 * For each selected LOGO8 device graph, Then takes the first root node of type Device and applies
 * RuleHelper.SetDefaultDeviceProperties to it, then records that this rule has passed.
 */
using System.Linq;
using Cyravex.Graph;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.S7_LOGO8.Auto;

public class SetDevicePropertiesAutoRule : BaseDeviceAutoRule
{
    public SetDevicePropertiesAutoRule()
    {
        RuleType = "Auto";
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        WhenResults.Add(new RuleConstraint {Object = deviceGraph, Rule = this});
    }

    public override void Then()
    {
        base.Then();
        foreach (var graph in GetWhenResultObjects<ISolutionGraph>())
        {
            // Null entries in the results are skipped, but a graph with no Device root node throws
            // RuleException, which stops the remaining graphs and the passed fact.
            if (graph != null)
            {
                var device = graph.GetRootNodesOfType<Device>().FirstOrDefault();

                if (null == device)
                {
                    throw new RuleException(this, "device is null");
                }

                RuleHelper.SetDefaultDeviceProperties(ProductService, device, null);
            }
        }

        FactLocator.Insert(new Rule.Fact.RulePassedFact<SetDevicePropertiesAutoRule>(), this);
    }

    public override bool When()
    {
        return base.When() && IterateDevices(d => "LOGO8" == d.DeviceTypeId);
    }
}
