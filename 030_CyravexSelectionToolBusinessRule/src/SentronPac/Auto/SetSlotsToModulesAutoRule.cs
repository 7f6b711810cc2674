/*
 * Gives slots to SentronPac modules that have none. Each module from GetArticlesAllWithOrderOnly
 * qualifies if it has no outgoing slots and HasRackInformation holds for its Mlfb and device type.
 * A qualifying module gets one slot per Central rack slot type, in SlotPositionInRack order. The
 * device sub-graph is replaced only if a slot was added, and Then records this rule's passed fact.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.SelectionTool.Business.Rules.Base;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.SentronPac.Auto
{
    public class SetSlotsToModulesAutoRule : BaseDeviceAutoRule
    {
        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return IterateDevices(d => "SentronPac" == d.DeviceTypeId);
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var project = FactLocator.ResolveGlobal<ISolutionGraph>();

            var device = GetDevice(deviceGraph);
            var unpluggedModules = device.GetArticlesAllWithOrderOnly<Module>(deviceGraph);
            bool anyAdded = false;

            foreach (var module in unpluggedModules)
            {
                // Unlike the ScalanceXR300 version, modules without rack information are left
                // without slots, and the rack type for the slot lookup is fixed to Central.
                if (!module.GetSlotsOutgoing(deviceGraph).Any()
                    && ProductService.HasRackInformation(module.Mlfb, device.DeviceTypeId))
                {
                    foreach (var slot in
                        ProductService.GetSlotTypes(module.Mlfb, device.DeviceTypeId, "Central")
                            .OrderBy(st => st.SlotPositionInRack)
                            .Select(SolutionFactory.CreateSlot))
                    {
                        module.AddSlots(project, slot);
                        anyAdded = true;
                    }
                }
            }

            // A device whose modules all had slots, or had no rack information, stays untouched.
            if (anyAdded)
            {
                RuleHelper.ReplaceDeviceSubGraph(
                    deviceGraph, device, this, project, FactLocator);
            }
        }

        public override void Then()
        {
            base.Then();
            FactLocator.Insert(new Rule.Fact.RulePassedFact<SetSlotsToModulesAutoRule>(), this);
        }
    }
}
