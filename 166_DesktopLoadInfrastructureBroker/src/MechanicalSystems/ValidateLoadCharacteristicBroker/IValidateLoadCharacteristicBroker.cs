using Desktop.Common.Infrastructure.Broker;

namespace Desktop.Load.Infrastructure.Broker.MechanicalSystems.ValidateLoadCharacteristicBroker;

/// <summary>
/// Broker that keeps one load characteristic validation state machine per axis of the project.
/// </summary>
public interface IValidateLoadCharacteristicBroker : IBrokerBaseNewGeneration
{
}
