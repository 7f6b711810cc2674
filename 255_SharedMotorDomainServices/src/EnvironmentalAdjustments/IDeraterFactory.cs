namespace Shared.Motor.DomainServices.EnvironmentalAdjustments;

/// <summary>
/// Defines the interface for DeRater factories
/// </summary>
/// <typeparam name="TDeraterFactoryInput">Type of input based on which the derater should be created.</typeparam>
public interface IDeraterFactory<in TDeraterFactoryInput>
{
    /// <summary>
    /// Creates a DeRater.
    /// </summary>
    /// <param name="input">The input containing all parameters necessary for derating.</param>
    /// <returns>DeRater</returns>
    IDerater CreateDerater(TDeraterFactoryInput input);
}
