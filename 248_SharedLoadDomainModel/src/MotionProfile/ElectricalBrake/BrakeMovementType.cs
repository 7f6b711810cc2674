/*
 * Three brake movement choices, CriticalMovement, Movement and SpecificValue, at ordinals 0 to 2.
 */
namespace Shared.Load.DomainModel.MotionProfile.ElectricalBrake;

public enum BrakeMovementType
{
    CriticalMovement,
    Movement,
    SpecificValue,
}
