namespace Cyravex.Transaction
{
    /// <summary>
    /// Describes the current state of a transaction.
    /// </summary>
    public enum TransactionState
    {
        /// <summary>
        /// No transaction has been started yet.
        /// </summary>
        None,
        Started,
        Completed,
        Aborted
    }
}
