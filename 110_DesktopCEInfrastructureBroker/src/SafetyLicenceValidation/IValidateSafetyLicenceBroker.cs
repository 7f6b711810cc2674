using Desktop.Common.Infrastructure.Broker;

namespace Desktop.CE.Infrastructure.Broker.SafetyLicenceValidation;

/// <summary>
/// Broker that keeps one safety licence validation state machine per control unit of the project.
/// </summary>
public interface IValidateSafetyLicenceBroker : IBrokerBaseNewGeneration
{
}
