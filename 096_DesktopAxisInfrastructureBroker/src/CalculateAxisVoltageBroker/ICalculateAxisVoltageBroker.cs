using Desktop.Common.Infrastructure.Broker;

namespace Desktop.Axis.Infrastructure.Broker.CalculateAxisVoltageBroker;

/// <summary>
/// Broker that keeps one axis voltage calculation state machine per axis of the project.
/// </summary>
public interface ICalculateAxisVoltageBroker : IBrokerBaseNewGeneration
{
}
