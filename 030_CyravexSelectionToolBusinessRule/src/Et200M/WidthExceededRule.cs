/*
 * Reports an error when the calculated module width of an ET200M device exceeds its MaxDeviceWidth
 * parameter. The violation carries the limit and the width, and the device and its graph are then
 * retracted.
 */
using System.Globalization;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Business.Calculation;
using Cyravex.Shared.Units;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.Et200M
{
    public class WidthExceededRule : BaseDeviceRuleEt200M
    {
        public WidthExceededRule()
        {
            RuleType = RuleTypes.Error;
        }

        /// <summary>
        /// Is called when the rule is triggered.
        /// </summary>
        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            Device device = GetDevice(deviceGraph);
            var width = CalculationService.CalculateValueWithUnit("Limits.DeviceDimensionModules.Width", device, deviceGraph).AsDouble();
            string parameter = device["MaxDeviceWidth"] as string;
            // An unset parameter disables the check, even though the width has already been
            // computed at this point.
            if (string.IsNullOrEmpty(parameter))
            {
                return;
            }

            var maxDeviceWidth = System.Convert.ToDouble(parameter, CultureInfo.InvariantCulture);
            if (maxDeviceWidth > 0d && width > maxDeviceWidth)
            {
                ConstraintViolations.Add(new RuleConstraintViolation()
                {
                    Object = device,
                    Rule = this,
                    InvolvedObjects = new object[] { maxDeviceWidth, width }
                });

                FactLocator.Retract(device);
                FactLocator.Retract(deviceGraph);
            }
        }

        public override bool When()
        {
            return base.When() &&
                   IterateDevices(d => "ET200_M" == d.DeviceTypeId);
        }
    }
}
