using JetBrains.Annotations;

namespace Cyravex.Plugin;

/// <summary>
/// The plugin's representation of an extensible group in the project tree.
/// </summary>
[PublicAPI]
public interface IProjectTreeExtensibleGroup : IProjectTreeGroup
{
    /// <summary>
    /// The actual group.
    /// </summary>
    IReadOnlyExtensibleGroup ExtensibleGroup { get; }
}
