/*
 * Reports an error for an S7_300 device when one of its racks holds more than one TimModule and
 * some module in that same rack lists TimModule among the article groups it cannot be plugged
 * with. Racks are checked one at a time. The first offending rack adds one violation naming the
 * listing module and ends the check, with no retraction.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.S7_300
{
    public class InvalidTimModuleCombinationRule : BaseDeviceRuleS7300
    {
        public InvalidTimModuleCombinationRule()
        {
            RuleType = "Error";
        }

        /// <summary>
        /// Returns true when any value of the CanNotBePluggedWithArticleGroup property, read as a
        /// string, equals TimModule exactly. An empty list of values gives false.
        /// </summary>
        private bool CanNotBeCombined(Module module)
        {
            var articlesPropertiesThatCouldNotBeCombined =
                ProductService.GetArticlePropertyValues(module.Mlfb, "CanNotBePluggedWithArticleGroup");
            return articlesPropertiesThatCouldNotBeCombined.Any(articleGroup =>
                articleGroup.AsString(null, false) == "TimModule"
            );
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);
            var innerRacksOfDevice = device.GetArticlesUnplugged<Rack>(deviceGraph);

            foreach (var innerRack in innerRacksOfDevice)
            {
                var pluggedModules = innerRack.GetPluggedModules(deviceGraph).ToList();
                var timModules = pluggedModules
                    .Count(module => ProductService.IsMemberOfArticleGroup(module.Mlfb, "TimModule")
                    );
                var timModuleToCheck = pluggedModules
                    .FirstOrDefault(CanNotBeCombined);

                // The listing module need not be a TimModule itself, and a rack with a single
                // TimModule never triggers the rule.
                if (timModules > 1 && null != timModuleToCheck)
                {
                    ConstraintViolations.Add(new RuleConstraintViolation
                    {
                        Object = device,
                        Rule = this,
                        InvolvedObjects = new object[] { timModuleToCheck }
                    });
                    return;
                }
            }
        }

        public override bool When()
        {
            return base.When() && IterateDevices(target => "S7_300" == target.DeviceTypeId);
        }
    }
}
