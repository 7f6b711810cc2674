namespace Shared.Motor.DomainServices.IMotorDomainServicesImplementation;

/// <summary>
/// Checks the availability of operational data
/// </summary>
public interface IOpDataAvailabilityChecker
{
    /// <summary>
    /// Is operational data available?
    /// </summary>
    /// <returns> Returns true or false </returns>
    bool IsOperationalDataAvailable();
}
