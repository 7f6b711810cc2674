/*
 * Receives the graph and a GraphChangeSet, and answers with an
 * AbstractTransactionNotificationListenerResult.
 */
namespace Cyravex.Plugin.Transactions;

[PublicAPI]
public interface ITransactionNotificationListener
{
    AbstractTransactionNotificationListenerResult OnModelChanging(IGraph graph, GraphChangeSet changes);
}
