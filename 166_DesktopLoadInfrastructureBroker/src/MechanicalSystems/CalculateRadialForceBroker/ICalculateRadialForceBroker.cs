using Desktop.Common.Infrastructure.Broker;

namespace Desktop.Load.Infrastructure.Broker.MechanicalSystems.CalculateRadialForceBroker;

/// <summary>
/// Broker that keeps one radial force calculation state machine per axis of the project.
/// </summary>
public interface ICalculateRadialForceBroker : IBrokerBaseNewGeneration
{
}
