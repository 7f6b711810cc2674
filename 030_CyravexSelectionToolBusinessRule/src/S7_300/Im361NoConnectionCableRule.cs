/*
 * Raises a warning for an S7_300 device when any IM361 module plugged in its racks has no
 * accessory from the ConnectionCableIm360Im361 group. Unlike the error rules beside it, it records
 * the violation but does not retract the device or its graph.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.S7_300
{
    public class Im361NoConnectionCableRule : BaseDeviceRuleS7300
    {
        public Im361NoConnectionCableRule()
        {
            RuleType = "Warning";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);
            var availableIm361 = device
                .GetArticlesPluggedInRacks<Module>(deviceGraph)
                .ToList()
                .Where(module => ProductService.IsMemberOfArticleGroup(module.Mlfb, "Im361"));
            // All is true on an empty sequence, so a device with no IM361 raises nothing. If one
            // IM361 out of two lacks a cable, that is enough for the warning.
            var hasNoConnectionCable = !availableIm361
                .Select(im361 => im361.GetAccessories(deviceGraph).Any(acc =>
                    ProductService.IsMemberOfArticleGroup(acc.Mlfb, "ConnectionCableIm360Im361")))
                .All(cableAny => cableAny);

            if (hasNoConnectionCable)
            {
                ConstraintViolations.Add(new RuleConstraintViolation
                {
                    Object = device,
                    Rule = this
                });
            }
        }

        public override bool When()
        {
            return base.When() && IterateDevices(target => "S7_300" == target.DeviceTypeId);
        }
    }
}
