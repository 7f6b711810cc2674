using Desktop.Common.Infrastructure.Broker;

namespace Desktop.Cable.Infrastructure.Broker;

/// <summary>
/// Broker that validates the cable connections of an axis.
/// </summary>
public interface IValidateCableConnectionsBroker : IBrokerBaseNewGeneration
{
}
