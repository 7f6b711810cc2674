using Desktop.Common.Infrastructure.Broker;

namespace Desktop.Load.Infrastructure.Broker.MechanicalSystems.ValidateBrake;

/// <summary>
/// Broker that keeps one brake validation state machine per axis of the project.
/// </summary>
public interface IValidateBrakeBroker : IBrokerBaseNewGeneration
{
}
