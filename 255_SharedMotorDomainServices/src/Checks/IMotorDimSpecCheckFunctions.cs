/*
 * Declares checks that compare motor efficiency class with the dimensioning specification and
 * verify a selected control mode against axis data and a motor series.
 */
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainServices.Interfaces;

namespace Shared.Motor.DomainServices.Checks;

public interface IMotorDimSpecCheckFunctions
{
    ValidationResult GetValidationResult4EfficiencyClass(
            EfficiencyClass? motorValue,
            EfficiencyClass? dimSpecValue);

        ValidationResult CheckControlMode(IAxisDataForMotors axisDataForMotors,
                                             int motorSeriesId,
                                             ControlMode? selectedControlMode);
}
