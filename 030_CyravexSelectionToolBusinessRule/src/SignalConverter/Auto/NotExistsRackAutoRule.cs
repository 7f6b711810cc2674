/*
 * Gives DalrilinRelais devices a rack with slots. OnDeviceSelected queues every matching device
 * graph. In Then, a device without racks gets a new rack with ten slots and its subgraph is
 * rewritten. For a device that has racks, ten slots are added only to racks with none, and the
 * subgraph is rewritten only when a rack changed. ExtendsRackWithSlotAutoRule waits for this rule
 * to be done.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Specific.SignalConverter;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.Collections;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.Facts;

namespace Cyravex.SelectionTool.Business.Rules.SignalConverter.Auto
{
    /// <summary>
    /// Makes sure every DalrilinRelais device has a rack and that each rack has ten slots.
    /// </summary>
    public class NotExistsRackAutoRule : BaseDeviceAutoRule
    {
        #region Constructors

        public NotExistsRackAutoRule()
        {
            RuleType = RuleTypes.Auto;
        }

        #endregion

        #region Private Methods

        private bool CreateSlots(ISolutionGraph solutionGraph, Rack rack)
        {
            // Any existing slot, even just one, makes the rack count as finished.
            var existsSlots = rack.GetSlots(solutionGraph).ToList();

            if (existsSlots.Any())
            {
                //Rack exists already with slots, we do not touch him anymore.
                return false;
            }

            var slotNames = SignalConverterHelper.CreateSlotNames(10);

            // Returns true only when the graph created at least one slot; the caller uses this to
            // decide whether to rewrite the subgraph.
            return solutionGraph.CreateSlots(rack, slotNames).Any();
        }

        #endregion

        #region Override Methods

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            WhenResults.Add(new RuleConstraint(deviceGraph, this));
        }

        public override void Then()
        {
            base.Then();

            // Done is recorded first, before the global graph is resolved or any rack work
            // happens.
            MarkAsDone<NotExistsRackAutoRule>();

            var solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();

            if (solutionGraph == null)
            {
                throw new NullReferenceException(nameof(solutionGraph));
            }

            var solutionGraphs = GetWhenResultObjects<ISolutionGraph>();

            foreach (var singleDeviceGraph in solutionGraphs)
            {
                var device = GetDevice(singleDeviceGraph);
                var racks = singleDeviceGraph.GetRacks(device).ToList();

                if (!racks.Any())
                {
                    var rack = SignalConverterHelper.CreateRack(solutionGraph, device);

                    // The result is ignored here because a newly created rack always needs its
                    // subgraph rewritten.
                    CreateSlots(solutionGraph, rack);

                    RuleHelper.ReplaceDeviceSubGraph(singleDeviceGraph, device, this, solutionGraph, FactLocator);
                }
                else
                {
                    // Every rack is visited; the flag only records whether at least one of them
                    // gained slots.
                    var anyChanges = false;

                    foreach (var rack in racks)
                    {
                        if (CreateSlots(solutionGraph, rack))
                        {
                            anyChanges = true;
                        }
                    }

                    if (anyChanges)
                    {
                        RuleHelper.ReplaceDeviceSubGraph(singleDeviceGraph, device, this, solutionGraph, FactLocator);
                    }
                }
            }
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return IterateDevices(d => d.DeviceTypeId == DeviceTypes.DalrilinRelais);
        }

        #endregion
    }
}
