namespace Shared.Motor.DomainServices.MotorCalculations;

/// <summary>
/// Motor dimensioning specification checks as the find-suitable services run them
/// (a lighter check set that keeps the motor selection flexible).
/// </summary>
public interface IMotorDimSpecChecks4FindSuitable : IMotorDimSpecChecks
{
}
