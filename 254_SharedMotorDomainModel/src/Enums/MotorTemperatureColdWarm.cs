/*
 * Unknown is zero, so an unset value reads Unknown, not Cold.
 */
namespace Shared.Motor.DomainModel.Enums;

public enum MotorTemperatureColdWarm
{
    Unknown,

    Cold,

    Warm
}
