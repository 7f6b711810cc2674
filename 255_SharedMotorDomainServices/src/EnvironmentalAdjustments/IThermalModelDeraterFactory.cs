namespace Shared.Motor.DomainServices.EnvironmentalAdjustments;

/// <summary>
/// Creates the thermal model deraters (from <see cref="ThermalModelDeraterFactoryInput"/>); the own type lets the derater
/// factory provider get exactly this factory injected.
/// </summary>
public interface IThermalModelDeraterFactory : IDeraterFactory<ThermalModelDeraterFactoryInput>
{
}
