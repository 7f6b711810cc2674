/*
 * Applies default device properties to ET200_S devices and keeps "FailsafeType" consistent with
 * "Failsafe". OnDeviceSelected records device graphs, and Then reads them back and takes each
 * graph's first root Device node.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;
using System.Linq;
using Cyravex.Graph;

namespace Cyravex.SelectionTool.Business.Rules.ET200S.Auto;

public class SetDevicePropertiesAutoRule : BaseDeviceAutoRule
{
    public SetDevicePropertiesAutoRule() => RuleType = "Auto";

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        WhenResults.Add(new RuleConstraint { Object = deviceGraph, Rule = this });
    }

    public override void Then()
    {
        base.Then();

        foreach (var deviceGraph in GetWhenResultObjects<ISolutionGraph>())
        {
            if (deviceGraph == null)
            {
                // Null graphs are skipped quietly, while a graph without a Device root throws.
                continue;
            }

            var device = deviceGraph.GetRootNodesOfType<Device>().FirstOrDefault();

            if (null == device)
            {
                throw new RuleException(this, "device is null");
            }

            // Defaults are applied first, so the failsafe check below sees the values after the
            // defaults are set.
            RuleHelper.SetDefaultDeviceProperties(ProductService,device);

            var failsafePropertyValue = device["Failsafe"];
            // A truthy "Failsafe" with no type set gets "ProfiSafe", while an existing type is
            // kept as it is. A falsy "Failsafe" removes any type.
            if (!failsafePropertyValue.IsFalsy() && !device.ContainsKey("FailsafeType"))
            {
                device["FailsafeType"] = "ProfiSafe";
            }
            else if (failsafePropertyValue.IsFalsy() && device.ContainsKey("FailsafeType"))
            {
                device.RemoveProperty("FailsafeType");
            }
        }

        FactLocator.Insert(new RulePassedFact<SetDevicePropertiesAutoRule>(), this);
    }

    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }
       
        return IterateDevices(d => "ET200_S" == d.DeviceTypeId);
    }
}
