/*
 * Sets the SlotDistance of every rack of an ET200_AL device to 50. OnDeviceSelected collects, for
 * each device, the racks whose value is missing, not a number or different from 50. When it finds
 * any, it queues one [device graph, device, rack list] result. Then writes the default into each
 * listed rack, replaces the device subgraph in the global solution graph when a rack was written,
 * and inserts a pass fact in every case.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Rule;
using Cyravex.Rule.Fact;

namespace Cyravex.SelectionTool.Business.Rules.ET200Al.Auto
{
    public class SlotDistanceAutoRule
        : BaseDeviceAutoRule
    {
        public const double DefaultSlotDistance = 50.0D;

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            if (null == deviceGraph)
            {
                return;
            }

            var device = GetDevice(deviceGraph);

            if (null == device)
            {
                return;
            }

            var racks = new List<Rack>();

            foreach (var rack in device.GetArticlesUnplugged<Rack>(deviceGraph).ToList())
            {
                var propertyValue = rack.GetProperty("SlotDistance");

                if (null == propertyValue)
                {
                    racks.Add(rack);
                    continue;
                }

                // The value is turned into text and parsed back with the current culture; a value
                // that does not parse, such as an arbitrary word, is reset.
                if (!double.TryParse(propertyValue.ToString(), out var slotDistanceValue))
                {
                    racks.Add(rack);
                    continue;
                }

                // Double.Epsilon is the smallest positive double, so this is in effect an exact
                // comparison: 50 is left alone, while 49.999 or 50.5 is reset.
                if (Math.Abs((slotDistanceValue - DefaultSlotDistance)) > Double.Epsilon)
                {
                    racks.Add(rack);
                }
            }

            if (racks.Any())
            {
                WhenResults.Add(new RuleConstraint(new object[] { deviceGraph, device, racks }, this));
            }
        }

        public override void Then()
        {
            base.Then();

            var solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();
            var whenResults = GetWhenResultObjects<object[]>();

            foreach (var whenResult in whenResults)
            {
                if (whenResult.Length == 3)
                {
                    var deviceGraph = whenResult[0] as ISolutionGraph;
                    var device = whenResult[1] as Device;
                    // The racks were queued as a List<Rack>, so this cast succeeds; a result of
                    // another shape becomes null and is skipped by the check below.
                    var racks = whenResult[2] as IList<Rack>;


                    if (null != deviceGraph && null != device && null != racks)
                    {
                        var graphChanged = false;

                        foreach (var rack in racks)
                        {
                            if (null == rack)
                            {
                                continue;
                            }

                            rack.SetProperty("SlotDistance", DefaultSlotDistance, true);
                            graphChanged = true;
                        }

                        // Any non-null rack in the list sets graphChanged, so the subgraph is
                        // replaced once per device, not once per rack.
                        if (graphChanged)
                        {
                            RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, solutionGraph, FactLocator);
                        }
                    }
                }
            }

            FactLocator.Insert(new RulePassedFact<SlotDistanceAutoRule>(), this);
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return IterateDevices(d => "ET200_AL" == d.DeviceTypeId);
        }
    }
}
