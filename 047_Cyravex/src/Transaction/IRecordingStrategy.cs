namespace Cyravex.Transaction
{
    /// <summary>
    /// Records the changes reported during a transaction, as objects of type T.
    /// </summary>
    public interface IRecordingStrategy<T>
    {
        IEnumerable<T> RecordedObjects { get; }

        void AddObject(object obj, object args);

        void Clear();
    }
}
