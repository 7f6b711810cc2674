/*
 * Makes sure every ET200_ECOPN device has at least one rack and that each rack has slots. When
 * selects devices of that type, and OnDeviceSelected records each device graph as a result. Then
 * walks those graphs, creating a rack or missing slots, and rewrites the device subgraph only when
 * something was added. It ends by inserting a RackExistsFact and marking itself done, whether or
 * not any device needed a change.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.Facts;
using Cyravex.Business.SelectionTool.Specific.IoSystems.eco;

namespace Cyravex.SelectionTool.Business.Rules.ET200_ECOPN.Auto
{
    public class NotExistsRackAutoRule : BaseDeviceAutoRule
    {
        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return IterateDevices(d => "ET200_ECOPN" == d.DeviceTypeId);
        }

        public override void Then()
        {
            base.Then();

            foreach (var deviceGraph in GetWhenResultObjects<ISolutionGraph>())
            {
                var device = GetDevice(deviceGraph);
                var racks = deviceGraph.GetRacks(device).ToList();

                if (!racks.Any())
                {
                    // A new rack already carries its slots from CreateNewRack, so in this branch
                    // the device subgraph is always replaced.
                    racks.Add(CreateNewRack(SolutionGraph, device));
                    RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, SolutionGraph, FactLocator);
                }
                else
                {
                    // Only racks without any slot get new ones. The subgraph is replaced once,
                    // after all racks are handled, if at least one rack changed.
                    var slotChanged = false;
                    foreach (var rack in racks)
                    {
                        if (CreateSlots(SolutionGraph, rack))
                        {
                            slotChanged = true;
                        }
                    }

                    if (slotChanged)
                    {
                        RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, SolutionGraph,
                            FactLocator);
                    }
                }
            }

            FactLocator.Insert(new RackExistsFact(), this);

            MarkAsDone<NotExistsRackAutoRule>();
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            WhenResults.Add(
                new RuleConstraintViolation()
                {
                    Object = deviceGraph,
                    Rule = this,
                });
        }

        private Rack CreateNewRack(ISolutionGraph solutionGraph, Device device)
        {
            var rack = solutionGraph.CreateRack(device, "6ES7194-6GA00-0AA0");
            rack.ProposedOrderQuantity = 0;
            CreateSlots(solutionGraph, rack);
            return rack;
        }

        /// <summary>
        /// Returns false when the rack already has slots. Otherwise it returns true only if
        /// creating slots produced at least one slot.
        /// </summary>
        private bool CreateSlots(ISolutionGraph solutionGraph, Rack rack)
        {
            if (rack.GetSlots(solutionGraph).ToList().Any())
            {
                return false;
            }

            return solutionGraph
                .CreateSlots(rack, Helper.CreateSlotNames(1))
                .Any();
        }
    }
}
