/*
 * Creates slots for ScalanceX500 modules that have none yet. For each matched device,
 * OnDeviceSelected takes the modules from GetArticlesAllWithOrderOnly. It keeps those with no
 * outgoing slots and with rack information for the device type. Each kept module gets one new slot
 * per "Central" slot type of its Mlfb, added in SlotPositionInRack order. If any slot was added,
 * the device subgraph is replaced; Then inserts a RulePassedFact for this rule.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.ScalanceX500.Auto
{
    public class SetSlotsToModulesAutoRule : BaseDeviceAutoRule
    {
        public override bool When()
        {
            return base.When() &&
                   IterateDevices(d => "ScalanceX500" == d.DeviceTypeId);
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var globalGraph = FactLocator.ResolveGlobal<ISolutionGraph>();
            var device = GetDevice(deviceGraph);
            var modules = device.GetArticlesAllWithOrderOnly<Module>(deviceGraph);
            // Set by the first added slot. A device whose modules all have slots already, or lack
            // rack data, keeps its subgraph untouched.
            var slotWasFilled = false;
            foreach (var module in from module in modules
                                   where !module.GetSlotsOutgoing(deviceGraph).Any()
                                   where ProductService.HasRackInformation(module.Mlfb, device.DeviceTypeId)
                                   select module)
            {
                foreach (var slot in ProductService.GetSlotTypes(module.Mlfb, device.DeviceTypeId, "Central")
                                                   .OrderBy(st => st.SlotPositionInRack)
                                                   .Select(SolutionFactory.CreateSlot))
                {
                    module.AddSlots(globalGraph, slot);
                    slotWasFilled = true;
                }
            }

            if (slotWasFilled)
            {
                RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, globalGraph, FactLocator);
            }
        }

        public override void Then()
        {
            base.Then();
            FactLocator.Insert(new RulePassedFact<SetSlotsToModulesAutoRule>(), this);
        }
    }
}
