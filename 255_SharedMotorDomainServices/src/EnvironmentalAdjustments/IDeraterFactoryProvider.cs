namespace Shared.Motor.DomainServices.EnvironmentalAdjustments;

/// <summary>
/// An interface for a class which can provide a derater factory.
/// </summary>
public interface IDeraterFactoryProvider
{
    /// <summary>
    /// Gets the derater factory.
    /// </summary>
    /// <typeparam name="T">The type of input based on which the deraters should be created.</typeparam>
    /// <returns>The derater factory matching to the given input.</returns>
    IDeraterFactory<T> GetDeraterFactory<T>();
}
