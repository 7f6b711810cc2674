using JetBrains.Annotations;

namespace Cyravex.Plugin;

/// <summary>
/// The plugin's representation of an item in the project tree.
/// </summary>
[PublicAPI]
public interface IProjectTreeItem
{
    /// <summary>
    /// The small image/icon of the identifiable.
    /// </summary>
    object Icon { get; }
    
    /// <summary>
    /// The large image/icon of the identifiable.
    /// </summary>
    object LargeIcon { get; }

    /// <summary>
    /// Gets the text identifier associated with an identifiable.
    /// </summary>
    string TextId { get; }
    
    /// <summary>
    /// Gets the unique identifier of the identifiable.
    /// </summary>
    string Id { get; }
    
    /// <summary>
    /// Returns whether the identifiable is visible to the user, given the current state of the group.
    /// </summary>
    bool IsVisible(IReadOnlyExtensibleGroup group);
}
