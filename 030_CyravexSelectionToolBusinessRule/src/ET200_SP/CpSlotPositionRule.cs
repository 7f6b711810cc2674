/*
 * Checks that every Et200SpCp module on an ET200SP rack sits directly after a module of an allowed
 * group. OnDeviceSelected walks the racks, ValidateRack walks their slots, and ValidateSlot asks
 * IsValidModule whether each slot passes. A failing slot adds a violation on the device with the
 * module as involved object, then retracts the device and graph. A RulePassedFact is inserted
 * after all racks, even when violations were found.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using System;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP
{
    public class CpSlotPositionRule : BaseDeviceRuleEt200Sp
    {
        /// <summary>
        /// Article groups a CP may follow; the check passes when the predecessor belongs to any one
        /// of them.
        /// </summary>
        private readonly string[] AllowedPredecessorArticleGroups = new[] { "Cpu", "Et200SpCp", "DpMasterInterface" };

        public CpSlotPositionRule()
        {
            RuleType = "Error";
        }

        public override bool When()
        {
            return base.When() && IterateDevices(d => d.DeviceTypeId == "ET200_SP");
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            Device device = GetDevice(deviceGraph);
            foreach (Rack rack in deviceGraph.GetRacks(device))
            {
                ValidateRack(deviceGraph, rack, device);
            }

            FactLocator.Insert(new RulePassedFact<CpSlotPositionRule>(), this);
        }

        private void ValidateRack(ISolutionGraph deviceGraph, Rack rack, Device device)
        {
            foreach (Slot slot in deviceGraph.GetSlots(rack))
            {
                ValidateSlot(deviceGraph, slot, rack, device);
            }
        }

        private void ValidateSlot(ISolutionGraph deviceGraph, Slot slot, Rack rack, Device device)
        {
            Module module = deviceGraph.GetModule(slot);
            if (IsValidModule(deviceGraph, slot, rack, module))
            {
                return;
            }

            ConstraintViolations.Add(CreateRuleConstraintViolation(device, module));
            FactLocator.Retract(device);
            FactLocator.Retract(deviceGraph);
        }

        private bool IsValidModule(ISolutionGraph deviceGraph, Slot slot, Rack rack, Module module)
        {
            // Empty slots and modules outside the Et200SpCp group count as valid, so only CPs are
            // checked.
            if (null == module || !IsMemberOfArticleGroup(module, "Et200SpCp"))
            {
                return true;
            }

            // The predecessor is the slot one position lower in the same rack. A CP whose left
            // slot is missing or empty fails. For example, a CP at position 3 after a CPU at
            // position 2 passes, but after a digital module it fails.
            var previousSlot = deviceGraph.GetSlot(rack, slot.SlotPositionInRack - 1);
            var previousSlotModule = null != previousSlot ? deviceGraph.GetModule(previousSlot) : null;
            return null != previousSlotModule && IsAllowedPredecessor(previousSlotModule);
        }

        private bool IsAllowedPredecessor(Module previousSlotModule)
        {
            return AllowedPredecessorArticleGroups.Any(articleGroup => IsMemberOfArticleGroup(previousSlotModule, articleGroup));
        }

        private bool IsMemberOfArticleGroup(Module module, string articleGroup)
        {
            return ProductService.IsMemberOfArticleGroup(module.Mlfb, articleGroup);
        }

        private RuleConstraintViolation CreateRuleConstraintViolation(Device device, Module module)
        {
            RuleConstraintViolation violation = new RuleConstraintViolation();
            violation.Object = device;
            violation.Rule = this;
            violation.InvolvedObjects = new object[]
            {
                module
            };
            return violation;
        }
    }
}
