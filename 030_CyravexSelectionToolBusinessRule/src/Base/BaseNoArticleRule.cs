/*
 * Issues a "Warning" when a device has no module plugged into any of its racks. A device that
 * cannot be found produces no violation at all. When a device is found but has no such module,
 * exactly one violation is added, pointing at the device itself. Modules that are not plugged into
 * a rack do not count.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.Base
{
    public class BaseNoArticleRule : PureBaseDeviceRule
    {
        public BaseNoArticleRule()
        {
            RuleType = "Warning";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            // device exist
            var device = this.GetDevice(deviceGraph);
            if (device == null)
                return;

            // check if any articles for this device exist
            if (device.GetArticlesPluggedInRacks<Module>(deviceGraph).Any())
                return;

            // create constraint violation
            this.ConstraintViolations.Add(
                new RuleConstraintViolation
                {
                    Object = device,
                    Rule   = this
                }
            );
        }
    }
}
