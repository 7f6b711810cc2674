using Desktop.Common.Infrastructure.Broker;

namespace Desktop.DCLink.Infrastructure.Broker.CalculateTotalCapacitanceBroker;

/// <summary>
/// Broker that keeps one total capacitance calculation state machine per DC link of the project.
/// </summary>
public interface ICalculateTotalCapacitanceBroker : IBrokerBaseNewGeneration
{
}
