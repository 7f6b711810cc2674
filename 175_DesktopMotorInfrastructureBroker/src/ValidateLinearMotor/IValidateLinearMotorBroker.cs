using Desktop.Common.Infrastructure.Broker;
using Shared.Common.Infrastructure.Globalization;

namespace Desktop.Motor.Infrastructure.Broker.ValidateLinearMotor;

/// <summary>
/// Provides information needed for the validation of a LinearMotor and influenced by a LinearMotor
/// </summary>
public interface IValidateLinearMotorBroker : IBrokerBaseNewGeneration
{
    /// <summary>
    /// Globalization for texts used in linear motor validation.
    /// </summary>
    ISizerGlobalization Globalization { get; }
}
