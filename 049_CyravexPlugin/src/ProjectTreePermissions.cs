// Written from the callers (BasePluginDeviceType, ExtensibleGroupType, the plug-in permission classes, 080 MoveCommand):
// the project-tree permissions of devices and extensible groups and their defaults.
namespace Cyravex.Plugin;

/// <summary>
///   Project tree permissions of the instances of a device type.
/// </summary>
[PublicAPI]
public interface IDevicePermission : IIdentifiablePermission
{
}

/// <summary>
///   Project tree permissions of the instances of an extensible group type.
/// </summary>
[PublicAPI]
public interface IExtensibleGroupPermission : IIdentifiablePermission
{
}

/// <summary>
///   Default permission: an item may be moved next to another item, into and pasted into any group.
/// </summary>
public class DefaultDevicePermission : IDevicePermission
{
    public virtual bool CanMoveAfter(IProjectTreeGroup newParent, IProjectTreeItem target) => target != null;

    public virtual bool CanMoveBefore(IProjectTreeGroup newParent, IProjectTreeItem target) => target != null;

    public virtual bool CanMoveInside(IProjectTreeGroup newParent) => newParent != null;

    public virtual bool CanPaste(IProjectTreeGroup newParent) => newParent != null;
}

/// <inheritdoc cref="DefaultDevicePermission" />
public class DefaultExtensibleGroupPermission : IExtensibleGroupPermission
{
    public virtual bool CanMoveAfter(IProjectTreeGroup newParent, IProjectTreeItem target) => target != null;

    public virtual bool CanMoveBefore(IProjectTreeGroup newParent, IProjectTreeItem target) => target != null;

    public virtual bool CanMoveInside(IProjectTreeGroup newParent) => newParent != null;

    public virtual bool CanPaste(IProjectTreeGroup newParent) => newParent != null;
}

/// <summary>
///   Default handler of a group's tree: a selection may be cut and removed, and moved or pasted when it holds items.
/// </summary>
public class DefaultProjectTreeHandler : IProjectTreeExecuteHandler
{
    public virtual bool CanCut(IEnumerable<IProjectTreeItem> items) => true;

    public virtual bool CanMoveAfter(IEnumerable<IProjectTreeItem> items) => items?.Any() == true;

    public virtual bool CanMoveBefore(IEnumerable<IProjectTreeItem> items) => items?.Any() == true;

    public virtual bool CanMoveInside(IEnumerable<IProjectTreeItem> items) => items?.Any() == true;

    public virtual bool CanPaste(IEnumerable<IProjectTreeItem> items) => items?.Any() == true;

    public virtual bool CanRemove(IEnumerable<IProjectTreeItem> items) => true;
}

/// <summary>
///   Default handler of the children of an extensible group: a child may not be moved inside another child
///   (the group holds its children flat), otherwise as <see cref="DefaultProjectTreeHandler" />.
/// </summary>
public class DefaultChildProjectTreeHandler : DefaultProjectTreeHandler
{
    public DefaultChildProjectTreeHandler(IReadOnlyExtensibleGroup group)
    {
        Group = group;
    }

    public IReadOnlyExtensibleGroup Group { get; }

    public override bool CanMoveInside(IEnumerable<IProjectTreeItem> items) => false;
}

/// <summary>
///   The items of a project subtree that a group type builds for its group.
/// </summary>
[PublicAPI]
public class ProjectTreeInfo
{
    public ProjectTreeInfo(IEnumerable<IProjectTreeItem> items)
    {
        Items = items?.ToList() ?? new List<IProjectTreeItem>();
    }

    public IReadOnlyList<IProjectTreeItem> Items { get; }
}
