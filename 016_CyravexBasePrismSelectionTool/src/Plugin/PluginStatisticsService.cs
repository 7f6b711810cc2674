/*
 * Forwards plugin usage events to the statistics service, tagged with a plugin id. The id comes
 * either from the constructor or with each call, and the overloads without an id use the one from
 * the constructor.
 */
using Cyravex.Base.Services;
using Cyravex.Plugin;

namespace Cyravex.Base.Prism.SelectionTool.Plugin;

internal class PluginStatisticsService : IStatistics
{
    public PluginStatisticsService(Guid pluginId,
                                   IStatisticsService tstStatisticsService)
    {
        _pluginId = pluginId;
        _tstStatisticsService = tstStatisticsService;
    }

    /// <summary>
    /// Leaves _pluginId at Guid.Empty, so on an instance built here the overloads without a plugin
    /// id throw InvalidOperationException.
    /// </summary>
    public PluginStatisticsService(IStatisticsService tstStatisticsService)
    {
        _tstStatisticsService = tstStatisticsService;
    }
    public void Record(int eventId, IReadOnlyDictionary<string, string>? parameters)
        => Record(_pluginId, eventId, parameters);

    public void Record(int eventId)
        => Record(_pluginId, eventId);

    public void Record(Guid pluginId, int eventId, IReadOnlyDictionary<string, string>? parameters)
    {
        if (pluginId == default)
        {
            throw new InvalidOperationException("Use the override with plugin guid in TST cloud.");
        }

        // The parameters are copied into a new Dictionary before the call, and null parameters are
        // passed on as null.
        _tstStatisticsService.RecordAsync(pluginId, eventId, parameters?.ToDictionary(x => x.Key, x => x.Value));
    }

    public void Record(Guid pluginId, int eventId)
        => Record(pluginId, eventId, _emptyDictionary);

    private readonly Dictionary<string, string> _emptyDictionary = new();
    private readonly Guid _pluginId;
    private readonly IStatisticsService _tstStatisticsService;
}
