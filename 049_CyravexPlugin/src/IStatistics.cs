// Written from its callers (016 PluginStatisticsService, 126 StatisticService, the plug-ins): usage statistics that a
// plug-in records through the host.
namespace Cyravex.Plugin;

/// <summary>
///   Records usage events of a plug-in. The host files each event under the plug-in's id.
/// </summary>
[PublicAPI]
public interface IStatistics
{
    /// <summary>Records an event of the calling plug-in with its parameters.</summary>
    void Record(int eventId, IReadOnlyDictionary<string, string> parameters);

    /// <summary>Records an event of the calling plug-in.</summary>
    void Record(int eventId);

    /// <summary>Records an event for the plug-in of the given id (the cloud host serves several plug-ins).</summary>
    void Record(Guid pluginId, int eventId, IReadOnlyDictionary<string, string> parameters);

    /// <summary>Records an event for the plug-in of the given id.</summary>
    void Record(Guid pluginId, int eventId);
}
