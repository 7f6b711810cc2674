/*
 * Warning rule for AsInterface devices. A device gets a RuleConstraintViolation when
 * GetArticlesPluggedInRacks<Module> finds no module in any of its racks. Modules lying outside
 * racks don't count, so such a device is still flagged.
 */
namespace Cyravex.SelectionTool.Business.Rules.AsInterface
{
    using Cyravex.Business.SelectionTool.Model;
    using Cyravex.Business.SelectionTool.Model.Extensions;
    using Cyravex.Rule;
    using Cyravex.SelectionTool.Business.Rules.Base;
    using System;
    using System.Linq;

    public class NoArticleRule : PureBaseDeviceRule
    {
        public NoArticleRule()
        {
            this.RuleType = "Warning";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = this.GetDevice(deviceGraph);
            // A graph without a resolvable device produces no violation.
            if (device == null)
            {
                return;
            }

            if (device.GetArticlesPluggedInRacks<Module>(deviceGraph).Any())
            {
                return;
            }

            this.ConstraintViolations.Add(new RuleConstraintViolation() { Object = device, Rule = this });
        }

        public override bool When()
        {
            return base.When() && this.IterateDevices(d => "AsInterface" == d.DeviceTypeId);
        }
    }
}
