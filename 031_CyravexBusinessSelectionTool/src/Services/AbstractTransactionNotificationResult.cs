/*
 * Base type for transaction notification results. The protected constructor allows only derived
 * types to be created.
 */
namespace Cyravex.Business.SelectionTool.Services;

public abstract class AbstractTransactionNotificationResult
{
    protected AbstractTransactionNotificationResult()
    {
    }
}
