using Desktop.Common.Infrastructure.Broker;

namespace Desktop.Load.Infrastructure.Broker.Common.CreateLoadCycleDataBroker;

/// <summary>
/// Broker that keeps one load cycle data creation state machine per axis of the project.
/// </summary>
public interface ICreateLoadCycleDataBroker : IBrokerBaseNewGeneration
{
}
