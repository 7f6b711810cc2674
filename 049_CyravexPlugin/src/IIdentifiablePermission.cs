using JetBrains.Annotations;

namespace Cyravex.Plugin;

/// <summary>
/// Provides access to permissions for a single identifiable, such as moving, pasting, ...
/// </summary>
[PublicAPI]
public interface IIdentifiablePermission
{
    /// <summary>
    /// Returns whether the current identifiable can be placed after the specified <paramref name="target"/> identifiable within the <paramref name="newParent"/> group.
    /// </summary>
    bool CanMoveAfter(IProjectTreeGroup newParent, IProjectTreeItem target);

    /// <summary>
    /// Returns whether the current identifiable can be placed before the specified <paramref name="target"/> identifiable within the <paramref name="newParent"/> group.
    /// </summary>
    bool CanMoveBefore(IProjectTreeGroup newParent, IProjectTreeItem target);

    /// <summary>
    /// Returns whether the current identifiable can be placed inside the specified <paramref name="newParent"/> group.
    /// </summary>
    bool CanMoveInside(IProjectTreeGroup newParent);

    /// <summary>
    /// Returns whether the content of the clipboard can be pasted into the specified <paramref name="newParent"/>.
    /// </summary>
    bool CanPaste(IProjectTreeGroup newParent);
}
