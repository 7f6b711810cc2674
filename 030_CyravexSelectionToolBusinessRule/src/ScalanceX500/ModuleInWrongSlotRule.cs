/*
 * Reports an error for each ScalanceX500 module in a slot that AllowToSelectSlot rejects. Two
 * sources of slots are scanned per device. One is the outgoing slots of every unplugged rack whose
 * type has slot types in the product data. The other is the outgoing slots of every ordered
 * non-network module that has slots itself. Each violation names the module and slot and retracts
 * the device through FactLocator; no list of allowed slots is included.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.ScalanceX500
{
    public class ModuleInWrongSlotRule : BaseDeviceRuleScalanceX500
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

            foreach (var unpluggedRack in device.GetArticlesUnplugged<Rack>(deviceGraph))
            {
                var rackType = unpluggedRack.RackType;
                // An empty slot-type list for this Mlfb, device type and rack type means the
                // rack's slots are not checked.
                var isRackType = ProductService.GetSlotTypes(unpluggedRack.Mlfb, device.DeviceTypeId, rackType).ToList().Any();
                if (isRackType)
                {
                    CheckModulesCorrectlyPlacedInSlot(deviceGraph, unpluggedRack, device);
                }
            }

            var modulesWithSlots = ArticlesWithSlots(deviceGraph, device);
            foreach (var moduleWithSlots in modulesWithSlots)
            {
                CheckModulesCorrectlyPlacedInSlot(deviceGraph, moduleWithSlots, device);
            }
        }

        private void CheckModulesCorrectlyPlacedInSlot(ISolutionGraph deviceGraph, Article articleWithSlots, Device device)
        {
            var outgoingSlots = articleWithSlots.GetSlotsOutgoing(deviceGraph);
            foreach (var currentSlot in outgoingSlots)
            {
                var module = deviceGraph.GetModule(currentSlot);
                // Empty slots are skipped, and so is a slot whose module is the very article being
                // scanned.
                if (null != module && module != articleWithSlots)
                {
                    CheckModuleSlotPosition(currentSlot, module, device, deviceGraph);
                }
            }
        }

        /// <summary>
        /// Only ordered, non-network modules with at least one outgoing slot are returned.
        /// </summary>
        private static IEnumerable<Module> ArticlesWithSlots(ISolutionGraph deviceGraph, Device device) =>
            device.GetArticlesNonNetworkWithOrderOnly<Module>(deviceGraph).Where(mod => mod.GetSlotsOutgoing(deviceGraph).Any());

        private void CheckModuleSlotPosition(Slot currentSlot, Module module, Device device, ISolutionGraph deviceGraph)
        {
            if(null == module)
            {
                // Guards direct calls; CheckModulesCorrectlyPlacedInSlot already skips null
                // modules.
                throw new RuleException(this, "module is null");
            }
            if(!ProductService.AllowToSelectSlot(currentSlot, module.Mlfb, false, device.DeviceTypeId, deviceGraph))
            {
                ConstraintViolations.Add(new RuleConstraintViolation
                {
                    Object = device,
                    Rule = this,
                    InvolvedObjects = new object[]
                    {
                        module,
                        currentSlot.Name
                    }
                });
                // Retraction happens per violation, and scanning of the remaining slots continues.
                FactLocator.Retract(device);
            }
        }

        public override bool When()
        {
            return base.When() &&
                   IterateDevices(d => "ScalanceX500" == d.DeviceTypeId);
        }
    }
}
