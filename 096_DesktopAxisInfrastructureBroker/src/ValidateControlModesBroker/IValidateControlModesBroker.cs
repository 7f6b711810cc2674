using Desktop.Common.Infrastructure.Broker;

namespace Desktop.Axis.Infrastructure.Broker.ValidateControlModesBroker;

/// <summary>
/// Broker that keeps one control mode validation state machine per axis of the project.
/// </summary>
public interface IValidateControlModesBroker : IBrokerBaseNewGeneration
{
}
