using Desktop.Common.Infrastructure.Broker;

namespace Desktop.CE.Infrastructure.Broker.AxisFrequencyLimitValidation;

/// <summary>
/// Broker that keeps one axis frequency limit validation state machine per control unit of the project.
/// </summary>
public interface IAxisFrequencyLimitValidationBroker : IBrokerBaseNewGeneration
{
}
