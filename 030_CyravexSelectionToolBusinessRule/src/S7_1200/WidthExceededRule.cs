/*
 * Compares the calculated module width of an S7_1200 device with the device's "MaxDeviceWidth"
 * value, stored as a string. When the limit is exceeded, it adds an error and retracts both the
 * device and its graph.
 */
using System;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.S7_1200
{
    public class WidthExceededRule : BaseDeviceRuleS71200
    {
        public WidthExceededRule()
        {
            RuleType = "Error";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);

            double width = CalculationService.CalculateValueWithUnit("Limits.DeviceDimensionModules.Width", device, deviceGraph).AsDouble();
            
            string maxValueString = device["MaxDeviceWidth"] as string;
            // The result is null when the entry is not a string. A missing, null or empty limit
            // skips the check.
            if (string.IsNullOrEmpty(maxValueString)) return;

            double maxWidth = Convert.ToDouble(maxValueString, System.Globalization.CultureInfo.InvariantCulture);

            // A limit of zero or below disables the check. Example: limit "120" and width 135 add
            // a violation carrying 120 and 135.
            if (maxWidth > 0 && width > maxWidth)
            {
                ConstraintViolations.Add(new RuleConstraintViolation
                {
                    Object = device,
                    Rule = this,
                    InvolvedObjects = new object[] { maxWidth, width }
                });

                // Don't continue with other rules
                FactLocator.Retract(device);
                FactLocator.Retract(deviceGraph);
            }
        }

        public override bool When()
        {
            if (!base.When()) return false;

            return IterateDevices(d => "S7_1200" == d.DeviceTypeId);
        }


    }
}
