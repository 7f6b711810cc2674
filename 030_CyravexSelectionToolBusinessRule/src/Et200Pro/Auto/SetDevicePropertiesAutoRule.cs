/*
 * Auto rule for ET200_PRO devices. OnDeviceSelected only records each matching device graph.
 * Then() later applies default device properties to the first root Device of each recorded graph
 * and inserts this rule's passed fact.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Graph;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.Et200Pro.Auto;

public class SetDevicePropertiesAutoRule : BaseDeviceAutoRule
{
    public SetDevicePropertiesAutoRule()
    {
        RuleType = "Auto";
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        WhenResults.Add(new RuleConstraint(deviceGraph, this));
    }

    public override void Then()
    {
        base.Then();

        foreach (var deviceGraph in GetWhenResultObjects<ISolutionGraph>())
        {
            var device = deviceGraph.GetRootNodesOfType<Device>().FirstOrDefault();
            if (null == device)
            {
                // A recorded graph without a root Device stops Then() with an exception rather
                // than being skipped.
                throw new RuleException(this, "device is null");
            }

            RuleHelper.SetDefaultDeviceProperties(ProductService, device, null);
        }

        // The passed fact is inserted once, after all graphs have been processed.
        FactLocator.Insert(new RulePassedFact<SetDevicePropertiesAutoRule>(), this);
    }

    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }

        return IterateDevices(d => "ET200_PRO" == d.DeviceTypeId);
    }
}
