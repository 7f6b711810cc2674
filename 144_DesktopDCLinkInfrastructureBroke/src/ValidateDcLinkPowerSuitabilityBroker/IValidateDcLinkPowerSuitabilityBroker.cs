using Desktop.Common.Infrastructure.Broker;

namespace Desktop.DCLink.Infrastructure.Broker.ValidateDcLinkPowerSuitabilityBroker;

/// <summary>
/// Broker that keeps one power suitability validation state machine per DC link of the project.
/// </summary>
public interface IValidateDcLinkPowerSuitabilityBroker : IBrokerBaseNewGeneration
{
}
