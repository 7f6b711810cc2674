/*
 * Reports an error when the module plugged into slot 0 of an S7_1200_G2 device is not in the
 * Powermodule article group.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.S7_1200_G2
{
    public class ModuleInPmSlotRule : BaseDeviceRuleS71200G2
        
    {
        /// <summary>
        /// Position 0 is the only slot this rule inspects.
        /// </summary>
        private const int PmSlot = 0;

        public ModuleInPmSlotRule() : base()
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

            // FirstOrDefault picks only the first module at position 0 across all racks, and any
            // further module at that position is ignored.
            var modulesInPmSlot = device.GetArticlesPluggedInRacks<Module>(deviceGraph).ToList()
                .FirstOrDefault(module => module.GetSlotIncoming(deviceGraph).SlotPositionInRack.Equals(PmSlot));
           
            // No module in slot 0 means nothing to check, so no violation is added.
            if(null == modulesInPmSlot)
            {
                return;
            }

            if(false == ProductService.IsMemberOfArticleGroup(modulesInPmSlot.Mlfb, groupName: "Powermodule")) 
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
