using Desktop.Common.Infrastructure.Broker;

namespace Desktop.Converter.Infrastructure.Broker.FrequencyConverter.ValidateFreqConv;

/// <summary>
/// Broker that keeps one frequency converter validation state machine per device of the project.
/// </summary>
public interface IValidateFreqConvBroker : IBrokerBaseNewGeneration
{
}
