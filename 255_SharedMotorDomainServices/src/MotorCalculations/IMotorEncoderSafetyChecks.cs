using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using ValidationResult = Shared.Common.DomainModel.Commons.Enums.ValidationResult;

namespace Shared.Motor.DomainServices.MotorCalculations;

/// <summary>
/// Defines checks for motors.
/// </summary>
public interface IMotorEncoderSafetyChecks
{
     /// <summary>
    /// Checks the encoder 4 safety.
    /// </summary>
    /// <returns>ValidationResult value</returns>
    ValidationResult CheckMotorEncoder4Safety();
}
