/*
 * Reports an error for each rack on an S1500 device whose calculated used width exceeds its usable
 * length. Each unplugged rack's width comes from CalculationHelper and is compared with the
 * LengthUsable property, or with Width when LengthUsable is null; racks with neither value are
 * skipped.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.SelectionTool.Business.Calculation;
using Cyravex.Rule;
using System;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.S71500
{
    public class RackWidthExceededRule : BaseDeviceRuleS71500
    {
        public RackWidthExceededRule()
        {
            RuleType = RuleTypes.Error;
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);

            var racks = device.GetArticlesUnplugged<Rack>(deviceGraph).ToList();
            // One-based counter that names unnamed racks, so the third rack without a name is
            // reported as Rack 3; it advances for every rack, whether it violates or not.
            var i = 1;
            foreach (var rack in racks)
            {
                var rackUsedLength = CalculationHelper.CalculateRackWidth(rack, device, deviceGraph, ProductService);
                var rackMaxLength = ProductService.GetArticlePropertyValue(rack.Mlfb, "LengthUsable");
                if (rackMaxLength.IsNull)
                {
                    rackMaxLength = ProductService.GetArticlePropertyValue(rack.Mlfb, "Width");
                }
                // Both values are rounded to five decimals, midpoints away from zero, before
                // comparing, so differences below that precision raise no violation.
                if (!rackMaxLength.IsNull && rackMaxLength.Round(5, MidpointRounding.AwayFromZero) < rackUsedLength.Round(5, MidpointRounding.AwayFromZero))
                {
                    var rackName = "Rack " + i;
                    if (!string.IsNullOrEmpty(rack.Name))
                        rackName = rack.Name;

                    ConstraintViolations.Add(new RuleConstraintViolation
                    {
                        Object = device,
                        Rule = this,
                        InvolvedObjects = new object[] { rackName, rackMaxLength, rackUsedLength, rack }
                    });
                }
                i++;
            }
        }

        public override bool When()
        {
            return base.When() && IterateDevices(d => d.DeviceTypeId == DeviceTypes.Controller.S1500);
        }
    }
}
