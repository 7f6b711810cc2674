/*
 * Creates the subscription manager that watches topology inputs of one device, given its id.
 */
using Desktop.Common.Infrastructure.Commons;

namespace Desktop.DQ.Infrastructure.Broker.EventManagers;

public interface IDQEventSubscriptionManagerFactory
{
    public IEventSubscriptionManager CreateTopologyEventSubscriptionManager(string deviceId);
}
