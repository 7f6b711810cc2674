/*
 * Checks each rack of an S7_1200 device against its usable length. The width calculated by
 * CalculationHelper is compared with the rack's "LengthUsable" property, or with "Width" when that
 * property is null. A rack whose limit is smaller gets an error naming the rack and both widths.
 */
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.S7_1200.Auto;
using Cyravex.SelectionTool.Business.Calculation;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Rules.S7_1200
{
    public class RackWidthExceededRule : BaseDeviceRuleS71200
    {
        public RackWidthExceededRule()
        {
            RuleType = "Error";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);

            var racks = device.GetArticlesUnplugged<Rack>(deviceGraph);

            // i is a one-based rack counter used only for the fallback name. It increments for
            // every rack, whether or not that rack violates.
            int i = 1;
            foreach (var rack in racks)
            {
                var width = CalculationHelper.CalculateRackWidth(rack, device, deviceGraph, ProductService);

                ValueWithUnit rackWidth = ProductService.GetArticlePropertyValue(rack.Mlfb, "LengthUsable");
                if (rackWidth.IsNull) rackWidth = ProductService.GetArticlePropertyValue(rack.Mlfb, "Width");

                // When both properties are null, the rack is skipped without a violation.
                if (!rackWidth.IsNull && rackWidth < width)
                {
                    // Example: a third rack without a Name is reported as "Rack 3". A named rack
                    // keeps its own Name.
                    string name = "Rack " + i;
                    if (!string.IsNullOrEmpty(rack.Name)) name = rack.Name;

                    ConstraintViolations.Add(new RuleConstraintViolation
                    {
                        Object = device,
                        Rule = this,
                        InvolvedObjects = new object[] { name, rackWidth, width }
                    });
                }

                i++;
            }
        }

        public override bool When()
        {
            if (!base.When()) return false;

            return IterateDevices(d => "S7_1200" == d.DeviceTypeId);
        }
    }
}
