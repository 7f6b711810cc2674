/*
 * Opens a graph transaction for a command context, tries rules on given facts, then commits with
 * facts or rolls back.
 */
using Cyravex.Transaction;

namespace Cyravex.Plugin
{
    internal interface IGraphTransactionAccessor
    {
        void CommitTransaction(TransactionContext context, IEnumerable<object> facts);
        bool TryFireAllRules(params object[] facts);
        void OpenTransaction(string commandContext);
        void RollbackTransaction();
    }
}
