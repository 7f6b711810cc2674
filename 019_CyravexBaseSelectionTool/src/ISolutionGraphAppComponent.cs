using System;
using Cyravex.Transaction;

namespace Cyravex.Base.SelectionTool
{
  /// <summary>
  /// Manages the solution graph, its rule engine and the recording transactions that are used for
  /// undo and rollback.
  /// </summary>
  public interface ISolutionGraphAppComponent : IDisposable
  {
    /// <summary>
    ///   closes the current transaction of the recording manager
    /// </summary>
    void CloseTransaction();

    /// <summary>
    /// Overload that closes the transaction for a given context object, not for the current one.
    /// </summary>
    void CloseTransaction(TransactionContext context);

    /// <summary>
    ///   Tries to fire all rules.
    /// </summary>
    bool TryFireAllRules(params object[] facts);

    /// <summary>
    ///   Initializes the solution graph.
    /// </summary>
    void Init();

    /// <summary>
    ///   opens a new transaction in the recording manager
    /// </summary>
    void OpenTransaction(string transactionContext);

    /// <summary>
    ///   fire all rules and evaluate all changes to solution
    /// </summary>
    void ResetToClearedBusinessState();

    /// <summary>
    ///   rolls back the current transaction of the recording manager
    /// </summary>
    void RollbackTransaction();

    /// <summary>
    ///   Sends the rule constraint violations to the messaging service.
    /// </summary>
    void SendRuleConstraintViolations(bool unhandleErrors, params IIdentifiable<string>[] facts);
  }
}
