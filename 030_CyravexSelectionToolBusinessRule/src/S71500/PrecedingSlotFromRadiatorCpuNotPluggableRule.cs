/*
 * Reports an error when the slot just before one specific CPU article is occupied. For each
 * selected S1500 device it finds the plugged CPUs, picks the one with the compared order number,
 * looks up the slot it sits in, and checks the slot one position lower in the first unplugged
 * rack. A module plugged there adds a violation naming that article and retracts both the device
 * and its graph from FactLocator.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Helper;
using System.Linq;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.S71500
{
    public class PrecedingSlotFromRadiatorCpuNotPluggableRule : BaseDeviceRuleS71500
    {
        public PrecedingSlotFromRadiatorCpuNotPluggableRule()
        {
            RuleType = RuleTypes.Error;
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);
            if (null == device) return;

            var modulesInRacks = SolutionProductHelper.GetPluggedModulesInRacksByArticleGroup(device, "Cpu", deviceGraph, ProductService).ToList();
            // Each missing step (no CPU, no matching article, no rack, no incoming slot, no
            // preceding slot) ends the check without a violation.
            if (!modulesInRacks.Any()) return;
            var cpuRadiator = modulesInRacks.FirstOrDefault(cpu => cpu.Mlfb == "6AG1516-3AN00-7AB0"); // prüft nur auf Radiatorverbaute CPUs
            if (cpuRadiator == null) return;

            var racksUnplugged = device.GetArticlesUnplugged<Rack>(deviceGraph).ToList();
            if (!racksUnplugged.Any()) return;

            var firstRack = racksUnplugged.FirstOrDefault();
            var cpuSlotIncoming = cpuRadiator.GetSlotIncoming(deviceGraph);
            if (cpuSlotIncoming == null) return;
            // Takes the CPU's slot position minus one but reads it from the first rack, so a CPU
            // at position 3 is checked against position 2 of that rack.
            var precedingSlot = firstRack.GetSlot(cpuSlotIncoming.SlotPositionInRack - 1, deviceGraph); // Vorherzgehender Slot
            if (precedingSlot == null) return;
            // Wenn der Slot vor der CPU nicht frei ist, dann ist das ein Fehler
            if (precedingSlot.PluggedModule(deviceGraph) != null)
            {
                ConstraintViolations.Add(new RuleConstraintViolation
                {
                    Object = device,
                    Rule = this,
                    InvolvedObjects = new object[] { cpuRadiator.Mlfb }
                });
                FactLocator.Retract(device);
                FactLocator.Retract(deviceGraph);
                return;
            }
        }

        public override bool When()
        {
            if (!base.When()) return false;

            return IterateDevices(d => d.DeviceTypeId == DeviceTypes.Controller.S1500);
        }
    }
}
