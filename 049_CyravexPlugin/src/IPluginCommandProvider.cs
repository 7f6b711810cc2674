using JetBrains.Annotations;

namespace Cyravex.Plugin;

/// <summary>
/// Provides commands.
/// </summary>
[PublicAPI]
public interface IPluginCommandProvider
{
    /// <summary>
    /// Gets a list of commands.
    /// </summary>
    IEnumerable<PluginCommandPlacement> GetCommandsFor(Guid location);
}
