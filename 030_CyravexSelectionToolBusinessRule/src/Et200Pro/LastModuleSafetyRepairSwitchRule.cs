/*
 * Warns when the first plugged module, in the order RuleHelper.GetReversedSlots returns the rack's
 * slots, belongs to the RepairSwitchSaftyLocal article group.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.Et200Pro
{
    public class LastModuleSafetyRepairSwitchRule : BaseDeviceRuleEt200Pro
    {
        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);
            if (null == device) {
                return;
            }
            // Only the device's first unplugged Rack is checked; with no rack or a null slot
            // sequence nothing is reported.
            var rack = device.GetArticlesUnplugged<Rack>(deviceGraph).FirstOrDefault();
            if (null == rack) {
                return;
            }

            var slots = RuleHelper.GetReversedSlots(deviceGraph, rack);
            if (slots == null) {
                return;
            }

            // Empty slots are passed over, and the first plugged module either triggers a single
            // violation and returns or breaks the loop. The warning leaves the device and graph
            // facts in place.
            foreach (var slot in slots) {
                var plugged = slot.PluggedModule(deviceGraph);
                if (null == plugged) {
                    continue;
                }

                if (!ProductService.IsMemberOfArticleGroup(plugged.Mlfb, "RepairSwitchSaftyLocal")) {
                    break;
                }

                ConstraintViolations.Add(new RuleConstraintViolation()
                {
                    Object = device,
                    Rule = this
                });
                return;
            }
        }

        public override bool When()
        {
            if (!base.When())
                return false;
            return IterateDevices(d => "ET200_PRO" == d.DeviceTypeId);
        }

        public LastModuleSafetyRepairSwitchRule()
        {
            RuleType = "Warning";
        }
    }
}
