using Desktop.Common.Infrastructure.Broker;
using Shared.Common.Infrastructure.Globalization;

namespace Desktop.Motor.Infrastructure.Broker.ValidateMotor;

/// <summary>
/// Provides information needed for the validation of a motor
/// </summary>
public interface IValidateMotorBroker : IBrokerBaseNewGeneration
{
    /// <summary>
    /// Globalization for texts used in motor validation.
    /// </summary>
    ISizerGlobalization Globalization { get; }
}
