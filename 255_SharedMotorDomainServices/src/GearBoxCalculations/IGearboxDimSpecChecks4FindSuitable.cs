namespace Shared.Motor.DomainServices.GearBoxCalculations;

/// <summary>
/// Gearbox dimensioning specification checks as the find-suitable services run them.
/// </summary>
public interface IGearboxDimSpecChecks4FindSuitable : IGearboxDimSpecChecks
{
}
