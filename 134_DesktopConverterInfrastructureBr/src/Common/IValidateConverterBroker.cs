using Desktop.Common.Infrastructure.Broker;

namespace Desktop.Converter.Infrastructure.Broker.Common;

/// <summary>
/// Broker that keeps one converter (motor module) validation state machine per device of the project.
/// </summary>
public interface IValidateConverterBroker : IBrokerBaseNewGeneration
{
}
