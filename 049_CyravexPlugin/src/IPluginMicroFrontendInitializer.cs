namespace Cyravex.Plugin;

/// <summary>
/// Provides the possibility to add <see cref="PluginMicroFrontend" />.
/// </summary>
public interface IPluginMicroFrontendInitializer
{
    /// <summary>
    /// Gets a list of <see cref="PluginMicroFrontend" />.
    /// </summary>
    IEnumerable<PluginMicroFrontend> MicroFrontends();
}
