/*
 * Flags modules that sit in slots the product service does not allow. For each selected
 * ScalanceXR300 device, OnDeviceSelected walks the slots of each unplugged rack that has slot
 * types for its rack type. It also walks the slots of each module that has outgoing slots of its
 * own. Every occupied slot is checked with AllowToSelectSlot. A refusal adds an error violation
 * naming the module and the slot name, then retracts the device.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.Rule.Fact;

namespace Cyravex.SelectionTool.Business.Rules.ScalanceXR300
{
    public class ModuleInWrongSlotRule : BaseDeviceRuleScalanceXR300
    {
        public ModuleInWrongSlotRule()
        {
            RuleType = "Error";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);
            if (null == device)
            {
                return;
            }

            foreach (var rack in device.GetArticlesUnplugged<Rack>(deviceGraph))
            {
                var rackType = rack.RackType;

                // A rack with no slot types for its Mlfb, device type and rack type is skipped.
                var slotTypes = ProductService.GetSlotTypes(rack.Mlfb, device.DeviceTypeId, rackType).ToList();
                if (!slotTypes.Any())
                {
                    continue;
                }

                CheckModulesCorrectlyPlacedInSlot(deviceGraph, rack, device);
            }

            foreach (var articleWithSlots in ArticlesWithSlots(deviceGraph, device))
            {
                CheckModulesCorrectlyPlacedInSlot(deviceGraph, articleWithSlots, device);
            }
        }

        private void CheckModulesCorrectlyPlacedInSlot(ISolutionGraph deviceGraph, Article articleWithSlots,
            Device device)
        {
            foreach (var slot in articleWithSlots.GetSlotsOutgoing(deviceGraph))
            {
                var module = deviceGraph.GetModule(slot);
                // Empty slots are skipped, as are slots holding the same article that owns them.
                if (null == module || module == articleWithSlots)
                {
                    continue;
                }

                CheckModuleSlotPosition(slot, module, device, deviceGraph);
            }
        }

        /// <summary>
        /// Returns modules that carry slots, so modules plugged into other modules are checked too.
        /// </summary>
        private static IEnumerable<Module> ArticlesWithSlots(ISolutionGraph deviceGraph, Device device)
        {
            return device.GetArticlesNonNetworkWithOrderOnly<Module>(deviceGraph)
                .Where(mod => mod.GetSlotsOutgoing(deviceGraph).Any());
        }

        private void CheckModuleSlotPosition(Slot currentSlot, Module module, Device device, ISolutionGraph deviceGraph)
        {
            if (null == module)
            {
                throw new RuleException(this, "module is null");
            }

            if (!ProductService.AllowToSelectSlot(currentSlot, module.Mlfb, false, device.DeviceTypeId, deviceGraph))
            {
                ConstraintViolations.Add(new RuleConstraintViolation
                {
                    Object = device,
                    Rule = this,
                    InvolvedObjects = new object[] {module, currentSlot.Name}
                });
                // Each disallowed slot adds its own violation. A device with two misplaced modules
                // therefore gets two violations, and Retract runs for each one.
                FactLocator.Retract(device);
            }
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return IterateDevices(d => "ScalanceXR300" == d.DeviceTypeId);
        }
    }
}
