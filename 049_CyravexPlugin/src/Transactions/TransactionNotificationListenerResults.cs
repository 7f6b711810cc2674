// Written from their callers (ITransactionNotificationListener, 016 WebPluginTransactionNotification): what a plug-in's
// listener answers to a pending change of the graph: let it through, or roll it back with a reason.
namespace Cyravex.Plugin.Transactions;

[PublicAPI]
public abstract class AbstractTransactionNotificationListenerResult
{
}

/// <summary>
///   The change may go through.
/// </summary>
[PublicAPI]
public sealed class NoRollbackTransactionNotificationListenerResult : AbstractTransactionNotificationListenerResult
{
}

/// <summary>
///   The change is rolled back; the message, details and resolution tell the user why and what to do.
/// </summary>
[PublicAPI]
public sealed class RollbackTransactionNotificationListenerResult : AbstractTransactionNotificationListenerResult
{
    public RollbackTransactionNotificationListenerResult(string sourceId, string message, string details, string resolution)
    {
        SourceId = sourceId;
        Message = message;
        Details = details;
        Resolution = resolution;
    }

    public string SourceId { get; }

    public string Message { get; }

    public string Details { get; }

    public string Resolution { get; }
}
