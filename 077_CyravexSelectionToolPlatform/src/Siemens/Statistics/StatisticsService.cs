// Stand-in for the usage-statistics upload (an analytics service, not rebuilt): each recorded event goes to the program's log.
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Logging;
using static Cyravex.Business.GlobalConstants;

namespace Cyravex.SelectionTool.Platform.Siemens.Statistics;

/// <summary>
/// Every overload ends in Log, which writes one info entry; despite the Async names the methods are
/// synchronous and return void.
/// </summary>
public class StatisticsService : IStatisticsService
{
    public void RecordAsync(StatisticsEventIds eventId, Dictionary<string, string> parameters = null, string language = null, bool? loggedIn = null) =>
        Log(eventId.ToString(), parameters);

    /// <summary>
    /// The single pair becomes a one-entry dictionary; a null key is replaced by an empty string
    /// because a Dictionary key cannot be null.
    /// </summary>
    public void RecordAsync(StatisticsEventIds eventId, KeyValuePair<string, string> parameters, string language = null, bool? loggedIn = null) =>
        Log(eventId.ToString(), new Dictionary<string, string> { [parameters.Key ?? string.Empty] = parameters.Value });

    /// <summary>
    /// The event name is pluginId/eventId; for example event 7 of a plug-in gives "&lt;guid&gt;/7".
    /// </summary>
    public void RecordAsync(Guid pluginId, int eventId, Dictionary<string, string> parameters = null) =>
        Log(pluginId + "/" + eventId, parameters);

    /// <summary>
    /// With a direct order group the name gains " &lt;id&gt; x&lt;multiplier&gt;"; for example id
    /// 12 and multiplier 3 give "&lt;event&gt; 12 x3".
    /// </summary>
    public void RecordOrderListExportAsync(StatisticsEventIds eventId, Dictionary<string, string> additionalParameters = null,
                                           Identifiable directOrderGroup = null, int directOrderMultiplier = 1) =>
        Log(eventId + (directOrderGroup == null ? string.Empty : " " + directOrderGroup.Id + " x" + directOrderMultiplier), additionalParameters);

    public void Dispose()
    {
    }

    /// <summary>
    /// Null parameters log as an empty list; otherwise pairs are joined as "a=1, b=2" in the
    /// dictionary's enumeration order.
    /// </summary>
    private void Log(string eventName, Dictionary<string, string> parameters) =>
        GLog.Info(this, "Statistics event {eventName} {parameters}", eventName,
                  string.Join(", ", (parameters ?? new Dictionary<string, string>()).Select(pair => pair.Key + "=" + pair.Value)));
}
