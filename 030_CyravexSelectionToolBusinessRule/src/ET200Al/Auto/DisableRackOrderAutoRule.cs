/*
 * Clears the order flag on every rack of an ET200_AL device that has it set. OnDeviceSelected
 * records the graph, the device and the list of flagged racks as one constraint. Then unpacks it
 * by position, sets IsOrder to false on each listed rack and replaces the device subgraph in the
 * global solution graph.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.ET200Al.Auto
{
    /// <summary>
    /// Ensures that no rack of the device is marked for ordering.
    /// </summary>
    public class DisableRackOrderAutoRule: BaseDeviceAutoRule
    {
        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            if (null == deviceGraph)
                return;

            Device device = GetDevice(deviceGraph);
            if (null == device)
                return;

            // Only racks with IsOrder set are collected; if there are none, no constraint is added
            // and Then has nothing to apply for this device.
            List<Rack> racks = device.GetArticlesUnplugged<Rack>(deviceGraph).ToList().Where(rack=>rack.IsOrder).ToList();
            if (racks.Any())
                WhenResults.Add(new RuleConstraint(new object[]{deviceGraph, device, racks }, this));
        }

        public override void Then()
        {
            base.Then();

            ISolutionGraph solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();
            foreach (object[] parameters in GetWhenResultObjects<object[]>())
            {
                if (parameters.Length == 3)
                {
                    ISolutionGraph deviceGraph = parameters[0] as ISolutionGraph;
                    Device device = parameters[1] as Device;
                    // The List<Rack> stored in the constraint satisfies this IList<Rack> cast; any
                    // other payload yields null and the entry is skipped.
                    IList<Rack> racks = parameters[2] as IList<Rack>;

                    if (null != deviceGraph && null != device && null != racks)
                    {
                        foreach (Rack rack in racks)
                        {
                            rack.IsOrder = false;
                        }

                        RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, solutionGraph, FactLocator);
                    }
                }
            }

            FactLocator.Insert(new RulePassedFact<DisableRackOrderAutoRule>(), this);
        }

        public override bool When()
        {
            return base.When() && IterateDevices((d) => "ET200_AL" == d.DeviceTypeId);
        }
    }
}
