using Desktop.Common.Infrastructure.Broker;

namespace Desktop.CE.Infrastructure.Broker.AxisControlModeValidation;

/// <summary>
/// Broker that keeps one axis control mode validation state machine per control unit of the project.
/// </summary>
public interface IValidateAxisControlModeBroker : IBrokerBaseNewGeneration
{
}
