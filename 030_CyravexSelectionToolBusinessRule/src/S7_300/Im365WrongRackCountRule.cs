/*
 * Reports an error when an S7_300 device has an IM365 module plugged in any of its racks but does
 * not have exactly two racks, then retracts the device and its graph.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.S7_300
{
    public class Im365WrongRackCountRule : BaseDeviceRuleS7300
    {
        public Im365WrongRackCountRule()
        {
            RuleType = "Error";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);
            var racks = device.GetArticlesUnplugged<Rack>(deviceGraph).ToList();

            // Example: an IM365 with one rack or with three racks is a violation, and two racks
            // pass. Without any IM365 the rack count does not matter.
            if (device.GetArticlesPluggedInRacks<Module>(deviceGraph).Any(
                    im => ProductService.IsMemberOfArticleGroup(im.Mlfb, "Im365")) &&
                racks.Count() != 2)
            {
                ConstraintViolations.Add(new RuleConstraintViolation
                {
                    Object = device,
                    Rule = this
                });

                FactLocator.Retract(device);
                FactLocator.Retract(deviceGraph);
            }
        }

        public override bool When()
        {
            return base.When() && IterateDevices(target => "S7_300" == target.DeviceTypeId);
        }
    }
}
