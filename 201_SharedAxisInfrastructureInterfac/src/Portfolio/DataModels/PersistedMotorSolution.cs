/*
 * Stored motor solution kinds, implicitly numbered 0 (MainsMotorAtConverter) to 9
 * (ExtraLowVoltageBrushless) in declared order.
 */
namespace Shared.Axis.Infrastructure.Interfaces.Portfolio.DataModels;

public enum PersistedMotorSolution
{
    MainsMotorAtConverter,
    Servo,
    ConverterDutyMotor,
    SpindleCompact,
    SpindleBuiltIn,
    TorqueComplete,
    TorqueBuiltin,
    Linear,
    Alien,
    ExtraLowVoltageBrushless
}
