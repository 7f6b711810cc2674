/*
 * Result type for a transaction notification without rollback. It carries no data.
 */
namespace Cyravex.Business.SelectionTool.Services;

public class NoRollbackTransactionNotificationResult : AbstractTransactionNotificationResult
{
    public NoRollbackTransactionNotificationResult()
    {
    }
}
