/*
 * Reports an error when the module width of an ET200_S device exceeds its MaxDeviceWidth property.
 * CalculationService computes that width from the formula key Limits.DeviceDimensionModules.Width.
 */
using System;
using System.Globalization;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.ET200S
{
    [Serializable]
    public class WidthExceededRule : BaseDeviceRuleEt200S
    {
        public WidthExceededRule()
        {
            RuleType = "Error";
        }

        protected override void OnDeviceSelected(global::Cyravex.Business.SelectionTool.Model.ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);
            var totalWidth = CalculationService.CalculateValueWithUnit("Limits.DeviceDimensionModules.Width", device, deviceGraph).AsDouble();
            var maxDeviceWidthStr = device["MaxDeviceWidth"] as string;
            // With no limit string there is no check, although the width has already been
            // calculated above.
            if (string.IsNullOrEmpty(maxDeviceWidthStr)) return;
            var maxDeviceWidth = Convert.ToDouble(maxDeviceWidthStr, CultureInfo.InvariantCulture);
            // A zero or negative limit disables the check; e.g. with limit 500, a width of 520
            // raises an error and a width of 500 does not.
            if (maxDeviceWidth > 0 && totalWidth > maxDeviceWidth)
            {
                ConstraintViolations.Add(new RuleConstraintViolation { Object = device, Rule = this, InvolvedObjects = new object[] { maxDeviceWidth, totalWidth } });
                FactLocator.Retract(device);
                FactLocator.Retract(deviceGraph);
            }
        }

        public override bool When()
        {
            if (!base.When()) return false;
            return this.IterateDevices(d => "ET200_S" == d.DeviceTypeId);
        }
    }
}
