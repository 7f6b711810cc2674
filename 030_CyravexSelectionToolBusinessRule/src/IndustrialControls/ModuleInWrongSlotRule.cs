/*
 * Error rule for Simocode devices that checks every occupied slot in the device's racks against
 * the slot assignments of the module plugged there. For each slot it looks up the module's allowed
 * slot IDs by MLFB and the slot type for this device type. It flags the device when no assignment
 * has the same slot ID. Only the first wrong slot is reported, because the method returns right
 * after adding the violation and retracting the device and its graph.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Graph;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.IndustrialControls
{
    public class ModuleInWrongSlotRule : BaseDeviceRule
    {
        public ModuleInWrongSlotRule()
        {
            RuleType = "Error";
        }

        
        /// <summary>
        /// Device type IDs that When() lets through to OnDeviceSelected; devices of any other type
        /// are skipped.
        /// </summary>
        private static readonly string[] SimocodeTypes = { "SimocodeProS", "SimocodeProV", "SimocodeMCP"};

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);
            if (null == device)
            {
                return;
            }

            var racks = device.GetArticlesUnplugged<Rack>(deviceGraph);
            foreach (var rack in racks)
            {
                // Empty slots are filtered out, so PluggedModule below is only called on slots
                // that hold a module.
                var slots = rack.GetSlots(deviceGraph).Where(slot => slot.HasModule(deviceGraph));
                foreach (var slot in slots)
                {
                    var module = slot.PluggedModule(deviceGraph);
                    var slotAssignment = ProductService.GetSlotAssignment(module.Mlfb);
                    var slotType = ProductService.GetSlotType(device.DeviceTypeId, slot);
                    if (!slotAssignment.Any(assignment => slotType.SlotId == assignment.SlotId))
                    {
                        var violation = new RuleConstraintViolation
                        {
                            Object = device,
                            Rule = this,
                            InvolvedObjects = new object[] { slot.Name }
                        };
                        ConstraintViolations.Add(violation);
                        FactLocator.Retract(device);
                        FactLocator.Retract(deviceGraph);
                        return;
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

            return IterateDevices(d => SimocodeTypes.Contains(d.DeviceTypeId));
        }
    }
}
