/*
 * Warns when the module found first among the rack's plugged slots, in the order
 * RuleHelper.GetReversedSlots yields them, is an Fswitch article.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.Et200Pro
{
    public class LastModuleFswitchRule : BaseDeviceRuleEt200Pro
    {
        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);
            if (null == device) {
                return;
            }
            // Only the device's first unplugged Rack is inspected, so a device without one
            // produces no warning.
            var rack = device.GetArticlesUnplugged<Rack>(deviceGraph).FirstOrDefault();
            if (null == rack) {
                return;
            }

            var slots = RuleHelper.GetReversedSlots(deviceGraph, rack);
            if (slots == null) {
                return;
            }

            // Empty slots are skipped and the first plugged module decides the outcome. An Fswitch
            // adds one violation and returns, and anything else ends the scan without one. Unlike
            // the error rules, no facts are retracted.
            foreach (var slot in slots) {
                var plugged = slot.PluggedModule(deviceGraph);
                if (null == plugged) {
                    continue;
                }

                if (!(ProductService.IsMemberOfArticleGroup(plugged.Mlfb, "Fswitch"))) {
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

        public LastModuleFswitchRule()
        {
            RuleType = "Warning";
        }
    }
}
