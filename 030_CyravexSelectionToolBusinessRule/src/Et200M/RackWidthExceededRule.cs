/*
 * Reports an error for each rack of an ET200M device whose usable length is shorter than the
 * module width the device needs. The required width comes from the calculation service and the
 * rack width from product data. Nothing is retracted here, so every rack that is too short gets
 * its own violation.
 */
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.SelectionTool.Business.Calculation;
using Cyravex.Shared.Units;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.Et200M
{
    public class RackWidthExceededRule : BaseDeviceRuleEt200M
    {
        public RackWidthExceededRule()
        {
            RuleType = RuleTypes.Error;
        }

        /// <summary>
        /// Is called when the rule is triggered.
        /// </summary>
        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = base.GetDevice(deviceGraph);
            var racks = device.GetArticlesUnplugged<Rack>(deviceGraph);
            // The width calculation uses this globally resolved graph rather than the deviceGraph
            // argument.
            var factLocator = FactLocator.ResolveGlobal<ISolutionGraph>();
            int counter = 1;
            foreach (var rack in racks)
            {
                ValueWithUnit deviceMaxDeviceWidth =
                        CalculationService.CalculateValueWithUnit("Limits.DeviceDimensionModules.Width", device,
                            factLocator);
                // LengthUsable is preferred and Width is the fallback; a rack with neither is
                // skipped.
                var rackWidth = ProductService.GetArticlePropertyValue(rack.Mlfb, "LengthUsable");

                if (rackWidth.IsNull)
                {
                    rackWidth = ProductService.GetArticlePropertyValue(rack.Mlfb, "Width");
                }

                if (!rackWidth.IsNull && rackWidth < deviceMaxDeviceWidth)
                {
                    // counter follows enumeration order and advances for every rack, so the third
                    // rack is named "Rack 3" even if the first two passed. A non-empty rack Name
                    // replaces this default.
                    string rackName = "Rack " + counter;
                    if (!string.IsNullOrEmpty(rack.Name))
                    {
                        rackName = rack.Name;
                    }

                    ConstraintViolations.Add(new RuleConstraintViolation
                    {
                        Object = device,
                        Rule = this,
                        InvolvedObjects = new object[] { rackName, rackWidth, deviceMaxDeviceWidth },
                    });
                }

                counter++;
            }
        }

        public override bool When()
        {
            return base.When() &&
                   IterateDevices(d => "ET200_M" == d.DeviceTypeId);
        }
    }
}
