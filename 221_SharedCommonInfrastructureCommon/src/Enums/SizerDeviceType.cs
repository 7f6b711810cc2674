/*
 * Kinds of sizer device; Undefined is the zero default value.
 */
namespace Shared.Common.Infrastructure.Commons.Enums;

public enum SizerDeviceType
{
    Undefined,
    ConstantLoad,
    ControlUnit,
    MechanicalData,
    MotionProfile,
    Motor,
    MotorModule,
    Ps24V
}
