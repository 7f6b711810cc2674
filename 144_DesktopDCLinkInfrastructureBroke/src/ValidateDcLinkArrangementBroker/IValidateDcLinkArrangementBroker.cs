using Desktop.Common.Infrastructure.Broker;

namespace Desktop.DCLink.Infrastructure.Broker.ValidateDcLinkArrangementBroker;

/// <summary>
/// Broker that keeps one arrangement validation state machine per DC link of the project.
/// </summary>
public interface IValidateDcLinkArrangementBroker : IBrokerBaseNewGeneration
{
}
