using Desktop.Common.Infrastructure.Broker;

namespace Desktop.Axis.Infrastructure.Broker.ValidateMotorGearboxBroker;

/// <summary>
/// Broker that keeps one motor / gearbox validation state machine per axis of the project.
/// </summary>
public interface IValidateMotorGearboxBroker : IBrokerBaseNewGeneration
{
}
