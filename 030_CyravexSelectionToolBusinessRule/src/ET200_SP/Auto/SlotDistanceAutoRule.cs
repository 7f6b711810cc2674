/*
 * For ET200_SP devices, forces the "SlotDistance" property of every extension rack to 50.0.
 * OnDeviceSelected collects racks whose value is missing, unparseable as a double, or different
 * from 50. It packs the device graph, the device and that list into a three-element array. Then
 * sets each listed rack to the default and rebuilds the device subgraph.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Graph;

using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP.Auto;

public class SlotDistanceAutoRule : BaseDeviceAutoRule
{
    public const double DefaultSlotDistance = 50.0;

    #region event handling

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        if (null == deviceGraph)
        {
            return;
        }

        Device? device = GetDevice(deviceGraph);
        if (null == device)
        {
            return;
        }

        List<Rack> racksWithInvalidDistance = new List<Rack>();

        // Only racks of type "Extension" are checked; other racks keep whatever distance they
        // have.
        foreach (Rack? rack in device.GetArticlesUnplugged<Rack>(deviceGraph).ToList().Where(item => item.RackType == "Extension"))
        {
            object? slotDistance = rack.GetProperty("SlotDistance");

            if (null == slotDistance)
            {
                racksWithInvalidDistance.Add(rack);
            }
            else
            {
                // Parses the value's string form with the current culture. A value that does not
                // parse counts as invalid and is overwritten.
                if (double.TryParse(slotDistance.ToString(), out double distance))
                {
                    // A tolerance of double.Epsilon amounts to exact equality, so 50.0 passes
                    // while 50.0001 is reset.
                    if (Math.Abs(distance - DefaultSlotDistance) > double.Epsilon)
                    {
                        racksWithInvalidDistance.Add(rack);
                    }
                }
                else
                    racksWithInvalidDistance.Add(rack);
            }
        }

        // A device whose extension racks are all correct adds no result, so Then does nothing for
        // it.
        if (racksWithInvalidDistance.Any())
        {
            WhenResults.Add(new RuleConstraint(
                new object[] { deviceGraph, device, racksWithInvalidDistance },
                this));
        }
    }

    public override void Then()
    {
        base.Then();

        ISolutionGraph? solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();

        foreach (object[] result in GetWhenResultObjects<object[]>())
        {
            if (3 == result.Length)
            {
                ISolutionGraph? deviceGraph = result[0] as ISolutionGraph;
                Device? device = result[1] as Device;

                IList<Rack>? racksWithInvalidDistance = result[2] as IList<Rack>;

                if (null != deviceGraph &&
                    null != device &&
                    null != racksWithInvalidDistance)
                {
                    bool somethingHasBeenChanged = false;

                    foreach (Rack? rack in racksWithInvalidDistance)
                    {
                        if (null != rack)
                        {
                            // Stores the default as a double, so on a later run the value parses
                            // and matches without change.
                            rack.SetProperty("SlotDistance", DefaultSlotDistance);

                            somethingHasBeenChanged = true;
                        }
                    }

                    if (true == somethingHasBeenChanged)
                    {
                        RuleHelper.ReplaceDeviceSubGraph(deviceGraph,
                            device, this, solutionGraph, FactLocator);
                    }
                }
            }
        }

        // The fact is inserted even when no rack was changed.
        FactLocator.Insert(new RulePassedFact<SlotDistanceAutoRule>(), this);
    }

    public override bool When()
    {
        if (false == base.When())
        {
            return false;
        }

        // Da wir jetzt jede Regel nur auf bestimmte Produktbereiche anwenden lassen wollen, prüfen wir im when zunächst, ob ein passender Device-Product-Bereich vorhanden ist

        return IterateDevices(d => "ET200_SP" == d.DeviceTypeId);
    }
    #endregion
}
