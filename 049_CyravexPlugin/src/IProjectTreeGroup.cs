using JetBrains.Annotations;

namespace Cyravex.Plugin;

/// <summary>
/// The plugin's representation of a group in the project tree.
/// </summary>
[PublicAPI]
public interface IProjectTreeGroup : IProjectTreeItem
{
    /// <summary>
    /// The actual group.
    /// </summary>
    IReadOnlyGroup Group { get; }
}
