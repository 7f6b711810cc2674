/*
 * Key strings for validation state, dimensioning status and two default entries. DefaultVPM820 and
 * DefaultVPM410 hold the same text as their namesakes in Motor.MotorStoragePropertyNames.
 */
namespace Shared.Common.Infrastructure.PropertyNames.Motor.Alien;

public static class MotorStoragePropertyNames
{
    public const string AlienValidationState = "AlienValMotor_VS";
    public const string AlienMotorDimensioningStatus = "AlienMotorDimensioningStatus";    
    public const string DefaultVPM820 = "Default_VPM820";
    public const string DefaultVPM410 = "Default_VPM410";
}
