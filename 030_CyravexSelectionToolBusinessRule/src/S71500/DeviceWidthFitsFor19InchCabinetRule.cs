/*
 * Reports an error for an S7-1500 device marked for a 19-inch cabinet when its computed module
 * width exceeds a limit taken from product data, then retracts the device and its graph. The width
 * comes from the CalculationService of BaseDeviceRuleS71500.
 */
using System;
using System.Globalization;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections.Generic;
using Cyravex.Rule;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Rules.S71500;

public class DeviceWidthFitsFor19InchCabinetRule : BaseDeviceRuleS71500
{
    public DeviceWidthFitsFor19InchCabinetRule()
    {
        RuleType = RuleTypes.Error;
    }
    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        Device device = GetDevice(deviceGraph);

        string rawvalue = device["InsertInto19InchCabinet"] as string;
        bool insertIn19Inch = false;
        // Absent, empty or non-boolean text leaves insertIn19Inch false, so the check is skipped.
        if(!string.IsNullOrEmpty(rawvalue))
        {
            bool.TryParse(rawvalue, out insertIn19Inch);
        }
        if(!insertIn19Inch)
            return;

        // The value stored under this literal order number in the possible-racks lookup serves as
        // the maximum width.
        double maxDeviceWidth = RuleHelper.GetPossibleRacksForDeviceType(ProductService, new DeviceType(device.DeviceTypeId, new DeviceFamily("Controller")), false, true)
         .GetKeyValue<string, double>("6ES7590-1AE80-0AA0");
        // The calculated value is turned into text and parsed with the invariant culture; if it
        // cannot be parsed, the device is not judged.
        if(!double.TryParse(CalculationService.CalculateValueWithUnit("Limits.DeviceDimensionModules.Width", device, deviceGraph).ToString(), NumberStyles.Any, CultureInfo.InvariantCulture, out double width))
            return;

        // Equal width passes: a width of 400 against a limit of 380 is reported, but 380 against
        // 380 is not.
        if(width > maxDeviceWidth)
        {
            ConstraintViolations.Add(new RuleConstraintViolation { Object = device, Rule = this });
            FactLocator.Retract(device);
            FactLocator.Retract(deviceGraph);
        }
    }

    public override bool When()
    {
        if(!base.When())
            return false;

        return IterateDevices(d => (d.DeviceTypeId == "S7_1500"));
    }
}
