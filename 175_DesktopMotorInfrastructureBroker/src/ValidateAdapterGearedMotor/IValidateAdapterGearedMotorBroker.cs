using Desktop.Common.Infrastructure.Broker;
using Shared.Common.Infrastructure.Globalization;

namespace Desktop.Motor.Infrastructure.Broker.ValidateAdapterGearedMotor;

/// <summary>
/// Provides information needed for the validation of an AxisGearedMotor by an adapter
/// </summary>
public interface IValidateAdapterGearedMotorBroker : IBrokerBaseNewGeneration
{
    /// <summary>
    /// Globalization for texts used in adapter geared motor validation.
    /// </summary>
    ISizerGlobalization Globalization { get; }
}
