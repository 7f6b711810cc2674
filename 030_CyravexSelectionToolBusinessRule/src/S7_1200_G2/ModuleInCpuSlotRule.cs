/*
 * Reports an error when the module plugged into slot 1 of an S7_1200_G2 device is not in the Cpu
 * article group.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.S7_1200_G2
{
    public class ModuleInCpuSlotRule : BaseDeviceRuleS71200G2

    {
        private const int CpuSlot = 1;

        public ModuleInCpuSlotRule() : base()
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

            // Only the first module found at position 1 across the device's racks is checked, and
            // any further module at that position is ignored.
            var modulesInCpuSlot = device.GetArticlesPluggedInRacks<Module>(deviceGraph).ToList()
                .FirstOrDefault(module => module.GetSlotIncoming(deviceGraph).SlotPositionInRack.Equals(CpuSlot));

            // An empty slot 1 adds no violation here.
            if (null == modulesInCpuSlot)
            {
                return;
            }

            // Any module outside the Cpu group in slot 1, such as a signal module, adds one
            // violation for the device.
            if(false == ProductService.IsMemberOfArticleGroup(modulesInCpuSlot.Mlfb, groupName: "Cpu")) 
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
