/*
 * Reports an error when an S7_300 device has more than four racks, then retracts the device and
 * its graph.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.S7_300
{
    public class MaxRackCountExceededRule : BaseDeviceRuleS7300
    {
        public MaxRackCountExceededRule()
        {
            RuleType = "Error";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);
            // All unplugged racks are counted, whatever their RackType. Four racks pass and a
            // fifth triggers the violation.
            if (device.GetArticlesUnplugged<Rack>(deviceGraph).Count() <= 4)
            {
                return;
            }

            ConstraintViolations.Add(new RuleConstraintViolation
            {
                Object = device,
                Rule = this
            });
            FactLocator.Retract(device);
            FactLocator.Retract(deviceGraph);
        }

        public override bool When()
        {
            return base.When() && IterateDevices(target => "S7_300" == target.DeviceTypeId);
        }
    }
}
