namespace Shared.Motor.DomainModel;

/// <summary>
/// Order numbers and short options of the motor and the FC.
/// </summary>
public record DriveSystemComponentsInfo(
    string OrderNumberMotor,
    string ShortOptionsMotor,
    string OrderNumberFc,
    string ShortOptionsFc);
