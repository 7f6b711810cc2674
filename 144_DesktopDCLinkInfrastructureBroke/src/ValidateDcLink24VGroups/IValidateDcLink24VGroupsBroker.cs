using Desktop.Common.Infrastructure.Broker;

namespace Desktop.DCLink.Infrastructure.Broker.ValidateDcLink24VGroups;

/// <summary>
/// Broker that keeps one 24 V group validation state machine per DC link of the project.
/// </summary>
public interface IValidateDcLink24VGroupsBroker : IBrokerBaseNewGeneration
{
}
