using Desktop.Common.Infrastructure.Broker;
using Shared.Common.Infrastructure.Globalization;

namespace Desktop.Motor.Infrastructure.Broker.ValidateAlienMotor;

/// <summary>
/// Provides information needed for the validation of an AlienMotor
/// </summary>
public interface IValidateAlienMotorBroker : IBrokerBaseNewGeneration
{
    /// <summary>
    /// Globalization for texts used in alien motor validation.
    /// </summary>
    ISizerGlobalization Globalization { get; }
}
