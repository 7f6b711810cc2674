/*
 * Reports an error when an ET200_S device marked for a 19-inch cabinet is wider than the value
 * GetKeyValue returns for key 6ES5710-8MA11 among the racks possible for its device type in the
 * IoSystems family. The width comes from the calculation service's
 * Limits.DeviceDimensionModules.Width value.
 */
#nullable enable

using System.Globalization;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Collections.Generic;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.ET200S;

public class DeviceWidthFitsFor19InchCabinetRule : BaseDeviceRuleEt200S {
    public DeviceWidthFitsFor19InchCabinetRule() {
        RuleType = "Error";
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph) {
        var device = GetDevice(deviceGraph);

        var insertInto19InchCabinet = device["InsertInto19InchCabinet"] as string;
        
        // The flag ends up true only when InsertInto19InchCabinet parses as true; a null, empty,
        // unparsable or "False" value leaves it false and skips the rule.
        var hasMlfbBeenSuccessfullyParsed = false;
        if (!string.IsNullOrEmpty(insertInto19InchCabinet)) {
            bool.TryParse(insertInto19InchCabinet, out hasMlfbBeenSuccessfullyParsed);
        }

        if (!hasMlfbBeenSuccessfullyParsed) {
            return;
        }
        
        var possibleRacks = RuleHelper.GetPossibleRacksForDeviceType(ProductService, new DeviceType(device.DeviceTypeId, new DeviceFamily("IoSystems")), false, true);
        var maxWidth = possibleRacks.GetKeyValue("6ES5710-8MA11");

        // The calculated value is turned into text and parsed with the invariant culture, so
        // "12.5" reads as 12.5 whatever the thread culture; if parsing fails the device is not
        // checked.
        if (!double.TryParse(CalculationService.CalculateValueWithUnit("Limits.DeviceDimensionModules.Width", device, deviceGraph).ToString(), NumberStyles.Any, CultureInfo.InvariantCulture, out var deviceWidth)) {
            return;
        }

        if (deviceWidth > maxWidth) {
            ConstraintViolations.Add(new RuleConstraintViolation {
                Object = device,
                Rule = this
            });
            
            FactLocator.Retract(device);
            FactLocator.Retract(deviceGraph);
        }
    }

    public override bool When() {
        if (!base.When()) {
            return false;
        }

        return IterateDevices(d => "ET200_S" == d.DeviceTypeId);
    }
}
