using Desktop.Common.Infrastructure.Broker;

namespace Desktop.DCLink.Infrastructure.Broker.ValidateDcLinkCapacitanceBroker;

/// <summary>
/// Broker that keeps one capacitance validation state machine per DC link of the project.
/// </summary>
public interface IValidateDcLinkCapacitanceBroker : IBrokerBaseNewGeneration
{
}
