/*
 * Reports an error when the module width required by an ET200_ISP device exceeds the usable width
 * of any of its unplugged racks. For each rack, the required width comes from the calculation
 * service. The rack width comes from the article's LengthUsable property, falling back to Width.
 * Each rack that is too narrow adds a violation carrying its name and both widths.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Rules.ET200_ISP
{
    public class RackWidthExceededRule : BaseDeviceRuleEt200Isp
    {
        public RackWidthExceededRule()
        {
            RuleType = "Error";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);
            foreach (var rack in device.GetArticlesUnplugged<Rack>(deviceGraph))
            {
                var valueWithUnit = CalculationService.CalculateValueWithUnit("Limits.DeviceDimensionModules.Width", device, deviceGraph);
                var rackWidth = ProductService.GetArticlePropertyValue(rack.Mlfb, "LengthUsable");
                if (rackWidth.IsNull)
                {
                    rackWidth = ProductService.GetArticlePropertyValue(rack.Mlfb, "Width");
                }

                // Racks with no width property are skipped, and a rack exactly as wide as needed
                // passes.
                if (rackWidth.IsNull || !(rackWidth < valueWithUnit))
                {
                    continue;
                }

                // Unnamed racks are reported under a default name.
                var rackName = rack.Name ?? "Rack 1";
                ConstraintViolations.Add(new Rule.RuleConstraintViolation
                                             {
                                                 Object = device,
                                                 Rule = this,
                                                 InvolvedObjects =
                                                     new object[] { rackName, rackWidth.AsDouble(), valueWithUnit.AsDouble() }
                                             });
            }
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }
            
            return IterateDevices(d => "ET200_ISP" == d.DeviceTypeId);
        }
    }
}
