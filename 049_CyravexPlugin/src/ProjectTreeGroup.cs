// The host's project-tree nodes of a group and an extensible group, which plug-ins build for their subtrees (written from
// their callers, 085's Utility.GetProjectTreeItems), beside ProjectTreeDevice.
using JetBrains.Annotations;

namespace Cyravex.Plugin;

/// <summary>
/// A group shown in the project tree. The host draws a plain group with its own icon, so the node holds none.
/// </summary>
[PublicAPI]
public class ProjectTreeGroup : IProjectTreeGroup
{
    public ProjectTreeGroup(IReadOnlyGroup group)
    {
        Group = group;
    }

    public IReadOnlyGroup Group { get; }

    public virtual object Icon => null;

    public virtual object LargeIcon => null;

    /// <summary>
    /// The group's name (its own or the text of its type).
    /// </summary>
    public string TextId => Group?.GetName();

    public string Id => Group?.Id;

    public bool IsVisible(IReadOnlyExtensibleGroup group) => true;
}

/// <summary>
/// An extensible group shown in the project tree with the icon that its group type gives it.
/// </summary>
[PublicAPI]
public class ProjectTreeExtensibleGroup : ProjectTreeGroup, IProjectTreeExtensibleGroup
{
    public ProjectTreeExtensibleGroup(IReadOnlyExtensibleGroup extensibleGroup) : base(extensibleGroup)
    {
        ExtensibleGroup = extensibleGroup;
    }

    public IReadOnlyExtensibleGroup ExtensibleGroup { get; }

    public override object Icon => ExtensibleGroup?.Type?.GetIcon(ExtensibleGroup);

    public override object LargeIcon => Icon;
}
