/*
 * Reports an error when an S7_300 device has more than one rack whose RackType is Central, then
 * retracts the device and its graph.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.S7_300
{
    public class MaxOneCentralRackRule : BaseDeviceRuleS7300
    {
        public MaxOneCentralRackRule()
        {
            RuleType = "Error";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);
            var countOfCentralRacks = device.GetArticlesUnplugged<Rack>(deviceGraph)
                .Count(ra => ra.RackType == "Central");

            // Zero or one central rack passes. Two or more give a single violation, however many
            // other racks there are.
            if (countOfCentralRacks <= 1)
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
