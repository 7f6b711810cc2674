/*
 * Puts a power bus jumper accessory, with a fixed article number, on each plugged module of the
 * "DistanceModule" article group of an ET200_S device. OnDeviceSelected stores the device graph
 * and the device, and Then reads them back. Modules that already carry that accessory in the
 * device graph are skipped. New accessories go into the global draft graph, and the device
 * subgraph is rebuilt only if one was added. The passed fact is inserted on every run.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;
using System.Linq;
using Cyravex.Rule;
using Cyravex.Business.SelectionTool.Helper;

namespace Cyravex.SelectionTool.Business.Rules.ET200S.Auto;

public class AddPowerBusJumperToSpacerModuleAutoRule : BaseDeviceAutoRule
{
    public AddPowerBusJumperToSpacerModuleAutoRule()
    {
        RuleType = RuleTypes.Auto;
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        var device = GetDevice(deviceGraph);
        WhenResults.Add(new RuleConstraint(deviceGraph, this));
        WhenResults.Add(new RuleConstraint(device, this));
    }

    public override void Then()
    {
        base.Then();

        var draft = FactLocator.ResolveGlobal<ISolutionGraph>();

        var device = GetWhenResultObjects<Device>().First();
        var deviceGraph = GetWhenResultObjects<ISolutionGraph>().First();
        var devicesHaveChanged = false;

        // ToList fixes the module set before accessories are added to the graph.
        var modules = SolutionProductHelper.GetPluggedModulesInRacksByArticleGroup(device, "DistanceModule", deviceGraph, ProductService).ToList();

        if (modules.Any())
        {
            foreach (var module in modules)
            {
                // The check uses the device graph, so a module that already has the jumper keeps
                // just one.
                if (module.GetAccessories(deviceGraph).Any(accessory => accessory.Mlfb == "3RK1903-0AE00"))
                    continue;

                var bridge = SolutionFactory.CreateAccessory("3RK1903-0AE00");
                // Tags the jumper as created by an auto rule.
                bridge.AddProperty("CreatedByAutoRule", bool.TrueString);
                module.Add(bridge, draft);
                devicesHaveChanged = true;
            }
        }

        // Without a change the device subgraph is left as it is.
        if (devicesHaveChanged)
            RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, draft, FactLocator);

        // Inserted even when nothing was added, so rules waiting on this fact can continue.
        FactLocator.Insert(new RulePassedFact<AddPowerBusJumperToSpacerModuleAutoRule>(), this);
    }
    public override bool When()
    {
        if (!base.When()) return false;

        return IterateDevices(d => "ET200_S" == d.DeviceTypeId);
    }
}
