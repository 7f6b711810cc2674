using Desktop.Common.Infrastructure.Broker;
using Shared.Common.Infrastructure.Globalization;

namespace Desktop.Motor.Infrastructure.Broker.ValidateGearedMotor;

/// <summary>
/// Provides information needed for the validation and influenced by a GearedMotor.
/// </summary>
public interface IValidateGearedMotorBroker : IBrokerBaseNewGeneration
{
    /// <summary>
    /// Globalization for texts used in geared motor validation.
    /// </summary>
    ISizerGlobalization Globalization { get; }
}
