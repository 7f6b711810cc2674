/*
 * Rollback result of a transaction notification, holding its source id, message, details and
 * resolution. The setters are private, so the values are fixed after construction.
 */
namespace Cyravex.Business.SelectionTool.Services;

public class RollbackTransactionNotificationResult : AbstractTransactionNotificationResult
{
    public RollbackTransactionNotificationResult(string sourceId, string message, string details, string resolution)
    {
        Message = message;
        SourceId = sourceId;
        Details = details;
        Resolution = resolution;
    }

    public string SourceId { get; private set; }
    public string Message
    {
        get;
        private set;
    }

    public string Details
    {
        get;
        private set;
    }

    public string Resolution
    {
        get;
        private set;
    }
}
