/*
 * Warning rule for AsInterfaceAccessories devices. It flags a device with a
 * RuleConstraintViolation when its device graph shows no Article children. Unlike the AsInterface
 * variant, no rack or plug state is checked.
 */
namespace Cyravex.SelectionTool.Business.Rules.AsInterfaceAccessories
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
            if (device == null)
            {
                return;
            }

            // The children are tested only for emptiness, so a single Article child of any kind
            // suppresses the warning.
            var children = deviceGraph.GetChildren<Article>(device);
            if (children.Any())
            {
                return;
            }

            this.ConstraintViolations.Add(new RuleConstraintViolation() { Object = device, Rule = this });
        }

        public override bool When()
        {
            return base.When() && this.IterateDevices(d => "AsInterfaceAccessories" == d.DeviceTypeId);
        }
    }
}
