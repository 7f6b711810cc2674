/*
 * Common envelope for every tracking event: the action identifier, payload, session id and
 * creation time in UTC, which TstTrackingService serializes to JSON.
 */
using Cyravex.Base.Prism.SelectionTool.AppComponent;
using Cyravex.ServiceLocation;
using System.Text.Json.Serialization;

namespace Cyravex.Base.Tracking.Models;

public abstract class Tracking
{
    /// <summary>
    /// Computed from the subclass parts each time it is read, e.g. prefix "device" and name
    /// "create" give "device.create".
    /// </summary>
    [JsonPropertyName("action")] public string ActionIdentifier => $"{GetActionPrefix()}.{GetActionName()}";
    /// <summary>
    /// Declared as object, so System.Text.Json writes the properties of the payload's runtime type.
    /// </summary>
    [JsonPropertyName("data")] public object Data { get; }
    [JsonPropertyName("sessionid")] public Guid? SessionId { get; set; }
    [JsonPropertyName("timestamp")] public DateTime Timestamp { get; set; }

    protected Tracking(object data)
    {
        var appSessionIdService = ServiceLocator.Current.GetInstance<IAppComponent>();
        Data = data;
        Timestamp = DateTime.UtcNow;
        // SessionId is null when the located app component is null.
        SessionId = appSessionIdService?.SessionId;
    }

    protected abstract string GetActionName();

    protected abstract string GetActionPrefix();
}
