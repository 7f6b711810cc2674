using Desktop.Common.Infrastructure.Broker;

namespace Desktop.DCLink.Infrastructure.Broker.ValidateDCLinkBroker;

/// <summary>
/// Broker that keeps one assignment validation state machine per DC link of the project.
/// </summary>
public interface IValidateDcLinkAssignmentBroker : IBrokerBaseNewGeneration
{
}
