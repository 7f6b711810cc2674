using JetBrains.Annotations;

namespace Cyravex.Plugin;

/// <summary>
/// The plugin's representation of a device in the project tree.
/// </summary>
[PublicAPI]
public interface IProjectTreeDevice : IProjectTreeItem
{
    /// <summary>
    /// The actual device.
    /// </summary>
    IReadOnlyDevice Device { get; }
}
