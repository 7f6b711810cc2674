using Desktop.Common.Infrastructure.Broker;
using Shared.Common.Infrastructure.Globalization;

namespace Desktop.Motor.Infrastructure.Broker.ValidateDriveSystem;

/// <summary>
/// Provides information needed for the validation of the DriveSystem 
/// </summary>
public interface IValidateDriveSystemBroker : IBrokerBaseNewGeneration
{
    /// <summary>
    /// Globalization for texts used in drive system validation.
    /// </summary>
    ISizerGlobalization Globalization { get; }
}
