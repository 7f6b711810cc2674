using Desktop.Common.Infrastructure.Broker;

namespace Desktop.DCLink.Infrastructure.Broker.ValidateDcLinkBrakingResistorBroker;

/// <summary>
/// Broker that keeps one braking resistor validation state machine per DC link of the project.
/// </summary>
public interface IValidateDcLinkBrakingResistorBroker : IBrokerBaseNewGeneration
{
}
