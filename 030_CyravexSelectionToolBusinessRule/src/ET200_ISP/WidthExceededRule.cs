/*
 * Checks an ET200_ISP device's calculated width ("Limits.DeviceDimension.Width") against its
 * "MaxDeviceWidth" property and reports an error when the limit is exceeded. A missing or empty
 * limit skips the check, and so does a limit of zero or below. When the limit is exceeded, the
 * violation records the limit and the actual width, and both the device and its graph are
 * retracted from the fact locator.
 */
using System;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using Cyravex.Graph;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Rules.ET200_ISP
{
    public class WidthExceededRule : BaseDeviceRuleEt200Isp
    {
        public WidthExceededRule()
        {
            RuleType = "Error";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);
            var valueWithUnit = CalculationService.CalculateValueWithUnit("Limits.DeviceDimension.Width", device, deviceGraph);
            var maxDeviceWidthStr = device["MaxDeviceWidth"] as string;
            if (string.IsNullOrEmpty(maxDeviceWidthStr))
                return;

            // The limit is parsed with the invariant culture, so "500.5" reads as 500.5 on any
            // locale. For example, a limit of 500 with a width of 520 is a violation.
            var maxDeviceWidth = Convert.ToDouble(maxDeviceWidthStr, System.Globalization.CultureInfo.InvariantCulture);
            if (maxDeviceWidth > 0 && valueWithUnit.AsDouble() > maxDeviceWidth)
            {
                ConstraintViolations.Add(new RuleConstraintViolation { Object = device, Rule= this, InvolvedObjects = new object[] { maxDeviceWidth, valueWithUnit.AsDouble() }});
                FactLocator.Retract(device);
                FactLocator.Retract(deviceGraph);
            }
        }

        public override bool When()
        {
            return base.When() && IterateDevices(d=> "ET200_ISP" == d.DeviceTypeId);
        }
    }
}
