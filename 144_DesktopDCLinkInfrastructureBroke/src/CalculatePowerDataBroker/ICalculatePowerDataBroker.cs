using Desktop.Common.Infrastructure.Broker;

namespace Desktop.DCLink.Infrastructure.Broker.CalculatePowerDataBroker;

/// <summary>
/// Broker that keeps one power-data calculation state machine per DC link of the project.
/// </summary>
public interface ICalculatePowerDataBroker : IBrokerBaseNewGeneration
{
}
