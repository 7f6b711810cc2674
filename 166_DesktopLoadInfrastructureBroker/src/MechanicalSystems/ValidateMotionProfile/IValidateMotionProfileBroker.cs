using Desktop.Common.Infrastructure.Broker;

namespace Desktop.Load.Infrastructure.Broker.MechanicalSystems.ValidateMotionProfile;

/// <summary>
/// Broker that keeps one motion profile validation state machine per axis of the project.
/// </summary>
public interface IValidateMotionProfileBroker : IBrokerBaseNewGeneration
{
}
