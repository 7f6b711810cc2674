namespace Shared.Motor.DomainServices.MotorVoltage;

/// <summary>
/// Calculator for the voltages of linear motors (their series come from the linear motor data).
/// </summary>
public interface IMotorVoltageDeterminator4Linear : IMotorVoltageDeterminator
{
}
