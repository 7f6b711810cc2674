/*
 * Sets the SiplusCatalog property to "True" on LOGO8 devices whose TemperatureMax property is at
 * least 70, then replaces the device's sub graph. Devices below the threshold, or without a
 * parsable value, are skipped. MarkAsDone runs after all queued graphs, whether or not any device
 * was marked.
 */
using System;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.S7_LOGO8.Auto;

public class SetSimaticSiplusCatalogRule : BaseDeviceAutoRule
{
    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        WhenResults.Add(new RuleConstraint(deviceGraph, this));
    }

    public override void Then()
    {
        base.Then();
        var solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();
        if (solutionGraph == null)
        {
            throw new NullReferenceException(nameof(solutionGraph));
        }

        foreach (var graph in GetWhenResultObjects<ISolutionGraph>())
        {
            var device = GetDevice(graph);
            var @object = device.GetProperty("TemperatureMax");
            if (@object == null)
            {
                // The loop moves on with continue, so a device without a usable
                // temperature is skipped and the devices after it are still checked.
                continue;
            }

            // int.TryParse without a culture uses the current culture and integer style, so a
            // value such as "70.5" fails and the device is skipped.
            if (!int.TryParse(@object.ToString(), out var valueOfControlDeviceMaximumTemperature))
            {
                continue;
            }

            // The threshold is inclusive: 69 is skipped, while 70 and above set the property.
            if (valueOfControlDeviceMaximumTemperature < 70)
            {
                continue;
            }

            device.SetProperty("SiplusCatalog", bool.TrueString, true);
            RuleHelper.ReplaceDeviceSubGraph(graph, device, this, solutionGraph, FactLocator);
        }

        MarkAsDone<SetSimaticSiplusCatalogRule>();
    }

    public override bool When()
    {
        return base.When() && IterateDevices(d => "LOGO8" == d.DeviceTypeId);
    }
}
