/*
 * Tracks one transaction's lifecycle. Begin moves it to Started and resets the context and
 * recording strategy, and it throws if a transaction is already Started. Commit ends it as
 * Completed and Rollback as Aborted, and both throw unless the state is Started.
 */
namespace Cyravex.Transaction
{
  public class Transaction<TContext, TRec>
  {
    public void Begin(string contextName = null)
    {
      if (TransactionState.Started == State)
        throw new TransactionRunningException("a transaction '" + ContextName + "' is running");

      // Resetting here keeps a previous run's committed context from carrying over into the new
      // one.
      Context = default(TContext);
      if (RecordingStrategy != null)
        RecordingStrategy.Clear();

      State = TransactionState.Started;

      ContextName = contextName;
    }

    internal void Commit(TContext context)
    {
      Context = context;

      if(TransactionState.Started != State)
        throw new TransactionNotStartedException("transaction not started");

      State = TransactionState.Completed;
    }

    public TContext Context { get; private set; }

    public string ContextName { get; private set; }

    public IRecordingStrategy<TRec> RecordingStrategy { get; set; }
    
    public void Rollback()
    {
      if (TransactionState.Started != State)
        throw new TransactionNotStartedException("transaction not started");

      State = TransactionState.Aborted;
    }

    public TransactionState State { get; private set; }
  }
}
