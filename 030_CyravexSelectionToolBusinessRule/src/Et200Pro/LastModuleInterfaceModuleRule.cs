/*
 * Warns when the first plugged module, in the slot order given by RuleHelper.GetReversedSlots, is
 * an interface module that is not also a CPU.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.Et200Pro
{
    public class LastModuleInterfaceModuleRule : BaseDeviceRuleEt200Pro
    {
        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);
            if (null == device) {
                return;
            }
            // Only the first unplugged Rack is examined; without a rack or a slot list the rule
            // stays silent.
            var rack = device.GetArticlesUnplugged<Rack>(deviceGraph).FirstOrDefault();
            if (null == rack) {
                return;
            }

            var slots = RuleHelper.GetReversedSlots(deviceGraph, rack);
            if (slots == null) {
                return;
            }

            foreach (var slot in slots) {
                var plugged = slot.PluggedModule(deviceGraph);
                if (null == plugged) {
                    continue;
                }

                // Breaks on anything outside Interfacemodule and also on modules belonging to Cpu,
                // so an article in both groups never warns. Only the first plugged module is
                // judged, and empty slots before it are skipped.
                if (!ProductService.IsMemberOfArticleGroup(plugged.Mlfb, "Interfacemodule") ||
                      ProductService.IsMemberOfArticleGroup(plugged.Mlfb, "Cpu")) {
                    break;
                }

                ConstraintViolations.Add(new RuleConstraintViolation()
                {
                    Object = device,
                    Rule = this
                });
                // Adds at most one violation per device, and no facts are retracted.
                return;
            }
        }

        public override bool When()
        {
            if (!base.When())
                return false;
            return IterateDevices(d => "ET200_PRO" == d.DeviceTypeId);
        }

        public LastModuleInterfaceModuleRule()
        {
            RuleType = "Warning";
        }
    }
}
