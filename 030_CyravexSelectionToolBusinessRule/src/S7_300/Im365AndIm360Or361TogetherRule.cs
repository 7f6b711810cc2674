/*
 * Reports an error when an S7_300 device carries an IM365 module together with any IM360 or IM361
 * module in its racks, then retracts the device and its graph. Each article group is counted
 * separately over a single list of plugged modules.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.S7_300
{
    public class Im365AndIm360Or361TogetherRule : BaseDeviceRuleS7300
    {
        public Im365AndIm360Or361TogetherRule()
        {
            RuleType = "Error";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);
            var plugged = device.GetArticlesPluggedInRacks<Module>(deviceGraph).ToList();
            var im365Count = plugged.Count(module => ProductService.IsMemberOfArticleGroup(module.Mlfb, "Im365"));
            var im361Count = plugged.Count(module => ProductService.IsMemberOfArticleGroup(module.Mlfb, "Im361"));
            var im360Count = plugged.Count(module => ProductService.IsMemberOfArticleGroup(module.Mlfb, "Im360"));

            // Example: counts of IM365 1, IM360 0 and IM361 2 give a violation. An IM365 count of
            // 0 never does, whatever the other counts are.
            if (im365Count > 0 && (im360Count > 0 || im361Count > 0))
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
