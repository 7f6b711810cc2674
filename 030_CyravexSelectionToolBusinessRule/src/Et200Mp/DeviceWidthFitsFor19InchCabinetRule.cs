/*
 * Reports an error when an ET200_MP device marked for a 19-inch cabinet is wider than the rack
 * width found for one fixed article number. The marker is the InsertInto19InchCabinet string
 * parsed as a bool. The width is the calculated module width, parsed as an invariant-culture
 * double. After a violation, the device and its graph are retracted from FactLocator.
 */
using System.Globalization;
using Cyravex.Collections.Generic;
using Cyravex.Rule;
using Cyravex.Business.SelectionTool.Extensions;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.SelectionTool.Business.Rules.Et200Mp
{
    public class DeviceWidthFitsFor19InchCabinetRule : BaseDeviceRuleEt200Mp
    {
        public DeviceWidthFitsFor19InchCabinetRule()
        {
            RuleType = "Error";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);

            var bSRailSizeString = device["InsertInto19InchCabinet"] as string;
            var bool19DeviceSize = false;
            if (!string.IsNullOrEmpty(bSRailSizeString))
            {
                // A missing, empty or unparsable value leaves the flag false, so the width check
                // is skipped.
                bool.TryParse(bSRailSizeString, out bool19DeviceSize);
            }
            if (!bool19DeviceSize)
            {
                return;
            }

            var width19PosibleSizes = RuleHelper.GetPossibleRacksForDeviceType(ProductService, new DeviceType(device.DeviceTypeId, new DeviceFamily("IoSystems")), false, true);
            var width19DeviceSize = width19PosibleSizes.GetKeyValue("6ES7590-1AE80-0AA0");

            // If the string form of the calculated width does not parse as a number, the device is
            // not checked.
            if (!double.TryParse(CalculationService.CalculateValueWithUnit("Limits.DeviceDimensionModules.Width", device, deviceGraph).ToString(), NumberStyles.Any, CultureInfo.InvariantCulture, out var DeviceSize))
            {
                return;
            }

            // A width equal to the limit passes; only a wider device is reported.
            if (DeviceSize <= width19DeviceSize) return;

            ConstraintViolations.Add(new RuleConstraintViolation { Object = device, Rule = this });

            FactLocator.Retract(device);
            FactLocator.Retract(deviceGraph);
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return IterateDevices(d => "ET200_MP" == d.DeviceTypeId);
        }
    }
}
