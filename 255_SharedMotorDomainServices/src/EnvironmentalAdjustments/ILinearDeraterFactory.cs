namespace Shared.Motor.DomainServices.EnvironmentalAdjustments;

/// <summary>
/// Creates the linear motor deraters (from <see cref="LinearDeraterFactoryInput"/>); the own type lets the derater
/// factory provider get exactly this factory injected.
/// </summary>
public interface ILinearDeraterFactory : IDeraterFactory<LinearDeraterFactoryInput>
{
}
