/*
 * Key strings for motion profile validation state and results, the brake acknowledgement flag, and
 * checks on the anti-slip acceleration limit and on equal speeds at the first and last points.
 */
namespace Shared.Common.Infrastructure.PropertyNames.MechanicalSystem;

public static class MotionProfileStoragePropertyNames
{
    /// <summary>
    /// Unlike the constant name, the literal reads MotionProfileAcknowledgeFlag4Brake.
    /// </summary>
    public const string AcknowledgeFlag4BrakeExistsInMotionProfile = "MotionProfileAcknowledgeFlag4Brake";
    public const string LastValidMotionProfile = "LastValidMotionProfile";
    public const string MotionProfileValidationState = "MotionProfileValidationState";
    public const string MotionProfileValidationResult = "MotionProfileValidationResult";
    public const string MotionProfileValidationResultForProfile = "MotionProfileValidationResultForProfile";
    public const string IsAntiSlipAccelerationLimitExceeded = "IsAntiSlipAccelerationLimitExceeded";
    public const string AreTheFirstAndLastPointsSpeedIdentical = "AreTheFirstAndLastPointsSpeedIdentical";
}
