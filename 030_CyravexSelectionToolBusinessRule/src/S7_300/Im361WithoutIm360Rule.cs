/*
 * Reports an error when an S7_300 device has at least one IM361 module in its racks but no IM360,
 * then retracts the device and its graph from FactLocator.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.S7_300
{
    public class Im361WithoutIm360Rule : BaseDeviceRuleS7300
    {
        public Im361WithoutIm360Rule()
        {
            RuleType = "Error";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);
            // The plugged modules are materialized once, so both group counts run over the same
            // list.
            var plugged = device.GetArticlesPluggedInRacks<Module>(deviceGraph).ToList();
            var im361Count = plugged.Count(module => ProductService.IsMemberOfArticleGroup(module.Mlfb, "Im361"));
            var im360Count = plugged.Count(module => ProductService.IsMemberOfArticleGroup(module.Mlfb, "Im360"));

            if (im361Count > 0 && im360Count == 0)
            {
                ConstraintViolations.Add(new RuleConstraintViolation(device, this));
                FactLocator.Retract(device);
                FactLocator.Retract(deviceGraph);
            }
        }

        /// <summary>
        /// base.When() is checked first, so the S7_300 predicate only reaches IterateDevices when
        /// it holds.
        /// </summary>
        public override bool When()
        {
            return base.When() && IterateDevices(target => "S7_300" == target.DeviceTypeId);
        }
    }
}
