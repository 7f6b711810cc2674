using Desktop.Common.Infrastructure.Broker;

namespace Desktop.Axis.Infrastructure.Broker.ValidateMotorFreqConvCombination;

/// <summary>
/// Broker that keeps one motor / frequency converter series combination validation state machine per axis of the project.
/// </summary>
public interface IValidateMotorFreqConvCombinationBroker : IBrokerBaseNewGeneration
{
}
