using Desktop.Common.Infrastructure.Broker;

namespace Desktop.Converter.Infrastructure.Broker.LineModule.AxisValidation;

/// <summary>
/// Broker that keeps one axis validation (per DC link) state machine per device of the project.
/// </summary>
public interface IAxisValidationBroker : IBrokerBaseNewGeneration
{
}
