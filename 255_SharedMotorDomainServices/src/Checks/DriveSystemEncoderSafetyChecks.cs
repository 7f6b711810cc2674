/*
 * Checks whether a drive system can meet the encoder-based safety settings fixed at construction.
 * It returns Error for single- or double-encoder actual-value sensing or for SIL3, and Ok
 * otherwise.
 */
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainServices.MotorCalculations;

namespace Shared.Motor.DomainServices.Checks;

public class DriveSystemEncoderSafetyChecks : IMotorEncoderSafetyChecks
{
    private SafetyActualValueSensing SafetyActualValueSensing { get; }
    private SILLevel SafetyIntegrityLevel { get; }
    public DriveSystemEncoderSafetyChecks(SafetyActualValueSensing safetyActualValueSensing, SILLevel safetyIntegrityLevel)
    {
        SafetyActualValueSensing = safetyActualValueSensing;
        SafetyIntegrityLevel = safetyIntegrityLevel;
    }
    
    public ValidationResult CheckMotorEncoder4Safety ()
    {
        // The sensing test runs first, so an encoder system fails whatever the SIL level.
        if (SafetyActualValueSensing == SafetyActualValueSensing.SingleEncoderSystem ||
            SafetyActualValueSensing == SafetyActualValueSensing.DoubleEncoderSystem)
        {
            return ValidationResult.Error;
        }

        if (SafetyIntegrityLevel == SILLevel.SIL3)
        {
            return ValidationResult.Error;
        }
        return ValidationResult.Ok;
    }
 }
