/*
 * Clears the ConfigurationIncomplete flag on every selected device. OnDeviceSelected queues each
 * device graph without condition, and Then sets the flag to false and replaces the device subgraph
 * in the global graph.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.Base;

public abstract class BaseSetConfigurationIncompleteAutoRule : BaseDeviceAutoRule
{
    protected BaseSetConfigurationIncompleteAutoRule()
    {
        RuleType = "Auto";
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        WhenResults.Add(new RuleConstraint(deviceGraph, this));
    }

    public override void Then()
    {
        var deviceGraphs = GetWhenResultObjects<ISolutionGraph>();

        foreach (var deviceGraph in deviceGraphs)
        {
            var device = GetDevice(deviceGraph);
            device.SetProperty("ConfigurationIncomplete", false);

            RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, SolutionGraph, FactLocator);
        }
    }
}
