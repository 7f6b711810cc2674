namespace Cyravex.ComponentModel
{
    /// <summary>
    /// Tells what happened to a concurrent queue and which item it concerned.
    /// </summary>
    public class ConcurrentQueueChangedEventArgs<T> : EventArgs
    {
        public ConcurrentQueueChangedEventArgs(ConcurrentQueueChangedAction action, T item = default(T))
        {
            Action = action;
            Item = item;
        }

        public ConcurrentQueueChangedAction Action { get; }

        public T Item { get; }
    }
}
