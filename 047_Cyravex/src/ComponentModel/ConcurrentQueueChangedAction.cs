namespace Cyravex.ComponentModel
{
    /// <summary>
    /// Defines the kind of modification on the <see cref="ConcurrentQueue{TMessage}" />'s instance.
    /// </summary>
    public enum ConcurrentQueueChangedAction
    {
        /// <summary>
        /// Kinds of change reported for a queue; Empty is listed beside the queue operations.
        /// </summary>
        Enqueue,
        Dequeue,
        Peek,
        Empty,
    }
}
