using JetBrains.Annotations;

namespace Cyravex.Plugin;

/// <summary>
/// The plugin's representation of a group with read-only access.
/// </summary>
[PublicAPI]
public interface IReadOnlyGroup : IReadOnlyAccessor, IReadOnlyPropertyContainer
{
    /// <summary>
    /// The application that created the group.
    /// </summary>
    string Application { get; }
    
    /// <summary>
    /// The time the group was created.
    /// </summary>
    DateTime CreationTime { get; }
    
    /// <summary>
    /// The name of the user who last changed the group.
    /// </summary>
    string EditorName { get; }
    
    /// <summary>
    /// The notes on the group.
    /// </summary>
    string ItemNotes { get; }
    
    /// <summary>
    /// The time the group was last edited.
    /// </summary>
    DateTime LastWriteTime { get; }

    /// <summary>
    /// Returns the child <see cref="IReadOnlyDevice" />s.
    /// </summary>
    IEnumerable<IReadOnlyDevice> GetDevices();

    /// <summary>
    /// Returns the child <see cref="IReadOnlyGroup" />s.
    /// </summary>
    IEnumerable<IReadOnlyGroup> GetGroups();
    
    /// <summary>
    /// Returns the parent, or <see langword="null"/> if the group has no parent.
    /// </summary>
    IReadOnlyGroup? GetParent();
}
