using Desktop.Common.Infrastructure.Broker;

namespace Desktop.CE.Infrastructure.Broker.ValidationBroker;

/// <summary>
/// Broker with one state machine that validates all control units of the project together.
/// </summary>
public interface IValidateCrossControlUnitBroker : IBrokerBaseNewGeneration
{
}
