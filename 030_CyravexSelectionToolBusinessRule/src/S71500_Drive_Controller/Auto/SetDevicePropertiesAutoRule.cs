/*
 * An auto rule that applies default device properties to S7-1500 drive controller devices.
 * OnDeviceSelected queues every matching graph. Then sets the defaults on each graph's first root
 * Device through RuleHelper, then inserts a passed fact for this rule.
 */
using System.Linq;
using Cyravex.Graph;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Business.Rules.Base;


namespace Cyravex.SelectionTool.Business.Rules.S71500_Drive_Controller.Auto;

public class SetDevicePropertiesAutoRule : BaseDeviceAutoRule
{
    public SetDevicePropertiesAutoRule()
    {
        RuleType = Rule.RuleTypes.Auto;
    }
    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        WhenResults.Add(new Rule.RuleConstraint { Object = deviceGraph, Rule = this });
    }

    public override void Then()
    {
        base.Then();

        foreach(ISolutionGraph solutionGraph in GetWhenResultObjects<ISolutionGraph>())
        {
            if(solutionGraph == null)
                continue;

            // A graph without a root Device aborts the whole Then with RuleException, and graphs
            // after it are not processed.
            Device device = solutionGraph.GetRootNodesOfType<Device>().FirstOrDefault();

            if(device == null)
            {
                throw new Rule.RuleException(this, "device is null");
            }

            RuleHelper.SetDefaultDeviceProperties(ProductService, device);
        }

        // Inserted even when no graph was queued.
        FactLocator.Insert(new Rule.Fact.RulePassedFact<SetDevicePropertiesAutoRule>(), this);

    }

    public override bool When()
    {
        if(!base.When())
            return false;

        return IterateDevices(d => (d.DeviceTypeId == DeviceTypes.Controller.S71500DriveController));
    }
}
