using Desktop.Common.Infrastructure.Broker;

namespace Desktop.Load.Infrastructure.Broker.MechanicalSystems.ValidateMechanicalSystem;

/// <summary>
/// Broker that keeps one mechanical system validation state machine per axis of the project.
/// </summary>
public interface IValidateMechanicalSystemBroker : IBrokerBaseNewGeneration
{
}
