/*
 * Reports an error for an S7_1200_G2 device when any signal module sits at a lower slot position
 * than any communication module. Both module sets come from the same list of modules plugged in
 * the device's racks and are mapped to their incoming slots before the positions are compared.
 */
using System.Linq;

using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.S7_1200_G2
{
    public class DigitalAnalogModuleWrongPlacementRule : BaseDeviceRuleS71200G2

    {
        public DigitalAnalogModuleWrongPlacementRule() : base()
        {
            this.RuleType = RuleTypes.Error;
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);

            if (null == device) 
            {
                return;
            }

            var modules = device.GetArticlesPluggedInRacks<Module>(deviceGraph).ToList();

            var pluggedDigitalOrAnalogModuleSlots = modules
                .Where(IsSignalModule)
                .Select(s => s.GetSlotIncoming(deviceGraph))
                .ToList();

            var pluggedCommunicationModuleSlots = modules
                .Where(module => ProductService.IsMemberOfArticleGroup(module.Mlfb, groupName: "CommunicationModule"))
                .Select(s => s.GetSlotIncoming(deviceGraph))
                .ToList();

            // Example: a signal module in slot 2 and a communication module in slot 3 give 2 < 3
            // and a violation. A communication module in slot 2 and a signal module in slot 3
            // pass.
            if (pluggedCommunicationModuleSlots.Any(cmSlot => pluggedDigitalOrAnalogModuleSlots.Any(smSlot => smSlot.SlotPositionInRack < cmSlot.SlotPositionInRack))) 
            { 
                ConstraintViolations.Add(new RuleConstraintViolation(device, this));
            }
        }

        public override bool When()
        {
            if (false == base.When())
            {
                return false;
            }

            return IterateDevices(d => "S7_1200_G2" == d.DeviceTypeId);
        }
    }
}
