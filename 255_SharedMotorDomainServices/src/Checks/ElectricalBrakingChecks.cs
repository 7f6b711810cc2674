/*
 * Checks a gearbox against an electrical braking ramp seen on its input and output shafts. It
 * returns speed and torque statuses, the braking-load utilization in percent and the peak braking
 * point.
 */
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel.GearedMotor;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning;
using Siemens.Sizer.Significance.Compare;
using System;
using Double = Siemens.Sizer.Significance.Compare.Double;

namespace Shared.Motor.DomainServices.Checks;

public static class ElectricalBrakingChecks
{
    public static BasicGearBoxLoadCheckStatusAndResult CheckGearboxAgainstElectricalBrakingRamp(IElectricalBrakingRamp? brakingRampOnGearboxOutput,
                                                                                                 IElectricalBrakingRamp? brakingRampOnGearboxInput,
                                                                                                 GearBoxProductData gearboxProductData)
    {
        // Both ramps are needed. If either is missing, all three statuses are Irrelevant and no
        // utilization or point is given.
        if (brakingRampOnGearboxOutput is null || brakingRampOnGearboxInput is null)
        {
            return new BasicGearBoxLoadCheckStatusAndResult(ValidationResult.Irrelevant, ValidationResult.Irrelevant, ValidationResult.Irrelevant, null, null);
        }

        ValidationResult speedStatus;
        // The input-side load speed must not exceed the gearbox's maximum input speed. Equality
        // passes.
        if (Double.IsGreaterOrEqual(gearboxProductData.MechanicalData.InputSpeedMax, brakingRampOnGearboxInput.LoadSpeed))
        {
            speedStatus = ValidationResult.Ok;
        }
        else
        {
            speedStatus = ValidationResult.Error;
        }

        ValidationResult torqueStatus;
        // The output-side braking load is compared with the gearbox's emergency-stop output
        // torque. Equality passes.
        if (Double.IsGreaterOrEqual(gearboxProductData.MechanicalData.OutputTorqueEmergencyStop, brakingRampOnGearboxOutput.BrakingLoad))
        {
            torqueStatus = ValidationResult.Ok;
        }
        else
        {
            torqueStatus = ValidationResult.Error;
        }

        // For example, a braking load of 300 against an emergency-stop torque of 400 gives 75.
        double utilizationBrakingLoad = (brakingRampOnGearboxOutput.BrakingLoad / gearboxProductData.MechanicalData.OutputTorqueEmergencyStop!.Value * 100);
        CurvePoint2D maxBrakingLoad = new CurvePoint2D(brakingRampOnGearboxOutput.LoadSpeed, brakingRampOnGearboxOutput.BrakingLoad);
        // The first status stays Irrelevant. Torque comes before speed in the argument order.
        return new BasicGearBoxLoadCheckStatusAndResult(ValidationResult.Irrelevant, torqueStatus, speedStatus, utilizationBrakingLoad, maxBrakingLoad);
    }
}
