/*
 * Reports an error when an ET200_M device meant for a 19-inch cabinet has modules wider than the
 * limit stored for one specific rack among the racks possible for its device type. The module
 * width comes from the calculation service, and a null width skips the check. On a hit, the device
 * and its graph are retracted.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Collections.Generic;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.GeneralInitial;

namespace Cyravex.SelectionTool.Business.Rules.Et200M;

public class DeviceWidthFitsFor19InchCabinetRule : BaseDeviceRuleEt200M
{
    public DeviceWidthFitsFor19InchCabinetRule()
    {
        RuleType = "Error";
    }
    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        var device = GetDevice(deviceGraph);
        var inputParameter = device["InsertInto19InchCabinet"] as string;
        var insert19Inch = false;
        // A missing, empty or unparsable value leaves insert19Inch false, since bool.TryParse
        // writes false on failure.
        if (false == string.IsNullOrEmpty(inputParameter))
        {
            bool.TryParse(inputParameter, out insert19Inch);
        }
        if (false == insert19Inch)
        {
            return;
        }
        // The device family is fixed to IoSystems here rather than read from the device.
        var maxInches = RuleHelper.GetPossibleRacksForDeviceType(ProductService, new DeviceType(device.DeviceTypeId, new DeviceFamily("IoSystems")), false, true).GetKeyValue("6ES7390-1AE80-0AA0");
        var deviceDimensions = CalculationService.CalculateValueWithUnit("Limits.DeviceDimensionModules.Width", device, deviceGraph);

        if (deviceDimensions.IsNull)
        {
            return;
        }
        // The comparison is a strict greater-than on plain numbers, so a width equal to the limit
        // passes.
        if (deviceDimensions.AsDouble() > maxInches)
        {
            ConstraintViolations.Add(new RuleConstraintViolation
            {
                Object = device,
                Rule = this
            });
            FactLocator.Retract(device);
            FactLocator.Retract(deviceGraph);
            return;
        }
    }

    public override bool When()
    {
        if(!base.When())
        {
            return false;
        }

        return IterateDevices(d => "ET200_M" == d.DeviceTypeId);
    }
}
