using System;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using Cyravex.Rule.Attributes;
using Cyravex.SelectionTool.Business.Rules.Base;
using Microsoft.Practices.Unity;

namespace Cyravex.SelectionTool.Business.Rules.S7_300
{
    /// <summary>
    /// Business: WidthExceededRule
    /// </summary>
    [Description("Checks if the configured machine width is exceeded")]
    public class WidthExceededRule : BaseDeviceRuleS7300
    {
        /// <summary>
        /// Defines the type of rule
        /// </summary>
        public WidthExceededRule()
        {
            RuleType = "Error";
        }

        /// <inheritdoc/>
        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);

            // calculate width of device
            var width = CalculationService.CalculateValueWithUnit("Limits.DeviceDimensionModules.Width", device, deviceGraph);

            // get device width
            var widthString = device["MaxDeviceWidth"] as string;

            // A device without "MaxDeviceWidth" has no limit, so nothing is checked.
            if (String.IsNullOrEmpty(widthString))
            {
                return;
            }

            // The invariant culture means the stored text must use a dot for decimals, for example
            // "482.6".
            var maxWidth = Convert.ToDouble(widthString, System.Globalization.CultureInfo.InvariantCulture);

            // maximum width is given and not equal to null and less than device width
            if (maxWidth > 0 && width.AsDouble() > maxWidth)
            {
                ConstraintViolations.Add(new RuleConstraintViolation
                {
                    Object = device,
                    Rule = this,
                    InvolvedObjects = new object[] { maxWidth, width.AsDouble() }
                });
                // Both the device and its graph are retracted, so no further rule works on this
                // configuration once the width is exceeded.
                FactLocator.Retract(device);
                FactLocator.Retract(deviceGraph);
            }
        }

        /// <inheritdoc/>
        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            // check if correct device was selected
            if (!IterateDevices(d => "S7_300" == d.DeviceTypeId))
            {
                return false;
            }

            return true;
        }
    }
}
