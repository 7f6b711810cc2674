/*
 * Adds the central slots of an S7_1200 module to every module that has no outgoing slots yet.
 * OnDeviceSelected does all of the work while When runs. Once any slot was added, it copies the
 * device subgraph into the global graph. Then only records the passed fact.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Rule;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule.Fact;

namespace Cyravex.SelectionTool.Business.Rules.S7_1200.Auto
{
    /// <summary>
    /// wenn eine SB vorhanden ist, muss ein slot hinzugefügt werden
    /// </summary>
    public class SetSignalBoardSlotToCpuAutoRule : BaseDeviceAutoRule
    {
        #region Overrides of BaseDeviceRule
        /// <summary>
        /// Gets a value indicating whether the rules condition is satisfied
        /// and therefore the consequence can be executed.
        /// </summary>
        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            // Das Device im Netzwerk ist die Steuerung!
            return IterateDevices(d => "S7_1200" == d.DeviceTypeId);
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var graph = FactLocator.ResolveGlobal<ISolutionGraph>();
            Device device = this.GetDevice(deviceGraph);
            // Only articles returned by GetArticlesAllWithOrderOnly are considered.
            IEnumerable<Module> modules = device.GetArticlesAllWithOrderOnly<Module>(deviceGraph);
            bool hasChange = false;
            foreach (Module module in modules)
            {
                // Modules that already have outgoing slots are skipped, so a repeated run adds
                // nothing. Modules without rack information for the device type get no slots
                // either.
                if(!module.GetSlotsOutgoing(deviceGraph).Any() && ProductService.HasRackInformation(module.Mlfb, device.DeviceTypeId))
                {
                    // Slot types of kind "Central" are created in ascending slot position and
                    // attached to the module in the global graph.
                    foreach (Slot newSlot in ProductService.GetSlotTypes(module.Mlfb, device.DeviceTypeId, "Central").OrderBy(st => st.SlotPositionInRack).Select(SolutionFactory.CreateSlot))
                    {
                        module.AddSlots(graph, newSlot);
                        hasChange = true;
                    }
                }
            }
            if(hasChange)
            {
                RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, graph, FactLocator);
            }
        }

        public override void Then()
        {
            base.Then();
            this.FactLocator.Insert(new RulePassedFact<SetSignalBoardSlotToCpuAutoRule>(), this);
        }

        #endregion Overrides of BaseDeviceRule
    }
}
