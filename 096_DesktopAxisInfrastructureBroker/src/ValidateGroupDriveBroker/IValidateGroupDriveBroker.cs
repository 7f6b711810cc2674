using Desktop.Common.Infrastructure.Broker;

namespace Desktop.Axis.Infrastructure.Broker.ValidateGroupDriveBroker;

/// <summary>
/// Broker that keeps one group drive validation state machine per axis of the project.
/// </summary>
public interface IValidateGroupDriveBroker : IBrokerBaseNewGeneration
{
}
