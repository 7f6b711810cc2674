using Desktop.Common.Infrastructure.Broker;

namespace Desktop.Axis.Infrastructure.Broker.ValidateMotorFreqConvConfigCombination;

/// <summary>
/// Broker that keeps one motor / converter configuration combination validation state machine per axis of the project.
/// </summary>
public interface IValidateMotorFreqConvConfigCombinationBroker : IBrokerBaseNewGeneration
{
}
