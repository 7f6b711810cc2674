/*
 * Auto rule that makes sure every selected ET200_SP device has at least one rack and that each
 * rack has slots. OnDeviceSelected queues every device graph unconditionally. Then works on the
 * global solution graph: a device without racks gets a rack created by Et200SpHelper plus its
 * slots, while existing racks without slots are filled. The device subgraph is rebuilt only when
 * something was added. RackExistsFact and a RulePassedFact are inserted at the end.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Specific.IoSystems.Sp;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.Facts;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP.Auto
{
    public class NotExistsRackAutoRule : BaseDeviceAutoRule
    {
        public NotExistsRackAutoRule()
        {
            RuleType = "Auto";
        }

        /// <summary>
        /// Slots are created only for a rack that has none; the result reports whether any were
        /// added, which drives the rebuild decision below.
        /// </summary>
        private bool CreateSlots(ISolutionGraph solutionGraph, Rack rack)
        {
            var slots = rack.GetSlots(solutionGraph, false)
                .ToList();
            if (slots.Any())
            {
                return false;
            }

            var newSlots = solutionGraph.CreateSlots(rack, Et200SpHelper.CreateSlotNames(0, 65));
            return newSlots.Any();
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {

            WhenResults.Add(new RuleConstraint(deviceGraph, this));
        }

        public override void Then()
        {
            base.Then();

            var solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();

            // The global graph is required, because every rack and slot is created in it.
            if (solutionGraph == null)
            {
                throw new System.NullReferenceException("solutionGraph");
            }
            
            foreach (var deviceGraph in GetWhenResultObjects<ISolutionGraph>())
            {
                var device = GetDevice(deviceGraph);

                var existingRacks = deviceGraph.GetRacks(device).ToList();
                if (!existingRacks.Any())
                {
                    var newRack = Et200SpHelper.CreateRack(solutionGraph, device);
                    CreateSlots(solutionGraph, newRack);
                    RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, solutionGraph, FactLocator);
                }
                else
                {
                    // Tracks whether any existing rack received slots, so a device whose racks
                    // already had slots triggers no subgraph rebuild.
                    bool changed = false;
                    foreach (var rack in existingRacks)
                    {
                        if (CreateSlots(solutionGraph, rack))
                        {
                            changed = true;
                        }
                    }
                    if (changed)
                    {
                        RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, solutionGraph, FactLocator);
                    }
                }
            }
            // Both facts are inserted even when nothing was created.
            FactLocator.Insert(new RackExistsFact(), this);
            FactLocator.Insert(new RulePassedFact<NotExistsRackAutoRule>(), this);
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }
             return IterateDevices(d => "ET200_SP" == d.DeviceTypeId);
        }
    }
}
