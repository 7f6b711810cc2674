/*
 * Applies default device properties to SimocodeProV, SimocodeProS and SimocodeMCP devices.
 * OnDeviceSelected records each selected device graph without further checks. Then takes the first
 * root Device node of each recorded graph, passes it with ProductService to
 * RuleHelper.SetDefaultDeviceProperties, and finally marks the rule as done.
 */
using Cyravex.Graph;
using Cyravex.Rule;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.IndustrialControls.Auto;

public class SetDevicePropertiesAutoRule : BaseDeviceAutoRule
{
    public SetDevicePropertiesAutoRule() : base()
    {
        RuleType = "Auto";
    }

    public override bool When()
    {
        if (base.When())
        {
            return IterateDevices(new Func<Device, bool>(d =>
            {
                switch (d.DeviceTypeId)
                {
                    case "SimocodeProV":
                    case "SimocodeProS":
                    case "SimocodeMCP":
                        return true;
                    default:
                        return false;
                }
            }));
        }

        return false;
    }

    protected override void OnDeviceSelected(ISolutionGraph? deviceGraph)
    {
        WhenResults.Add(new RuleConstraint{Object = deviceGraph, Rule = this});
    }

    public override void Then()
    {
        base.Then();

        // ToList takes a snapshot of the recorded graphs before the loop starts.
        foreach (var device in GetWhenResultObjects<ISolutionGraph>().ToList().Select(x => x.GetRootNodesOfType<Device>().FirstOrDefault()))
        {
	        // A recorded graph with no root Device aborts the whole of Then with a RuleException,
	        // while devices already processed keep their new properties.
	        if (device == null)
	        {
		        throw new RuleException(this, "device is null");
	        }

	        RuleHelper.SetDefaultDeviceProperties(ProductService, device);
        }

        MarkAsDone<SetDevicePropertiesAutoRule>();
    }
}
