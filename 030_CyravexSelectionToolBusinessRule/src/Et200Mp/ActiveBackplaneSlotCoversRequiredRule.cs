/*
 * Raises an acknowledgeable info for an ET200_MP device under three conditions. ActiveBackplaneBus
 * must not be falsy. The first rack must hold an Interfacemodule. At least one module plugged in
 * that rack must carry the article number that ActiveBackplaneNoGapBetweenModulesRule uses for
 * slot covers.
 */
using System.Linq;
using Cyravex.Business.Rules;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.Et200Mp
{
    public class ActiveBackplaneSlotCoversRequiredRule : BaseDeviceRuleEt200Mp, IAcknowledgeableRule
    {
        public ActiveBackplaneSlotCoversRequiredRule()
        {
            RuleType = "Info";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            base.OnDeviceSelected(deviceGraph);

            var device = GetDevice(deviceGraph);

            if ((device == null) || device.GetProperty("ActiveBackplaneBus").IsFalsy())
            {
                return;
            }

            // Only the first rack returned for the device is examined; any later racks are
            // ignored.
            var rack = deviceGraph.GetRacks(device)
                .FirstOrDefault();

            if (rack == null || rack.GetPluggedModules(deviceGraph).Any(m => ProductService.IsMemberOfArticleGroup(m.Mlfb, "Interfacemodule")) == false)
            {
                return;
            }

            // Returns when no plugged module carries that article number, so the info appears only
            // if at least one does.
            if (rack.GetPluggedModules(deviceGraph).All(m => m.Mlfb != "6ES7590-0CA00-0AA0")) return;

            ConstraintViolations.Add(new RuleConstraintViolation { Object = device, Rule = this });
        }

        public override bool When()
        {
            return base.When()
                   && IterateDevices(d => d.DeviceTypeId == "ET200_MP");
        }
    }
}
