/*
 * Handler type receiving a sender and the generic ConcurrentQueueChangedEventArgs for queue
 * changes.
 */
namespace Cyravex.ComponentModel
{
    public delegate void ConcurrentQueueChangedEventHandler<T>(object sender, ConcurrentQueueChangedEventArgs<T> args);
}
