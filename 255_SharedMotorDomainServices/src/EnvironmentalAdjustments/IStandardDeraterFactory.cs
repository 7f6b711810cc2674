namespace Shared.Motor.DomainServices.EnvironmentalAdjustments;

/// <summary>
/// Creates the standard deraters (from <see cref="StandardDeraterFactoryInput"/>); the own type lets the derater
/// factory provider get exactly this factory injected.
/// </summary>
public interface IStandardDeraterFactory : IDeraterFactory<StandardDeraterFactoryInput>
{
}
