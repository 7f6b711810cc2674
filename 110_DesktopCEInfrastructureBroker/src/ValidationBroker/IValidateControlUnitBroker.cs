using Desktop.Common.Infrastructure.Broker;

namespace Desktop.CE.Infrastructure.Broker.ValidationBroker;

/// <summary>
/// Broker that keeps one validation state machine per control unit of the project.
/// </summary>
public interface IValidateControlUnitBroker : IBrokerBaseNewGeneration
{
}
